namespace Dormevel.Mobile.Core.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class AppStrings {
        
        public static string Notification_FlightLanding_Message {
            get {
                return ResourceManager.GetString("Notification_FlightLanding_Message", resourceCulture);
            }
        }
        
        public static string Notification_GoToGate_Message {
            get {
                return ResourceManager.GetString("Notification_GoToGate_Message", resourceCulture);
            }
        }
        
        public static string Error_Password_Length {
            get {
                return ResourceManager.GetString("Error_Password_Length", resourceCulture);
            }
        }
        
        public static string Notification_ArrivalAdvance_Message {
            get {
                return ResourceManager.GetString("Notification_ArrivalAdvance_Message", resourceCulture);
            }
        }
        
        public static string Notification_ArrivalDelay_Message {
            get {
                return ResourceManager.GetString("Notification_ArrivalDelay_Message", resourceCulture);
            }
        }
        
        public static string Notification_ArrivalGateChanged_Message {
            get {
                return ResourceManager.GetString("Notification_ArrivalGateChanged_Message", resourceCulture);
            }
        }
        
        public static string Error_Pin_ResetPassword_Attempts_Ended {
            get {
                return ResourceManager.GetString("Error_Pin_ResetPassword_Attempts_Ended", resourceCulture);
            }
        }
        
        public static string Date_d {
            get {
                return ResourceManager.GetString("Date_d", resourceCulture);
            }
        }
        
        public static string FlightStatus_DelayArrival {
            get {
                return ResourceManager.GetString("FlightStatus_DelayArrival", resourceCulture);
            }
        }
        
        public static string FlightStatus_EarlyArrival {
            get {
                return ResourceManager.GetString("FlightStatus_EarlyArrival", resourceCulture);
            }
        }
        
        public static string ScheduleChangeAlert_Message_ArrivalAdvanced {
            get {
                return ResourceManager.GetString("ScheduleChangeAlert_Message_ArrivalAdvanced", resourceCulture);
            }
        }
        
        public static string ScheduleChangeAlert_Message_ArrivalDelayed {
            get {
                return ResourceManager.GetString("ScheduleChangeAlert_Message_ArrivalDelayed", resourceCulture);
            }
        }
        
        public static string FlightStatus_EnRoute {
            get {
                return ResourceManager.GetString("FlightStatus_EnRoute", resourceCulture);
            }
        }
        
        public static string FlightStatus_EstimatedPrefix {
            get {
                return ResourceManager.GetString("FlightStatus_EstimatedPrefix", resourceCulture);
            }
        }
        
        public static string Error_Order_ExpectationFailed {
            get {
                return ResourceManager.GetString("Error_Order_ExpectationFailed", resourceCulture);
            }
        }
        
        public static string Home_LoadingTripsLabel {
            get {
                return ResourceManager.GetString("Home_LoadingTripsLabel", resourceCulture);
            }
        }
        
        public static string FlightDetails_TxtCabinType_Label {
            get {
                return ResourceManager.GetString("FlightDetails_TxtCabinType_Label", resourceCulture);
            }
        }
        
        public static string MyTrips_ScheduleChange_ArrivalAdvance_Label {
            get {
                return ResourceManager.GetString("MyTrips_ScheduleChange_ArrivalAdvance_Label", resourceCulture);
            }
        }
        
        public static string MyTrips_ScheduleChange_ArrivalDelay_Label {
            get {
                return ResourceManager.GetString("MyTrips_ScheduleChange_ArrivalDelay_Label", resourceCulture);
            }
        }
        
        public static string TripWidget_DepartureNowLabel {
            get {
                return ResourceManager.GetString("TripWidget_DepartureNowLabel", resourceCulture);
            }
        }
        
        public static string PassengerDetails_BirthdayTxt_Title {
            get {
                return ResourceManager.GetString("PassengerDetails_BirthdayTxt_Title", resourceCulture);
            }
        }
        
        public static string PassengerDetails_FooterInfoTxt_Title {
            get {
                return ResourceManager.GetString("PassengerDetails_FooterInfoTxt_Title", resourceCulture);
            }
        }
        
        public static string PassengerDetails_MealRequestTxt_Title {
            get {
                return ResourceManager.GetString("PassengerDetails_MealRequestTxt_Title", resourceCulture);
            }
        }
        
        public static string PassengerDetails_NationalityTxt_Title {
            get {
                return ResourceManager.GetString("PassengerDetails_NationalityTxt_Title", resourceCulture);
            }
        }
        
        public static string PassengerDetails_PassportExpDateTxt_Title {
            get {
                return ResourceManager.GetString("PassengerDetails_PassportExpDateTxt_Title", resourceCulture);
            }
        }
        
        public static string PassengerDetails_PassportIssuingCountryTxt_Title {
            get {
                return ResourceManager.GetString("PassengerDetails_PassportIssuingCountryTxt_Title", resourceCulture);
            }
        }
        
        public static string PassengerDetails_PassportNumberTxt_Title {
            get {
                return ResourceManager.GetString("PassengerDetails_PassportNumberTxt_Title", resourceCulture);
            }
        }
        
        public static string PassengerDetails_SpecialAssistanceTxt_Title {
            get {
                return ResourceManager.GetString("PassengerDetails_SpecialAssistanceTxt_Title", resourceCulture);
            }
        }
        
        public static string PassengerDetails_SpeedyCheckInInfoTxt_Title {
            get {
                return ResourceManager.GetString("PassengerDetails_SpeedyCheckInInfoTxt_Title", resourceCulture);
            }
        }
        
        public static string PassengerDetails_TicketNumberTxt_Title {
            get {
                return ResourceManager.GetString("PassengerDetails_TicketNumberTxt_Title", resourceCulture);
            }
        }
        
        public static string Notification_NewSharedFlight_Message {
            get {
                return ResourceManager.GetString("Notification_NewSharedFlight_Message", resourceCulture);
            }
        }
        
        public static string Message_Open {
            get {
                return ResourceManager.GetString("Message_Open", resourceCulture);
            }
        }
        
        public static string MyTrips_SharedWithMe_RemoveFlightPopup_Message {
            get {
                return ResourceManager.GetString("MyTrips_SharedWithMe_RemoveFlightPopup_Message", resourceCulture);
            }
        }
        
        public static string MyTrips_SharedWithMe_RemoveFlightPopup_Title {
            get {
                return ResourceManager.GetString("MyTrips_SharedWithMe_RemoveFlightPopup_Title", resourceCulture);
            }
        }
        
        public static string PassengerDetails_AirlineAccountNumber_Title {
            get {
                return ResourceManager.GetString("PassengerDetails_AirlineAccountNumber_Title", resourceCulture);
            }
        }
        
        public static string PassengerDetails_FrequentFlyer_Title {
            get {
                return ResourceManager.GetString("PassengerDetails_FrequentFlyer_Title", resourceCulture);
            }
        }
        
        public static string PassengerDetails_MembershipAirline_Title {
            get {
                return ResourceManager.GetString("PassengerDetails_MembershipAirline_Title", resourceCulture);
            }
        }
        
        public static string PassengerDetails_Screen_Title {
            get {
                return ResourceManager.GetString("PassengerDetails_Screen_Title", resourceCulture);
            }
        }
        
        public static string PhotoPicker_AddPhotosButton {
            get {
                return ResourceManager.GetString("PhotoPicker_AddPhotosButton", resourceCulture);
            }
        }
        
        public static string PhotoPicker_DoneButton {
            get {
                return ResourceManager.GetString("PhotoPicker_DoneButton", resourceCulture);
            }
        }
        
        public static string Assist_BLND {
            get {
                return ResourceManager.GetString("Assist_BLND", resourceCulture);
            }
        }
        
        public static string Assist_BSCT {
            get {
                return ResourceManager.GetString("Assist_BSCT", resourceCulture);
            }
        }
        
        public static string Assist_DEAF {
            get {
                return ResourceManager.GetString("Assist_DEAF", resourceCulture);
            }
        }
        
        public static string Assist_UMNR {
            get {
                return ResourceManager.GetString("Assist_UMNR", resourceCulture);
            }
        }
        
        public static string Assist_WCHC {
            get {
                return ResourceManager.GetString("Assist_WCHC", resourceCulture);
            }
        }
        
        public static string Assist_WCHR {
            get {
                return ResourceManager.GetString("Assist_WCHR", resourceCulture);
            }
        }
        
        public static string Meal_BBML {
            get {
                return ResourceManager.GetString("Meal_BBML", resourceCulture);
            }
        }
        
        public static string Meal_BLML {
            get {
                return ResourceManager.GetString("Meal_BLML", resourceCulture);
            }
        }
        
        public static string Meal_CHML {
            get {
                return ResourceManager.GetString("Meal_CHML", resourceCulture);
            }
        }
        
        public static string Meal_GFML {
            get {
                return ResourceManager.GetString("Meal_GFML", resourceCulture);
            }
        }
        
        public static string Meal_HFML {
            get {
                return ResourceManager.GetString("Meal_HFML", resourceCulture);
            }
        }
        
        public static string Meal_HNML {
            get {
                return ResourceManager.GetString("Meal_HNML", resourceCulture);
            }
        }
        
        public static string Meal_IVML {
            get {
                return ResourceManager.GetString("Meal_IVML", resourceCulture);
            }
        }
        
        public static string Meal_KSML {
            get {
                return ResourceManager.GetString("Meal_KSML", resourceCulture);
            }
        }
        
        public static string Meal_LCML {
            get {
                return ResourceManager.GetString("Meal_LCML", resourceCulture);
            }
        }
        
        public static string Meal_LFML {
            get {
                return ResourceManager.GetString("Meal_LFML", resourceCulture);
            }
        }
        
        public static string Meal_LPML {
            get {
                return ResourceManager.GetString("Meal_LPML", resourceCulture);
            }
        }
        
        public static string Meal_LSML {
            get {
                return ResourceManager.GetString("Meal_LSML", resourceCulture);
            }
        }
        
        public static string Meal_MOML {
            get {
                return ResourceManager.GetString("Meal_MOML", resourceCulture);
            }
        }
        
        public static string Meal_NLML {
            get {
                return ResourceManager.GetString("Meal_NLML", resourceCulture);
            }
        }
        
        public static string Meal_PRML {
            get {
                return ResourceManager.GetString("Meal_PRML", resourceCulture);
            }
        }
        
        public static string Meal_RVML {
            get {
                return ResourceManager.GetString("Meal_RVML", resourceCulture);
            }
        }
        
        public static string Meal_SFML {
            get {
                return ResourceManager.GetString("Meal_SFML", resourceCulture);
            }
        }
        
        public static string Meal_VGML {
            get {
                return ResourceManager.GetString("Meal_VGML", resourceCulture);
            }
        }
        
        public static string Meal_VLML {
            get {
                return ResourceManager.GetString("Meal_VLML", resourceCulture);
            }
        }
        
        public static string TripWidget_LandingInNowValue {
            get {
                return ResourceManager.GetString("TripWidget_LandingInNowValue", resourceCulture);
            }
        }
        
        public static string Meal_FPML {
            get {
                return ResourceManager.GetString("Meal_FPML", resourceCulture);
            }
        }
        
        public static string Error_SharedTrip_GatewayTimeout {
            get {
                return ResourceManager.GetString("Error_SharedTrip_GatewayTimeout", resourceCulture);
            }
        }
        
        public static string Error_ShareTrip_OrderNotFound {
            get {
                return ResourceManager.GetString("Error_ShareTrip_OrderNotFound", resourceCulture);
            }
        }
        
        public static string Notification_ScheduleChangeMajor_Message {
            get {
                return ResourceManager.GetString("Notification_ScheduleChangeMajor_Message", resourceCulture);
            }
        }
        
        public static string Error_ResetPassword_BadRequest {
            get {
                return ResourceManager.GetString("Error_ResetPassword_BadRequest", resourceCulture);
            }
        }
        
        public static string Error_CancelTrip_NotFound {
            get {
                return ResourceManager.GetString("Error_CancelTrip_NotFound", resourceCulture);
            }
        }
        
        public static string Error_Linking_Pin_TimeOut {
            get {
                return ResourceManager.GetString("Error_Linking_Pin_TimeOut", resourceCulture);
            }
        }
        
        public static string Error_SetPassword_Pin_TimeOut {
            get {
                return ResourceManager.GetString("Error_SetPassword_Pin_TimeOut", resourceCulture);
            }
        }
        
        public static string ShareScreen_Trip_EmailsInput_FormatDescription {
            get {
                return ResourceManager.GetString("ShareScreen_Trip_EmailsInput_FormatDescription", resourceCulture);
            }
        }
        
        public static string Error_PasswordMissing {
            get {
                return ResourceManager.GetString("Error_PasswordMissing", resourceCulture);
            }
        }
        
        public static string RateThisAppDialogue_AndroidMarketAppUrl {
            get {
                return ResourceManager.GetString("RateThisAppDialogue_AndroidMarketAppUrl", resourceCulture);
            }
        }
        
        public static string RateThisAppDialogue_AppleMarketAppUrl {
            get {
                return ResourceManager.GetString("RateThisAppDialogue_AppleMarketAppUrl", resourceCulture);
            }
        }
        
        public static string RateThisAppDialogue_LaterOption_Title {
            get {
                return ResourceManager.GetString("RateThisAppDialogue_LaterOption_Title", resourceCulture);
            }
        }
        
        public static string RateThisAppDialogue_NeverOption_Title {
            get {
                return ResourceManager.GetString("RateThisAppDialogue_NeverOption_Title", resourceCulture);
            }
        }
        
        public static string RateThisAppDialogue_RateNowOption_Title {
            get {
                return ResourceManager.GetString("RateThisAppDialogue_RateNowOption_Title", resourceCulture);
            }
        }
        
        public static string RateThisAppDialogue_Text {
            get {
                return ResourceManager.GetString("RateThisAppDialogue_Text", resourceCulture);
            }
        }
        
        public static string FlightCabinType_Business {
            get {
                return ResourceManager.GetString("FlightCabinType_Business", resourceCulture);
            }
        }
        
        public static string FlightCabinType_Economy {
            get {
                return ResourceManager.GetString("FlightCabinType_Economy", resourceCulture);
            }
        }
        
        public static string FlightCabinType_First {
            get {
                return ResourceManager.GetString("FlightCabinType_First", resourceCulture);
            }
        }
        
        public static string FlightCabinType_PremiumEconomy {
            get {
                return ResourceManager.GetString("FlightCabinType_PremiumEconomy", resourceCulture);
            }
        }
        
        public static string FlightCabinType_Unknown {
            get {
                return ResourceManager.GetString("FlightCabinType_Unknown", resourceCulture);
            }
        }
        
        public static string MyTrips_EmptyList_LoadingText {
            get {
                return ResourceManager.GetString("MyTrips_EmptyList_LoadingText", resourceCulture);
            }
        }
        
        public static string MyTrips_PastEmptyList_Text {
            get {
                return ResourceManager.GetString("MyTrips_PastEmptyList_Text", resourceCulture);
            }
        }
        
        public static string MyTrips_SharedTripsEmptyList_Text {
            get {
                return ResourceManager.GetString("MyTrips_SharedTripsEmptyList_Text", resourceCulture);
            }
        }
        
        public static string MyTrips_UpcomingEmptyList_Text {
            get {
                return ResourceManager.GetString("MyTrips_UpcomingEmptyList_Text", resourceCulture);
            }
        }
        
        public static string AirlineReviewIntro_IllHelpButton_Title {
            get {
                return ResourceManager.GetString("AirlineReviewIntro_IllHelpButton_Title", resourceCulture);
            }
        }
        
        public static string AirlineReviewIntro_NoThanksBtn_Title {
            get {
                return ResourceManager.GetString("AirlineReviewIntro_NoThanksBtn_Title", resourceCulture);
            }
        }
        
        public static string AirlineReviewUploadPhotoInvite_LaterBtn_Label {
            get {
                return ResourceManager.GetString("AirlineReviewUploadPhotoInvite_LaterBtn_Label", resourceCulture);
            }
        }
        
        public static string AirlineReviewUploadPhotoInvite_UploadPhotoBtn_Label {
            get {
                return ResourceManager.GetString("AirlineReviewUploadPhotoInvite_UploadPhotoBtn_Label", resourceCulture);
            }
        }
        
        public static string AirlieReview_AddPhotoDialog_TakeFromGallery_Option {
            get {
                return ResourceManager.GetString("AirlieReview_AddPhotoDialog_TakeFromGallery_Option", resourceCulture);
            }
        }
        
        public static string AirlineReview_AddPhotoDialog_TakeWithCamera_Option {
            get {
                return ResourceManager.GetString("AirlineReview_AddPhotoDialog_TakeWithCamera_Option", resourceCulture);
            }
        }
        
        public static string Calendar_FlightEvent_Description {
            get {
                return ResourceManager.GetString("Calendar_FlightEvent_Description", resourceCulture);
            }
        }
        
        public static string Calendar_FlightEvent_Title {
            get {
                return ResourceManager.GetString("Calendar_FlightEvent_Title", resourceCulture);
            }
        }
        
        public static string Settings_CalendarSyncFlights_Title {
            get {
                return ResourceManager.GetString("Settings_CalendarSyncFlights_Title", resourceCulture);
            }
        }
        
        public static string Settings_CalendarCategory_Title {
            get {
                return ResourceManager.GetString("Settings_CalendarCategory_Title", resourceCulture);
            }
        }
        
        public static string Dialog_RequestUserCalendar_Title {
            get {
                return ResourceManager.GetString("Dialog_RequestUserCalendar_Title", resourceCulture);
            }
        }
        
        public static string Dialog_EnableCalendarSync_BtnEnable {
            get {
                return ResourceManager.GetString("Dialog_EnableCalendarSync_BtnEnable", resourceCulture);
            }
        }
        
        public static string Dialog_EnableCalendarSync_BtnLater {
            get {
                return ResourceManager.GetString("Dialog_EnableCalendarSync_BtnLater", resourceCulture);
            }
        }
        
        public static string Dialog_EnableCalendarSync_Message {
            get {
                return ResourceManager.GetString("Dialog_EnableCalendarSync_Message", resourceCulture);
            }
        }
        
        public static string Dialog_DisableCalendarSync_Message {
            get {
                return ResourceManager.GetString("Dialog_DisableCalendarSync_Message", resourceCulture);
            }
        }
        
        public static string Message_NoThanks {
            get {
                return ResourceManager.GetString("Message_NoThanks", resourceCulture);
            }
        }
        
        public static string Dialo_FailedCalendarSync_Message {
            get {
                return ResourceManager.GetString("Dialo_FailedCalendarSync_Message", resourceCulture);
            }
        }
        
        public static string AirlineReviewExperienceScreen_ScreenHeader {
            get {
                return ResourceManager.GetString("AirlineReviewExperienceScreen_ScreenHeader", resourceCulture);
            }
        }
        
        public static string AirlineReviewPhotoDetailsScreen_BtnDone_Caption {
            get {
                return ResourceManager.GetString("AirlineReviewPhotoDetailsScreen_BtnDone_Caption", resourceCulture);
            }
        }
        
        public static string AirlineReviewPhotoDetailsScreen_CategoriesDropDown_Placeholder {
            get {
                return ResourceManager.GetString("AirlineReviewPhotoDetailsScreen_CategoriesDropDown_Placeholder", resourceCulture);
            }
        }
        
        public static string AirlineReviewPhotoDetailsScreen_CommentField_Placeholder {
            get {
                return ResourceManager.GetString("AirlineReviewPhotoDetailsScreen_CommentField_Placeholder", resourceCulture);
            }
        }
        
        public static string AirlineReviewPhotoDetailsScreen_ScreenHeader {
            get {
                return ResourceManager.GetString("AirlineReviewPhotoDetailsScreen_ScreenHeader", resourceCulture);
            }
        }
        
        public static string Error_CalendarSync_NoCalendarsExists {
            get {
                return ResourceManager.GetString("Error_CalendarSync_NoCalendarsExists", resourceCulture);
            }
        }
        
        public static string AirlineReviewPhotosList_BtnTakePhoto_Caption {
            get {
                return ResourceManager.GetString("AirlineReviewPhotosList_BtnTakePhoto_Caption", resourceCulture);
            }
        }
        
        public static string AirlineReviewPhotosList_BtnUploadFromGallery_Caption {
            get {
                return ResourceManager.GetString("AirlineReviewPhotosList_BtnUploadFromGallery_Caption", resourceCulture);
            }
        }
        
        public static string AirlineReviewPhotosList_SelectMenuItem_Title {
            get {
                return ResourceManager.GetString("AirlineReviewPhotosList_SelectMenuItem_Title", resourceCulture);
            }
        }
        
        public static string Error_Sector_NotFound {
            get {
                return ResourceManager.GetString("Error_Sector_NotFound", resourceCulture);
            }
        }
        
        public static string AirlineReviewExperience_InstructionsForPhoto_Message {
            get {
                return ResourceManager.GetString("AirlineReviewExperience_InstructionsForPhoto_Message", resourceCulture);
            }
        }
        
        public static string AirlineReviewPhotosList_PhotoApprovedLabel {
            get {
                return ResourceManager.GetString("AirlineReviewPhotosList_PhotoApprovedLabel", resourceCulture);
            }
        }
        
        public static string Calendar_InstructionsScreen_Message {
            get {
                return ResourceManager.GetString("Calendar_InstructionsScreen_Message", resourceCulture);
            }
        }
        
        public static string Calendar_CalendarsList_ReadonlyItem_Label {
            get {
                return ResourceManager.GetString("Calendar_CalendarsList_ReadonlyItem_Label", resourceCulture);
            }
        }
        
        public static string Notification_TicketsIssued_Message {
            get {
                return ResourceManager.GetString("Notification_TicketsIssued_Message", resourceCulture);
            }
        }
        
        public static string Notification_TicketsReissued_Message {
            get {
                return ResourceManager.GetString("Notification_TicketsReissued_Message", resourceCulture);
            }
        }
        
        public static string AirlineReview_DeletePhotoConfirmation_Message {
            get {
                return ResourceManager.GetString("AirlineReview_DeletePhotoConfirmation_Message", resourceCulture);
            }
        }
        
        public static string AirlineReview_DeletePhotosConfirmation_Message {
            get {
                return ResourceManager.GetString("AirlineReview_DeletePhotosConfirmation_Message", resourceCulture);
            }
        }
        
        public static string AirlineReview_DeletePhotoConfirmation_Title {
            get {
                return ResourceManager.GetString("AirlineReview_DeletePhotoConfirmation_Title", resourceCulture);
            }
        }
        
        public static string AirlineReviewPhotosList_PhotoItem_NoCategoryTitle {
            get {
                return ResourceManager.GetString("AirlineReviewPhotosList_PhotoItem_NoCategoryTitle", resourceCulture);
            }
        }
        
        public static string Notification_FlightAdded {
            get {
                return ResourceManager.GetString("Notification_FlightAdded", resourceCulture);
            }
        }
        
        public static string AirlineReviewPhotosList_PhotoItem_NoCommentTitle {
            get {
                return ResourceManager.GetString("AirlineReviewPhotosList_PhotoItem_NoCommentTitle", resourceCulture);
            }
        }
        
        public static string AirlineReview_NoPhotosOnDeviceMessage {
            get {
                return ResourceManager.GetString("AirlineReview_NoPhotosOnDeviceMessage", resourceCulture);
            }
        }
        
        public static string AirlineReview_ScreenTitle {
            get {
                return ResourceManager.GetString("AirlineReview_ScreenTitle", resourceCulture);
            }
        }
        
        public static string AirlineReview_PhotoList_ScreenTitle {
            get {
                return ResourceManager.GetString("AirlineReview_PhotoList_ScreenTitle", resourceCulture);
            }
        }
        
        public static string AirlineReview_OverallImpression_Control_Placeholder {
            get {
                return ResourceManager.GetString("AirlineReview_OverallImpression_Control_Placeholder", resourceCulture);
            }
        }
        
        public static string AirlineReview_SwipeDeletePhotoConfirmation {
            get {
                return ResourceManager.GetString("AirlineReview_SwipeDeletePhotoConfirmation", resourceCulture);
            }
        }
        
        public static string AirlineReview_SwipeDeletePhotoQuestion {
            get {
                return ResourceManager.GetString("AirlineReview_SwipeDeletePhotoQuestion", resourceCulture);
            }
        }
        
        public static string AirlineReview_UploadPhotoInviteScreen_ScreenTitle {
            get {
                return ResourceManager.GetString("AirlineReview_UploadPhotoInviteScreen_ScreenTitle", resourceCulture);
            }
        }
        
        public static string TripCancellation_1stScreen_FlightCancellation_Header {
            get {
                return ResourceManager.GetString("TripCancellation_1stScreen_FlightCancellation_Header", resourceCulture);
            }
        }
        
        public static string TripCancellation_1stScreen_VoidFlight_Header {
            get {
                return ResourceManager.GetString("TripCancellation_1stScreen_VoidFlight_Header", resourceCulture);
            }
        }
        
        public static string TripCancellation_1stScreen_OptionHint_NonRefundable_Part1 {
            get {
                return ResourceManager.GetString("TripCancellation_1stScreen_OptionHint_NonRefundable_Part1", resourceCulture);
            }
        }
        
        public static string TripCancellation_1stScreen_OptionHint_NonRefundable_Part2 {
            get {
                return ResourceManager.GetString("TripCancellation_1stScreen_OptionHint_NonRefundable_Part2", resourceCulture);
            }
        }
        
        public static string TripCancellation_1stScreen_OptionHint_Refunded {
            get {
                return ResourceManager.GetString("TripCancellation_1stScreen_OptionHint_Refunded", resourceCulture);
            }
        }
        
        public static string TripCancellation_1stScreen_CancelBtn_Text {
            get {
                return ResourceManager.GetString("TripCancellation_1stScreen_CancelBtn_Text", resourceCulture);
            }
        }
        
        public static string TripCancellation_1stScreen_CancelBtn_Text_Refunded {
            get {
                return ResourceManager.GetString("TripCancellation_1stScreen_CancelBtn_Text_Refunded", resourceCulture);
            }
        }
        
        public static string TripCancellation_1stScreen_ContactSupportBtn_Text {
            get {
                return ResourceManager.GetString("TripCancellation_1stScreen_ContactSupportBtn_Text", resourceCulture);
            }
        }
        
        public static string TripCancellation_1stScreen_FlightCancellation_Message {
            get {
                return ResourceManager.GetString("TripCancellation_1stScreen_FlightCancellation_Message", resourceCulture);
            }
        }
        
        public static string TripCancellation_1stScreen_FlightCancellation_Message_Changeable_tickets {
            get {
                return ResourceManager.GetString("TripCancellation_1stScreen_FlightCancellation_Message_Changeable_tickets", resourceCulture);
            }
        }
        
        public static string TripCancellation_1stScreen_FlightCancellation_Message_Refunded {
            get {
                return ResourceManager.GetString("TripCancellation_1stScreen_FlightCancellation_Message_Refunded", resourceCulture);
            }
        }
        
        public static string TripCancellation_1stScreen_FlightCancellation_Message_Voided {
            get {
                return ResourceManager.GetString("TripCancellation_1stScreen_FlightCancellation_Message_Voided", resourceCulture);
            }
        }
        
        public static string TripCancellation_1stScreen__OtherOptions_1st_Part1 {
            get {
                return ResourceManager.GetString("TripCancellation_1stScreen__OtherOptions_1st_Part1", resourceCulture);
            }
        }
        
        public static string TripCancellation_1stScreen__OtherOptions_1st_Part2 {
            get {
                return ResourceManager.GetString("TripCancellation_1stScreen__OtherOptions_1st_Part2", resourceCulture);
            }
        }
        
        public static string TripCancellation_1stScreen__OtherOptions_2nd {
            get {
                return ResourceManager.GetString("TripCancellation_1stScreen__OtherOptions_2nd", resourceCulture);
            }
        }
        
        public static string TripCancellation_1stScreen__OtherOptions_1st_Non_changeable_tickets {
            get {
                return ResourceManager.GetString("TripCancellation_1stScreen__OtherOptions_1st_Non_changeable_tickets", resourceCulture);
            }
        }
        
        public static string TripCancellation_1stScreen__OtherOptions_1st_Changeable_tickets {
            get {
                return ResourceManager.GetString("TripCancellation_1stScreen__OtherOptions_1st_Changeable_tickets", resourceCulture);
            }
        }
        
        public static string TripCancellation_1stScreen__OtherOptions_Header {
            get {
                return ResourceManager.GetString("TripCancellation_1stScreen__OtherOptions_Header", resourceCulture);
            }
        }
        
        public static string TripCancellation_2ndScreen_CancelBtn_Text {
            get {
                return ResourceManager.GetString("TripCancellation_2ndScreen_CancelBtn_Text", resourceCulture);
            }
        }
        
        public static string TripCancellation_2ndScreen_VoidBtn_Text {
            get {
                return ResourceManager.GetString("TripCancellation_2ndScreen_VoidBtn_Text", resourceCulture);
            }
        }
        
        public static string TripCancellation_2ndScreen_Confirm_Header {
            get {
                return ResourceManager.GetString("TripCancellation_2ndScreen_Confirm_Header", resourceCulture);
            }
        }
        
        public static string TripCancellation_2ndScreen_ConfirmVoid_Header {
            get {
                return ResourceManager.GetString("TripCancellation_2ndScreen_ConfirmVoid_Header", resourceCulture);
            }
        }
        
        public static string TripCancellation_2ndScreen_Confirm_PasswordHint {
            get {
                return ResourceManager.GetString("TripCancellation_2ndScreen_Confirm_PasswordHint", resourceCulture);
            }
        }
        
        public static string TripCancellation_2ndScreen_Confirm_Question_SocialAccount {
            get {
                return ResourceManager.GetString("TripCancellation_2ndScreen_Confirm_Question_SocialAccount", resourceCulture);
            }
        }
        
        public static string TripCancellation_2ndScreen_Confirm_Void_Question_SocialAccount {
            get {
                return ResourceManager.GetString("TripCancellation_2ndScreen_Confirm_Void_Question_SocialAccount", resourceCulture);
            }
        }
        
        public static string TripCancellation_2ndScreen_Confirm_Question_CustomAccount {
            get {
                return ResourceManager.GetString("TripCancellation_2ndScreen_Confirm_Question_CustomAccount", resourceCulture);
            }
        }
        
        public static string TripCancellation_2ndScreen_Confirm_Void_Question_CustomAccount {
            get {
                return ResourceManager.GetString("TripCancellation_2ndScreen_Confirm_Void_Question_CustomAccount", resourceCulture);
            }
        }
        
        public static string TripCancellation_2ndScreen_Warning_Header {
            get {
                return ResourceManager.GetString("TripCancellation_2ndScreen_Warning_Header", resourceCulture);
            }
        }
        
        public static string TripCancellation_2ndScreen_Warning_Message {
            get {
                return ResourceManager.GetString("TripCancellation_2ndScreen_Warning_Message", resourceCulture);
            }
        }
        
        public static string TripCancellation_Title {
            get {
                return ResourceManager.GetString("TripCancellation_Title", resourceCulture);
            }
        }
        
        public static string Notification_BeforeDeparture_Header {
            get {
                return ResourceManager.GetString("Notification_BeforeDeparture_Header", resourceCulture);
            }
        }
        
        public static string Notification_ArrivalAdvance_Header {
            get {
                return ResourceManager.GetString("Notification_ArrivalAdvance_Header", resourceCulture);
            }
        }
        
        public static string Notification_ArrivalDelay_Header {
            get {
                return ResourceManager.GetString("Notification_ArrivalDelay_Header", resourceCulture);
            }
        }
        
        public static string Notification_ArrivalGateChanged_Header {
            get {
                return ResourceManager.GetString("Notification_ArrivalGateChanged_Header", resourceCulture);
            }
        }
        
        public static string Notification_BaggageClaimAssigned_Header {
            get {
                return ResourceManager.GetString("Notification_BaggageClaimAssigned_Header", resourceCulture);
            }
        }
        
        public static string Notification_CheckIn_Header {
            get {
                return ResourceManager.GetString("Notification_CheckIn_Header", resourceCulture);
            }
        }
        
        public static string Notification_DepartureFlightAdvance_Header {
            get {
                return ResourceManager.GetString("Notification_DepartureFlightAdvance_Header", resourceCulture);
            }
        }
        
        public static string Notification_DepartureFlightDelay_Header {
            get {
                return ResourceManager.GetString("Notification_DepartureFlightDelay_Header", resourceCulture);
            }
        }
        
        public static string Notification_DepartureGateChanged_Header {
            get {
                return ResourceManager.GetString("Notification_DepartureGateChanged_Header", resourceCulture);
            }
        }
        
        public static string Notification_FlightCancelled_Header {
            get {
                return ResourceManager.GetString("Notification_FlightCancelled_Header", resourceCulture);
            }
        }
    }
}
