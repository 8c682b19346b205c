namespace Dormevel.Mobile.Core.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class AppStrings {
        
        public static string OrderStatus_AwaitingCustomerDirectDeposit {
            get {
                return ResourceManager.GetString("OrderStatus_AwaitingCustomerDirectDeposit", resourceCulture);
            }
        }
        
        public static string OrderStatus_AwaitingCustomerPayment {
            get {
                return ResourceManager.GetString("OrderStatus_AwaitingCustomerPayment", resourceCulture);
            }
        }
        
        public static string OrderStatus_AwaitingScheduleChangeApproval {
            get {
                return ResourceManager.GetString("OrderStatus_AwaitingScheduleChangeApproval", resourceCulture);
            }
        }
        
        public static string OrderStatus_AwaitingVerbalAuthorization {
            get {
                return ResourceManager.GetString("OrderStatus_AwaitingVerbalAuthorization", resourceCulture);
            }
        }
        
        public static string OrderStatus_CallbackVerbalAuthorization {
            get {
                return ResourceManager.GetString("OrderStatus_CallbackVerbalAuthorization", resourceCulture);
            }
        }
        
        public static string OrderStatus_CancelledByAgent_InvalidQuotation {
            get {
                return ResourceManager.GetString("OrderStatus_CancelledByAgent_InvalidQuotation", resourceCulture);
            }
        }
        
        public static string OrderStatus_CancelledByAgent_PaymentNotReceived {
            get {
                return ResourceManager.GetString("OrderStatus_CancelledByAgent_PaymentNotReceived", resourceCulture);
            }
        }
        
        public static string OrderStatus_CancelledByCustomer_RequestedVoid {
            get {
                return ResourceManager.GetString("OrderStatus_CancelledByCustomer_RequestedVoid", resourceCulture);
            }
        }
        
        public static string OrderStatus_Cancel_FailedByProvider {
            get {
                return ResourceManager.GetString("OrderStatus_Cancel_FailedByProvider", resourceCulture);
            }
        }
        
        public static string OrderStatus_Completed_Closed {
            get {
                return ResourceManager.GetString("OrderStatus_Completed_Closed", resourceCulture);
            }
        }
        
        public static string OrderStatus_ConsumerComplaint {
            get {
                return ResourceManager.GetString("OrderStatus_ConsumerComplaint", resourceCulture);
            }
        }
        
        public static string OrderStatus_CreditCardChargeback {
            get {
                return ResourceManager.GetString("OrderStatus_CreditCardChargeback", resourceCulture);
            }
        }
        
        public static string OrderStatus_CreditCardChargeDeclined {
            get {
                return ResourceManager.GetString("OrderStatus_CreditCardChargeDeclined", resourceCulture);
            }
        }
        
        public static string OrderStatus_CreditCardFraudSuspect {
            get {
                return ResourceManager.GetString("OrderStatus_CreditCardFraudSuspect", resourceCulture);
            }
        }
        
        public static string OrderStatus_CreditCardPaymentVerificationRqd {
            get {
                return ResourceManager.GetString("OrderStatus_CreditCardPaymentVerificationRqd", resourceCulture);
            }
        }
        
        public static string OrderStatus_CreditCardPaymentVerified {
            get {
                return ResourceManager.GetString("OrderStatus_CreditCardPaymentVerified", resourceCulture);
            }
        }
        
        public static string OrderStatus_CustomerSubmitted {
            get {
                return ResourceManager.GetString("OrderStatus_CustomerSubmitted", resourceCulture);
            }
        }
        
        public static string OrderStatus_InCart {
            get {
                return ResourceManager.GetString("OrderStatus_InCart", resourceCulture);
            }
        }
        
        public static string OrderStatus_InProcess {
            get {
                return ResourceManager.GetString("OrderStatus_InProcess", resourceCulture);
            }
        }
        
        public static string OrderStatus_NotPurchased_Preserved {
            get {
                return ResourceManager.GetString("OrderStatus_NotPurchased_Preserved", resourceCulture);
            }
        }

        public static string OrderStatus_Exchaged {
            get {
                return ResourceManager.GetString("OrderStatus_Exchaged", resourceCulture);
            }
        }

        public static string OrderStatus_ObtainVerbalAuthorization {
            get {
                return ResourceManager.GetString("OrderStatus_ObtainVerbalAuthorization", resourceCulture);
            }
        }
        
        public static string OrderStatus_OnInternalTicketingQueue {
            get {
                return ResourceManager.GetString("OrderStatus_OnInternalTicketingQueue", resourceCulture);
            }
        }
        
        public static string OrderStatus_OnSupplierTicketingQueue {
            get {
                return ResourceManager.GetString("OrderStatus_OnSupplierTicketingQueue", resourceCulture);
            }
        }
        
        public static string OrderStatus_OnTicketingQueue {
            get {
                return ResourceManager.GetString("OrderStatus_OnTicketingQueue", resourceCulture);
            }
        }
        
        public static string OrderStatus_PendingAgentReview {
            get {
                return ResourceManager.GetString("OrderStatus_PendingAgentReview", resourceCulture);
            }
        }
        
        public static string OrderStatus_Pnr_Exchange {
            get {
                return ResourceManager.GetString("OrderStatus_Pnr_Exchange", resourceCulture);
            }
        }
        
        public static string OrderStatus_ProcessRebate {
            get {
                return ResourceManager.GetString("OrderStatus_ProcessRebate", resourceCulture);
            }
        }
        
        public static string OrderStatus_ProcessRefund {
            get {
                return ResourceManager.GetString("OrderStatus_ProcessRefund", resourceCulture);
            }
        }
        
        public static string OrderStatus_PurchaseDecisionPending {
            get {
                return ResourceManager.GetString("OrderStatus_PurchaseDecisionPending", resourceCulture);
            }
        }
        
        public static string OrderStatus_RefundActionRequired {
            get {
                return ResourceManager.GetString("OrderStatus_RefundActionRequired", resourceCulture);
            }
        }
        
        public static string OrderStatus_RefundCompletedClosed {
            get {
                return ResourceManager.GetString("OrderStatus_RefundCompletedClosed", resourceCulture);
            }
        }
        
        public static string OrderStatus_RefundWaiverPending {
            get {
                return ResourceManager.GetString("OrderStatus_RefundWaiverPending", resourceCulture);
            }
        }
        
        public static string OrderStatus_RetryCredit {
            get {
                return ResourceManager.GetString("OrderStatus_RetryCredit", resourceCulture);
            }
        }
        
        public static string OrderStatus_RetryPayment {
            get {
                return ResourceManager.GetString("OrderStatus_RetryPayment", resourceCulture);
            }
        }
        
        public static string OrderStatus_ScheduleChangeInProcess {
            get {
                return ResourceManager.GetString("OrderStatus_ScheduleChangeInProcess", resourceCulture);
            }
        }
        
        public static string OrderStatus_ScheduleChangeReissue {
            get {
                return ResourceManager.GetString("OrderStatus_ScheduleChangeReissue", resourceCulture);
            }
        }
        
        public static string OrderStatus_ShipTravelDocs {
            get {
                return ResourceManager.GetString("OrderStatus_ShipTravelDocs", resourceCulture);
            }
        }
        
        public static string OrderStatus_UnconfirmedService {
            get {
                return ResourceManager.GetString("OrderStatus_UnconfirmedService", resourceCulture);
            }
        }
        
        public static string OrderStatus_UNDEFINED {
            get {
                return ResourceManager.GetString("OrderStatus_UNDEFINED", resourceCulture);
            }
        }
        
        public static string OrderStatus_VoidPending {
            get {
                return ResourceManager.GetString("OrderStatus_VoidPending", resourceCulture);
            }
        }
        
        public static string Error_Order_NotAllRequestedOrdersRetrieved {
            get {
                return ResourceManager.GetString("Error_Order_NotAllRequestedOrdersRetrieved", resourceCulture);
            }
        }
        
        public static string Error_SharedTrip_UserHasNoSharedTrips {
            get {
                return ResourceManager.GetString("Error_SharedTrip_UserHasNoSharedTrips", resourceCulture);
            }
        }
        
        public static string Auth_Social_Auth_Canceled {
            get {
                return ResourceManager.GetString("Auth_Social_Auth_Canceled", resourceCulture);
            }
        }
        
        public static string Error_SomethingWentWrong_Message {
            get {
                return ResourceManager.GetString("Error_SomethingWentWrong_Message", resourceCulture);
            }
        }
        
        public static string Message_Error {
            get {
                return ResourceManager.GetString("Message_Error", resourceCulture);
            }
        }
        
        public static string Error_ShareTripWithSelf {
            get {
                return ResourceManager.GetString("Error_ShareTripWithSelf", resourceCulture);
            }
        }
        
        public static string Foramtting_Kmh_Units {
            get {
                return ResourceManager.GetString("Foramtting_Kmh_Units", resourceCulture);
            }
        }
        
        public static string Foramtting_Mph_Units {
            get {
                return ResourceManager.GetString("Foramtting_Mph_Units", resourceCulture);
            }
        }
        
        public static string FlightDetails_Weather_WeatherIn_Title {
            get {
                return ResourceManager.GetString("FlightDetails_Weather_WeatherIn_Title", resourceCulture);
            }
        }
        
        public static string Error_NoEmailAssociatedWithSocialNetwork {
            get {
                return ResourceManager.GetString("Error_NoEmailAssociatedWithSocialNetwork", resourceCulture);
            }
        }
        
        public static string Error_SocialTokenExpired {
            get {
                return ResourceManager.GetString("Error_SocialTokenExpired", resourceCulture);
            }
        }
        
        public static string Error_UsernamePasswordEmpty {
            get {
                return ResourceManager.GetString("Error_UsernamePasswordEmpty", resourceCulture);
            }
        }
        
        public static string Error_Linking_Failed_Title {
            get {
                return ResourceManager.GetString("Error_Linking_Failed_Title", resourceCulture);
            }
        }
        
        public static string FlightStatus_Cancelled {
            get {
                return ResourceManager.GetString("FlightStatus_Cancelled", resourceCulture);
            }
        }
        
        public static string FlightStatus_DataSourceNeeded {
            get {
                return ResourceManager.GetString("FlightStatus_DataSourceNeeded", resourceCulture);
            }
        }
        
        public static string FlightStatus_Delayed {
            get {
                return ResourceManager.GetString("FlightStatus_Delayed", resourceCulture);
            }
        }
        
        public static string FlightStatus_Diverted {
            get {
                return ResourceManager.GetString("FlightStatus_Diverted", resourceCulture);
            }
        }
        
        public static string FlightStatus_EarlyDeparture {
            get {
                return ResourceManager.GetString("FlightStatus_EarlyDeparture", resourceCulture);
            }
        }
        
        public static string FlightStatus_NotOperational {
            get {
                return ResourceManager.GetString("FlightStatus_NotOperational", resourceCulture);
            }
        }
        
        public static string FlightStatus_Redirected {
            get {
                return ResourceManager.GetString("FlightStatus_Redirected", resourceCulture);
            }
        }
        
        public static string FlightStatus_ScheduleChange {
            get {
                return ResourceManager.GetString("FlightStatus_ScheduleChange", resourceCulture);
            }
        }
        
        public static string FlightStatus_Scheduled {
            get {
                return ResourceManager.GetString("FlightStatus_Scheduled", resourceCulture);
            }
        }
        
        public static string FlightStatus_Unknown {
            get {
                return ResourceManager.GetString("FlightStatus_Unknown", resourceCulture);
            }
        }
        
        public static string Error_UserHasSocialRegistration {
            get {
                return ResourceManager.GetString("Error_UserHasSocialRegistration", resourceCulture);
            }
        }
        
        public static string Error_FailedUpdateUserDetails {
            get {
                return ResourceManager.GetString("Error_FailedUpdateUserDetails", resourceCulture);
            }
        }
        
        public static string AppName {
            get {
                return ResourceManager.GetString("AppName", resourceCulture);
            }
        }
        
        public static string Notification_NewOrder_Message {
            get {
                return ResourceManager.GetString("Notification_NewOrder_Message", resourceCulture);
            }
        }
        
        public static string Notification_ScheduleChange_Message {
            get {
                return ResourceManager.GetString("Notification_ScheduleChange_Message", resourceCulture);
            }
        }
        
        public static string FlightDetails_TxtAircraftType_Label {
            get {
                return ResourceManager.GetString("FlightDetails_TxtAircraftType_Label", resourceCulture);
            }
        }
        
        public static string FlightDetails_TxtArrivalTime_Label {
            get {
                return ResourceManager.GetString("FlightDetails_TxtArrivalTime_Label", resourceCulture);
            }
        }
        
        public static string FlightDetails_TxtDepartureTime_Label {
            get {
                return ResourceManager.GetString("FlightDetails_TxtDepartureTime_Label", resourceCulture);
            }
        }
        
        public static string FlightDetails_TxtFlightDuration_Label {
            get {
                return ResourceManager.GetString("FlightDetails_TxtFlightDuration_Label", resourceCulture);
            }
        }
        
        public static string FlightDetails_TxtFlightTitle_Label {
            get {
                return ResourceManager.GetString("FlightDetails_TxtFlightTitle_Label", resourceCulture);
            }
        }
        
        public static string FlightDetails_TxtGate_Label {
            get {
                return ResourceManager.GetString("FlightDetails_TxtGate_Label", resourceCulture);
            }
        }
        
        public static string FlightDetails_TxtLayover_Label {
            get {
                return ResourceManager.GetString("FlightDetails_TxtLayover_Label", resourceCulture);
            }
        }
        
        public static string FlightDetails_TxtOperatedBy_Label {
            get {
                return ResourceManager.GetString("FlightDetails_TxtOperatedBy_Label", resourceCulture);
            }
        }
        
        public static string FlightDetails_TxtSeats_Label {
            get {
                return ResourceManager.GetString("FlightDetails_TxtSeats_Label", resourceCulture);
            }
        }
        
        public static string FlightDetails_TxtTerminal_Label {
            get {
                return ResourceManager.GetString("FlightDetails_TxtTerminal_Label", resourceCulture);
            }
        }
        
        public static string FlightDetails_BtnChangeReview_Title {
            get {
                return ResourceManager.GetString("FlightDetails_BtnChangeReview_Title", resourceCulture);
            }
        }
        
        public static string FlightDetails_TxtBaggageCarousel_Label {
            get {
                return ResourceManager.GetString("FlightDetails_TxtBaggageCarousel_Label", resourceCulture);
            }
        }
        
        public static string MyTrips_ScheduleChange_Advance_Label {
            get {
                return ResourceManager.GetString("MyTrips_ScheduleChange_Advance_Label", resourceCulture);
            }
        }
        
        public static string MyTrips_ScheduleChange_Cancelled_Label {
            get {
                return ResourceManager.GetString("MyTrips_ScheduleChange_Cancelled_Label", resourceCulture);
            }
        }
        
        public static string MyTrips_ScheduleChange_Delay_Label {
            get {
                return ResourceManager.GetString("MyTrips_ScheduleChange_Delay_Label", resourceCulture);
            }
        }
        
        public static string MyTrips_ScheduleChange_Diverted_Label {
            get {
                return ResourceManager.GetString("MyTrips_ScheduleChange_Diverted_Label", resourceCulture);
            }
        }
        
        public static string MyTrips_ScheduleChange_Major_Label {
            get {
                return ResourceManager.GetString("MyTrips_ScheduleChange_Major_Label", resourceCulture);
            }
        }
        
        public static string TripWidget_DepartureInLabel {
            get {
                return ResourceManager.GetString("TripWidget_DepartureInLabel", resourceCulture);
            }
        }
        
        public static string TripWidget_UpcomingTripLabel {
            get {
                return ResourceManager.GetString("TripWidget_UpcomingTripLabel", resourceCulture);
            }
        }
        
        public static string ScheduleChangeAlert_GotItBtn_Title {
            get {
                return ResourceManager.GetString("ScheduleChangeAlert_GotItBtn_Title", resourceCulture);
            }
        }
        
        public static string ScheduleChangeAlert_ContactUs_Title {
            get {
                return ResourceManager.GetString("ScheduleChangeAlert_ContactUs_Title", resourceCulture);
            }
        }
        
        public static string ScheduleChangeAlert_Message_Advanced {
            get {
                return ResourceManager.GetString("ScheduleChangeAlert_Message_Advanced", resourceCulture);
            }
        }
        
        public static string ScheduleChangeAlert_Message_Cancelled {
            get {
                return ResourceManager.GetString("ScheduleChangeAlert_Message_Cancelled", resourceCulture);
            }
        }
        
        public static string ScheduleChangeAlert_Message_Delayed {
            get {
                return ResourceManager.GetString("ScheduleChangeAlert_Message_Delayed", resourceCulture);
            }
        }
        
        public static string ScheduleChangeAlert_Message_Diverted {
            get {
                return ResourceManager.GetString("ScheduleChangeAlert_Message_Diverted", resourceCulture);
            }
        }
        
        public static string ScheduleChangeAlert_Message_MajorChange {
            get {
                return ResourceManager.GetString("ScheduleChangeAlert_Message_MajorChange", resourceCulture);
            }
        }
        
        public static string ScheduleChangeAlert_Message_ScheduleChange {
            get {
                return ResourceManager.GetString("ScheduleChangeAlert_Message_ScheduleChange", resourceCulture);
            }
        }
        
        public static string FlightDetails_ReviewButton_Name_After2Weeks {
            get {
                return ResourceManager.GetString("FlightDetails_ReviewButton_Name_After2Weeks", resourceCulture);
            }
        }
        
        public static string FlightDetails_ReviewButton_Name_BeforeDeparture {
            get {
                return ResourceManager.GetString("FlightDetails_ReviewButton_Name_BeforeDeparture", resourceCulture);
            }
        }
        
        public static string FlightDetails_ReviewButton_Name_During2Weeks {
            get {
                return ResourceManager.GetString("FlightDetails_ReviewButton_Name_During2Weeks", resourceCulture);
            }
        }
        
        public static string AirlineReivewIntro_NeverTxt_Title {
            get {
                return ResourceManager.GetString("AirlineReivewIntro_NeverTxt_Title", resourceCulture);
            }
        }
        
        public static string AirlineReivewIntro_NotNowTxt_Title {
            get {
                return ResourceManager.GetString("AirlineReivewIntro_NotNowTxt_Title", resourceCulture);
            }
        }
        
        public static string AirlineReivewIntro_ReviewBtn_Title {
            get {
                return ResourceManager.GetString("AirlineReivewIntro_ReviewBtn_Title", resourceCulture);
            }
        }
        
        public static string AirlineReivew_ChangedPast30Days {
            get {
                return ResourceManager.GetString("AirlineReivew_ChangedPast30Days", resourceCulture);
            }
        }
        
        public static string Home_LetsFlyBtn_Title {
            get {
                return ResourceManager.GetString("Home_LetsFlyBtn_Title", resourceCulture);
            }
        }
        
        public static string AirlineReview_QuestionRating_Star_5_Option {
            get {
                return ResourceManager.GetString("AirlineReview_QuestionRating_Star_5_Option", resourceCulture);
            }
        }
        
        public static string AirlineReview_QuestionTrueFalse_Yes_Option {
            get {
                return ResourceManager.GetString("AirlineReview_QuestionTrueFalse_Yes_Option", resourceCulture);
            }
        }
        
        public static string AirlineReview_QuestionTrueFalse_No_Option {
            get {
                return ResourceManager.GetString("AirlineReview_QuestionTrueFalse_No_Option", resourceCulture);
            }
        }
        
        public static string AirlineReview_QuestionRating_Star_1_Option {
            get {
                return ResourceManager.GetString("AirlineReview_QuestionRating_Star_1_Option", resourceCulture);
            }
        }
        
        public static string AirlineReview_QuestionRating_Star_2_Option {
            get {
                return ResourceManager.GetString("AirlineReview_QuestionRating_Star_2_Option", resourceCulture);
            }
        }
        
        public static string AirlineReview_QuestionRating_Star_3_Option {
            get {
                return ResourceManager.GetString("AirlineReview_QuestionRating_Star_3_Option", resourceCulture);
            }
        }
        
        public static string AirlineReview_QuestionRating_Star_4_Option {
            get {
                return ResourceManager.GetString("AirlineReview_QuestionRating_Star_4_Option", resourceCulture);
            }
        }
        
        public static string AirlineReview_EndScreen_BtnDone_Title {
            get {
                return ResourceManager.GetString("AirlineReview_EndScreen_BtnDone_Title", resourceCulture);
            }
        }
        
        public static string Error_LanguageIsNotSupported {
            get {
                return ResourceManager.GetString("Error_LanguageIsNotSupported", resourceCulture);
            }
        }
        
        public static string Google_PermissionRationaleActionTitle {
            get {
                return ResourceManager.GetString("Google_PermissionRationaleActionTitle", resourceCulture);
            }
        }
        
        public static string Google_PermissionRationaleMessage {
            get {
                return ResourceManager.GetString("Google_PermissionRationaleMessage", resourceCulture);
            }
        }
        
        public static string Home_HotDealsBottomLabel {
            get {
                return ResourceManager.GetString("Home_HotDealsBottomLabel", resourceCulture);
            }
        }
        
        public static string Home_HotDealsTopLabel {
            get {
                return ResourceManager.GetString("Home_HotDealsTopLabel", resourceCulture);
            }
        }
        
        public static string Home_NoUpcomingTripsLabel {
            get {
                return ResourceManager.GetString("Home_NoUpcomingTripsLabel", resourceCulture);
            }
        }
        
        public static string Error_AirlineReview_UndefinedSurveyType {
            get {
                return ResourceManager.GetString("Error_AirlineReview_UndefinedSurveyType", resourceCulture);
            }
        }
        
        public static string Error_Network_ConnectionIsTooSlow {
            get {
                return ResourceManager.GetString("Error_Network_ConnectionIsTooSlow", resourceCulture);
            }
        }
        
        public static string Error_Network_Issue_Title {
            get {
                return ResourceManager.GetString("Error_Network_Issue_Title", resourceCulture);
            }
        }
        
        public static string Error_Network_Unavailable {
            get {
                return ResourceManager.GetString("Error_Network_Unavailable", resourceCulture);
            }
        }
        
        public static string Error_Network_host_is_not_reachable {
            get {
                return ResourceManager.GetString("Error_Network_host_is_not_reachable", resourceCulture);
            }
        }
        
        public static string AirlineReviewExperience_AddPhotoChooser_Title {
            get {
                return ResourceManager.GetString("AirlineReviewExperience_AddPhotoChooser_Title", resourceCulture);
            }
        }
        
        public static string AirlineReviewExperience_BtnBack_Title {
            get {
                return ResourceManager.GetString("AirlineReviewExperience_BtnBack_Title", resourceCulture);
            }
        }
        
        public static string AirlineReviewExperience_BtnComplete_Title {
            get {
                return ResourceManager.GetString("AirlineReviewExperience_BtnComplete_Title", resourceCulture);
            }
        }
        
        public static string AirlineReviewExperience_BtnNext_Title {
            get {
                return ResourceManager.GetString("AirlineReviewExperience_BtnNext_Title", resourceCulture);
            }
        }
        
        public static string AillineReview_BtnAddPhoto_Title {
            get {
                return ResourceManager.GetString("AillineReview_BtnAddPhoto_Title", resourceCulture);
            }
        }
        
        public static string AirlineReview_ScreenAlreadyAddedPhotos_Title {
            get {
                return ResourceManager.GetString("AirlineReview_ScreenAlreadyAddedPhotos_Title", resourceCulture);
            }
        }
        
        public static string AirlineReviewExperience_ProgressIndicatorLabel {
            get {
                return ResourceManager.GetString("AirlineReviewExperience_ProgressIndicatorLabel", resourceCulture);
            }
        }
        
        public static string SharedTripDetails_MuteNotifications_MenuItem_Title {
            get {
                return ResourceManager.GetString("SharedTripDetails_MuteNotifications_MenuItem_Title", resourceCulture);
            }
        }
        
        public static string SharedTripDetails_RemoveTrip_MenuItem_Title {
            get {
                return ResourceManager.GetString("SharedTripDetails_RemoveTrip_MenuItem_Title", resourceCulture);
            }
        }
        
        public static string SharedTripDetails_UnmuteNotifications_MenuItem_Title {
            get {
                return ResourceManager.GetString("SharedTripDetails_UnmuteNotifications_MenuItem_Title", resourceCulture);
            }
        }
        
        public static string OutdatedInfoLabel_ButtonUpdate_Title {
            get {
                return ResourceManager.GetString("OutdatedInfoLabel_ButtonUpdate_Title", resourceCulture);
            }
        }
        
        public static string TripDetails_OrderTripTxt_Title {
            get {
                return ResourceManager.GetString("TripDetails_OrderTripTxt_Title", resourceCulture);
            }
        }
        
        public static string OutdatedInfoLabel_FlightDetails_Message_Value {
            get {
                return ResourceManager.GetString("OutdatedInfoLabel_FlightDetails_Message_Value", resourceCulture);
            }
        }
        
        public static string Message_NotYet {
            get {
                return ResourceManager.GetString("Message_NotYet", resourceCulture);
            }
        }
        
        public static string ScheduleChangeAlert_WarningDialog_Message {
            get {
                return ResourceManager.GetString("ScheduleChangeAlert_WarningDialog_Message", resourceCulture);
            }
        }
        
        public static string ScheduleChangeAlert_WarningDialog_Title {
            get {
                return ResourceManager.GetString("ScheduleChangeAlert_WarningDialog_Title", resourceCulture);
            }
        }
        
        public static string FlightWidget_SeeDetails_link {
            get {
                return ResourceManager.GetString("FlightWidget_SeeDetails_link", resourceCulture);
            }
        }
        
        public static string TripWidget_LayoverTxt_Label {
            get {
                return ResourceManager.GetString("TripWidget_LayoverTxt_Label", resourceCulture);
            }
        }
        
        public static string TripWidget_LandingInTxt_Label {
            get {
                return ResourceManager.GetString("TripWidget_LandingInTxt_Label", resourceCulture);
            }
        }
        
        public static string OutdatedInfoLabel_TripDetails_Message_Value {
            get {
                return ResourceManager.GetString("OutdatedInfoLabel_TripDetails_Message_Value", resourceCulture);
            }
        }
        
        public static string AirlineReivewIntro_PleaseReview_Title {
            get {
                return ResourceManager.GetString("AirlineReivewIntro_PleaseReview_Title", resourceCulture);
            }
        }
        
        public static string Url_TermOfUse_Title {
            get {
                return ResourceManager.GetString("Url_TermOfUse_Title", resourceCulture);
            }
        }
        
        public static string Url_PrivacyPolicyTitle {
            get {
                return ResourceManager.GetString("Url_PrivacyPolicyTitle", resourceCulture);
            }
        }
        
        public static string AirlineReivewReminder_GotItBtn_Title {
            get {
                return ResourceManager.GetString("AirlineReivewReminder_GotItBtn_Title", resourceCulture);
            }
        }
        
        public static string FlightWidget_DepartureDaysTxt {
            get {
                return ResourceManager.GetString("FlightWidget_DepartureDaysTxt", resourceCulture);
            }
        }
        
        public static string FlightWidget_DepartureDayTxt {
            get {
                return ResourceManager.GetString("FlightWidget_DepartureDayTxt", resourceCulture);
            }
        }
        
        public static string FlightWidget_OnTimeTxt_Title {
            get {
                return ResourceManager.GetString("FlightWidget_OnTimeTxt_Title", resourceCulture);
            }
        }
        
        public static string FlightWidget_UpcomingFlightTxt_Title {
            get {
                return ResourceManager.GetString("FlightWidget_UpcomingFlightTxt_Title", resourceCulture);
            }
        }
        
        public static string AirlineReview_DefaultScreenTitle {
            get {
                return ResourceManager.GetString("AirlineReview_DefaultScreenTitle", resourceCulture);
            }
        }
        
        public static string Message_GotIt {
            get {
                return ResourceManager.GetString("Message_GotIt", resourceCulture);
            }
        }
        
        public static string AillineReview_NoSurveyFound {
            get {
                return ResourceManager.GetString("AillineReview_NoSurveyFound", resourceCulture);
            }
        }
        
        public static string CustomerSupport_BusinessHours_MonFr_DefaulValue {
            get {
                return ResourceManager.GetString("CustomerSupport_BusinessHours_MonFr_DefaulValue", resourceCulture);
            }
        }
        
        public static string CustomerSupport_BusinessHours_Sat_DefaulValue {
            get {
                return ResourceManager.GetString("CustomerSupport_BusinessHours_Sat_DefaulValue", resourceCulture);
            }
        }
        
        public static string CustomerSupport_Email_DefaultValue {
            get {
                return ResourceManager.GetString("CustomerSupport_Email_DefaultValue", resourceCulture);
            }
        }
        
        public static string CustomerSupport_Phone_DefaultValue {
            get {
                return ResourceManager.GetString("CustomerSupport_Phone_DefaultValue", resourceCulture);
            }
        }
        
        public static string Notification_СlientSideSyncFailed_Message {
            get {
                return ResourceManager.GetString("Notification_СlientSideSyncFailed_Message", resourceCulture);
            }
        }
        
        public static string AirlineReviewIntro_Screen_Title {
            get {
                return ResourceManager.GetString("AirlineReviewIntro_Screen_Title", resourceCulture);
            }
        }
        
        public static string OfflineAlert {
            get {
                return ResourceManager.GetString("OfflineAlert", resourceCulture);
            }
        }
        
        public static string AirlineReviewExperience_MaxPhotoCount_Message {
            get {
                return ResourceManager.GetString("AirlineReviewExperience_MaxPhotoCount_Message", resourceCulture);
            }
        }
        
        public static string Error_ReviewFeedback_SurveyStatsIsEmpty {
            get {
                return ResourceManager.GetString("Error_ReviewFeedback_SurveyStatsIsEmpty", resourceCulture);
            }
        }
        
        public static string Error_ReviewFeedback_UnsupportedActionCode {
            get {
                return ResourceManager.GetString("Error_ReviewFeedback_UnsupportedActionCode", resourceCulture);
            }
        }
        
        public static string AillineReview_SelectPhotoAction_Title {
            get {
                return ResourceManager.GetString("AillineReview_SelectPhotoAction_Title", resourceCulture);
            }
        }
        
        public static string AillineReview_TakePhotoAction_Title {
            get {
                return ResourceManager.GetString("AillineReview_TakePhotoAction_Title", resourceCulture);
            }
        }
        
        public static string Auth_Link_ScreenTitle {
            get {
                return ResourceManager.GetString("Auth_Link_ScreenTitle", resourceCulture);
            }
        }
        
        public static string ShareScreen_OwnInListOfemailsValidation_Message {
            get {
                return ResourceManager.GetString("ShareScreen_OwnInListOfemailsValidation_Message", resourceCulture);
            }
        }
        
        public static string ShareScreen_OwnSingleEmailValidation_Message {
            get {
                return ResourceManager.GetString("ShareScreen_OwnSingleEmailValidation_Message", resourceCulture);
            }
        }
        
        public static string SignUp_ScreenTitle {
            get {
                return ResourceManager.GetString("SignUp_ScreenTitle", resourceCulture);
            }
        }
        
        public static string Notification_NewSharedTrip_Message {
            get {
                return ResourceManager.GetString("Notification_NewSharedTrip_Message", resourceCulture);
            }
        }
        
        public static string Notification_BaggageClaimAssigned_Message {
            get {
                return ResourceManager.GetString("Notification_BaggageClaimAssigned_Message", resourceCulture);
            }
        }
        
        public static string Notification_DepartureFlightAdvance_Message {
            get {
                return ResourceManager.GetString("Notification_DepartureFlightAdvance_Message", resourceCulture);
            }
        }
        
        public static string Notification_FlightCancelled_Message {
            get {
                return ResourceManager.GetString("Notification_FlightCancelled_Message", resourceCulture);
            }
        }
        
        public static string Notification_DepartureFlightDelay_Message {
            get {
                return ResourceManager.GetString("Notification_DepartureFlightDelay_Message", resourceCulture);
            }
        }
        
        public static string Notification_FlightDiverted_Message {
            get {
                return ResourceManager.GetString("Notification_FlightDiverted_Message", resourceCulture);
            }
        }
        
        public static string Notification_FlightLanded_Message {
            get {
                return ResourceManager.GetString("Notification_FlightLanded_Message", resourceCulture);
            }
        }
        
        public static string Notification_DepartureGateChanged_Message {
            get {
                return ResourceManager.GetString("Notification_DepartureGateChanged_Message", resourceCulture);
            }
        }
        
        public static string Notification_BeforeDeparture_Message {
            get {
                return ResourceManager.GetString("Notification_BeforeDeparture_Message", resourceCulture);
            }
        }
        
        public static string Notification_CheckIn_Message {
            get {
                return ResourceManager.GetString("Notification_CheckIn_Message", resourceCulture);
            }
        }
    }
}
