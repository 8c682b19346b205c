namespace Dormevel.Mobile.Core.Resources {
    public partial class AppStrings {
        
        public static string Notification_FlightDiverted_Header {
            get {
                return ResourceManager.GetString("Notification_FlightDiverted_Header", resourceCulture);
            }
        }
        
        public static string Notification_FlightLanded_Header {
            get {
                return ResourceManager.GetString("Notification_FlightLanded_Header", resourceCulture);
            }
        }
        
        public static string Notification_FlightLanding_Shared_Header {
            get {
                return ResourceManager.GetString("Notification_FlightLanding_Shared_Header", resourceCulture);
            }
        }
        
        public static string Notification_GoToGate_Header {
            get {
                return ResourceManager.GetString("Notification_GoToGate_Header", resourceCulture);
            }
        }
        
        public static string Notification_NewOrder_Header {
            get {
                return ResourceManager.GetString("Notification_NewOrder_Header", resourceCulture);
            }
        }
        
        public static string Notification_NewSharedFlight_Header {
            get {
                return ResourceManager.GetString("Notification_NewSharedFlight_Header", resourceCulture);
            }
        }
        
        public static string Notification_NewSharedTrip_Header {
            get {
                return ResourceManager.GetString("Notification_NewSharedTrip_Header", resourceCulture);
            }
        }
        
        public static string Notification_ScheduleChangeMajor_Header {
            get {
                return ResourceManager.GetString("Notification_ScheduleChangeMajor_Header", resourceCulture);
            }
        }
        
        public static string Notification_ScheduleChange_Header {
            get {
                return ResourceManager.GetString("Notification_ScheduleChange_Header", resourceCulture);
            }
        }
        
        public static string Notification_СlientSideSyncFailed_Header {
            get {
                return ResourceManager.GetString("Notification_СlientSideSyncFailed_Header", resourceCulture);
            }
        }
        
        public static string Notification_TicketsIssued_Header {
            get {
                return ResourceManager.GetString("Notification_TicketsIssued_Header", resourceCulture);
            }
        }
        
        public static string Notification_TicketsReissued_Header {
            get {
                return ResourceManager.GetString("Notification_TicketsReissued_Header", resourceCulture);
            }
        }
        
        public static string Notification_SeatsAssigned_Header {
            get {
                return ResourceManager.GetString("Notification_SeatsAssigned_Header", resourceCulture);
            }
        }
        
        public static string Notification_SeatsAssigned_Message {
            get {
                return ResourceManager.GetString("Notification_SeatsAssigned_Message", resourceCulture);
            }
        }
        
        public static string Notification_AR_12h_A_Arr_NS_Header {
            get {
                return ResourceManager.GetString("Notification_AR_12h_A_Arr_NS_Header", resourceCulture);
            }
        }
        
        public static string Notification_AR_12h_A_Arr_NS_Message {
            get {
                return ResourceManager.GetString("Notification_AR_12h_A_Arr_NS_Message", resourceCulture);
            }
        }
        
        public static string Notification_AR_12h_A_Arr_S_Header {
            get {
                return ResourceManager.GetString("Notification_AR_12h_A_Arr_S_Header", resourceCulture);
            }
        }
        
        public static string Notification_AR_12h_A_Arr_S_Message {
            get {
                return ResourceManager.GetString("Notification_AR_12h_A_Arr_S_Message", resourceCulture);
            }
        }
        
        public static string Notification_AR_12m_B_Dep_S_Header {
            get {
                return ResourceManager.GetString("Notification_AR_12m_B_Dep_S_Header", resourceCulture);
            }
        }
        
        public static string Notification_AR_12m_B_Dep_S_Message {
            get {
                return ResourceManager.GetString("Notification_AR_12m_B_Dep_S_Message", resourceCulture);
            }
        }
        
        public static string Notification_AR_Enroute_NS_Header {
            get {
                return ResourceManager.GetString("Notification_AR_Enroute_NS_Header", resourceCulture);
            }
        }
        
        public static string Notification_AR_Enroute_NS_Message {
            get {
                return ResourceManager.GetString("Notification_AR_Enroute_NS_Message", resourceCulture);
            }
        }
        
        public static string Notification_AR_Enroute_S_Header {
            get {
                return ResourceManager.GetString("Notification_AR_Enroute_S_Header", resourceCulture);
            }
        }
        
        public static string Notification_AR_Enroute_S_Message {
            get {
                return ResourceManager.GetString("Notification_AR_Enroute_S_Message", resourceCulture);
            }
        }
        
        public static string Message_Copied {
            get {
                return ResourceManager.GetString("Message_Copied", resourceCulture);
            }
        }
        
        public static string TripCancellation_1stScreen_FlightCancellation_Message_Refunded_Part2 {
            get {
                return ResourceManager.GetString("TripCancellation_1stScreen_FlightCancellation_Message_Refunded_Part2", resourceCulture);
            }
        }
        
        public static string Notification_AR_PhotoInvite_Header {
            get {
                return ResourceManager.GetString("Notification_AR_PhotoInvite_Header", resourceCulture);
            }
        }
        
        public static string Notification_AR_PhotoInvite_Message {
            get {
                return ResourceManager.GetString("Notification_AR_PhotoInvite_Message", resourceCulture);
            }
        }
        
        public static string ScheduleChangeAlert_Message_CheckNewInfo {
            get {
                return ResourceManager.GetString("ScheduleChangeAlert_Message_CheckNewInfo", resourceCulture);
            }
        }
        
        public static string ScheduleChangeAlert_Message_FlightAdded {
            get {
                return ResourceManager.GetString("ScheduleChangeAlert_Message_FlightAdded", resourceCulture);
            }
        }
        
        public static string ScheduleChangeAlert_Message_FlightCancelled {
            get {
                return ResourceManager.GetString("ScheduleChangeAlert_Message_FlightCancelled", resourceCulture);
            }
        }
        
        public static string ScheduleChangeAlert_Message_Marker {
            get {
                return ResourceManager.GetString("ScheduleChangeAlert_Message_Marker", resourceCulture);
            }
        }
        
        public static string Tutorial_DefaultTutorialJson {
            get {
                return ResourceManager.GetString("Tutorial_DefaultTutorialJson", resourceCulture);
            }
        }
        
        public static string UserTutorialScreen_BtnGotIt_Title {
            get {
                return ResourceManager.GetString("UserTutorialScreen_BtnGotIt_Title", resourceCulture);
            }
        }
        
        public static string UserTutorialScreen_BtnNext_Title {
            get {
                return ResourceManager.GetString("UserTutorialScreen_BtnNext_Title", resourceCulture);
            }
        }
        
        public static string UserTutorialScreen_TxtGoodExample_Label {
            get {
                return ResourceManager.GetString("UserTutorialScreen_TxtGoodExample_Label", resourceCulture);
            }
        }
        
        public static string ScheduleChangeAlert_LearnMoreBtn_Title {
            get {
                return ResourceManager.GetString("ScheduleChangeAlert_LearnMoreBtn_Title", resourceCulture);
            }
        }
        
        public static string Tutorial_DefaultTutorial_PageContent_HtmlTemplate {
            get {
                return ResourceManager.GetString("Tutorial_DefaultTutorial_PageContent_HtmlTemplate", resourceCulture);
            }
        }
        
        public static string PermissionsAlertCamera {
            get {
                return ResourceManager.GetString("PermissionsAlertCamera", resourceCulture);
            }
        }
        
        public static string PermissionsAlertPhotos {
            get {
                return ResourceManager.GetString("PermissionsAlertPhotos", resourceCulture);
            }
        }
        
        public static string ArilineReview_AddPhotoWithCamera_ErrorMessage {
            get {
                return ResourceManager.GetString("ArilineReview_AddPhotoWithCamera_ErrorMessage", resourceCulture);
            }
        }
        
        public static string Auth_SignInGoogle_SignInError {
            get {
                return ResourceManager.GetString("Auth_SignInGoogle_SignInError", resourceCulture);
            }
        }
        
        public static string Auth_SearchFlightsBtn_Title {
            get {
                return ResourceManager.GetString("Auth_SearchFlightsBtn_Title", resourceCulture);
            }
        }
        
        public static string Auth_MainLabel_Title {
            get {
                return ResourceManager.GetString("Auth_MainLabel_Title", resourceCulture);
            }
        }
        
        public static string Error_AuthUserTryToSignInByContactMail {
            get {
                return ResourceManager.GetString("Error_AuthUserTryToSignInByContactMail", resourceCulture);
            }
        }
        
        public static string AirlineReview_NoPhotosStoredMessage {
            get {
                return ResourceManager.GetString("AirlineReview_NoPhotosStoredMessage", resourceCulture);
            }
        }
        
        public static string DoneButton {
            get {
                return ResourceManager.GetString("DoneButton", resourceCulture);
            }
        }
        
        public static string AirlineReview_cant_change_answer_after_30_days {
            get {
                return ResourceManager.GetString("AirlineReview_cant_change_answer_after_30_days", resourceCulture);
            }
        }
        
        public static string BaggageInfo_Per_Person {
            get {
                return ResourceManager.GetString("BaggageInfo_Per_Person", resourceCulture);
            }
        }
        
        public static string Error_SomethingWentWrong {
            get {
                return ResourceManager.GetString("Error_SomethingWentWrong", resourceCulture);
            }
        }
        
        public static string Error_PleaseTryAgainLater {
            get {
                return ResourceManager.GetString("Error_PleaseTryAgainLater", resourceCulture);
            }
        }
        
        public static string Notification_FA_FFA_Body_NowOnly_0 {
            get {
                return ResourceManager.GetString("Notification_FA_FFA_Body_NowOnly_0", resourceCulture);
            }
        }
        
        public static string Notification_FA_FFA_Title_From_To_DroppedBy {
            get {
                return ResourceManager.GetString("Notification_FA_FFA_Title_From_To_DroppedBy", resourceCulture);
            }
        }
        
        public static string Notification_Past_Search_Title_Price_Rised {
            get {
                return ResourceManager.GetString("Notification_Past_Search_Title_Price_Rised", resourceCulture);
            }
        }
        
        public static string Notification_Past_Search_Body_Price_Rised {
            get {
                return ResourceManager.GetString("Notification_Past_Search_Body_Price_Rised", resourceCulture);
            }
        }
        
        public static string Notification_Past_Search_Title_Price_Dropped {
            get {
                return ResourceManager.GetString("Notification_Past_Search_Title_Price_Dropped", resourceCulture);
            }
        }
        
        public static string Notification_Past_Search_Body_Price_Dropped {
            get {
                return ResourceManager.GetString("Notification_Past_Search_Body_Price_Dropped", resourceCulture);
            }
        }
        
        public static string DealsStream_Title {
            get {
                return ResourceManager.GetString("DealsStream_Title", resourceCulture);
            }
        }
        
        public static string PastSearches_Title {
            get {
                return ResourceManager.GetString("PastSearches_Title", resourceCulture);
            }
        }
        
        public static string RecentLocations_Title {
            get {
                return ResourceManager.GetString("RecentLocations_Title", resourceCulture);
            }
        }
        
        public static string CabinType_ALL {
            get {
                return ResourceManager.GetString("CabinType_ALL", resourceCulture);
            }
        }
        
        public static string CabinType_BusinessClass {
            get {
                return ResourceManager.GetString("CabinType_BusinessClass", resourceCulture);
            }
        }
        
        public static string CabinType_EconomyClass {
            get {
                return ResourceManager.GetString("CabinType_EconomyClass", resourceCulture);
            }
        }
        
        public static string CabinType_FirstClass {
            get {
                return ResourceManager.GetString("CabinType_FirstClass", resourceCulture);
            }
        }
        
        public static string CabinType_PremimumEconomyClass {
            get {
                return ResourceManager.GetString("CabinType_PremimumEconomyClass", resourceCulture);
            }
        }
        
        public static string CabinType_Unknown {
            get {
                return ResourceManager.GetString("CabinType_Unknown", resourceCulture);
            }
        }
        
        public static string PastSearch_Found_Text {
            get {
                return ResourceManager.GetString("PastSearch_Found_Text", resourceCulture);
            }
        }
        
        public static string MyDeal_Found_Text {
            get {
                return ResourceManager.GetString("MyDeal_Found_Text", resourceCulture);
            }
        }
        
        public static string Deals_PastSearchesEmptyList_Text {
            get {
                return ResourceManager.GetString("Deals_PastSearchesEmptyList_Text", resourceCulture);
            }
        }
        
        public static string Filter_BestPrice_Text {
            get {
                return ResourceManager.GetString("Filter_BestPrice_Text", resourceCulture);
            }
        }
        
        public static string AirRecommendation_BestPrice_Text {
            get {
                return ResourceManager.GetString("AirRecommendation_BestPrice_Text", resourceCulture);
            }
        }
        
        public static string AirRecommendation_BestValue_Text {
            get {
                return ResourceManager.GetString("AirRecommendation_BestValue_Text", resourceCulture);
            }
        }
        
        public static string AirRecommendation_HighQuality_Text {
            get {
                return ResourceManager.GetString("AirRecommendation_HighQuality_Text", resourceCulture);
            }
        }
        
        public static string AirRecommendation_GoodChoice_Text {
            get {
                return ResourceManager.GetString("AirRecommendation_GoodChoice_Text", resourceCulture);
            }
        }
        
        public static string AirRecommendation_GreatValue_Text {
            get {
                return ResourceManager.GetString("AirRecommendation_GreatValue_Text", resourceCulture);
            }
        }
        
        public static string AirRecommendation_UltimateValue_Text {
            get {
                return ResourceManager.GetString("AirRecommendation_UltimateValue_Text", resourceCulture);
            }
        }
        
        public static string AirRecommendation_GreatQuality_Text {
            get {
                return ResourceManager.GetString("AirRecommendation_GreatQuality_Text", resourceCulture);
            }
        }
        
        public static string AirRecommendation_AlterantiveDate_Text {
            get {
                return ResourceManager.GetString("AirRecommendation_AlterantiveDate_Text", resourceCulture);
            }
        }
        
        public static string Deals_MyDealsEmptyList_Text {
            get {
                return ResourceManager.GetString("Deals_MyDealsEmptyList_Text", resourceCulture);
            }
        }
        
        public static string MyDealLeg_Stops_Text_Plural {
            get {
                return ResourceManager.GetString("MyDealLeg_Stops_Text_Plural", resourceCulture);
            }
        }
        
        public static string MyDealLeg_Stops_Text_Singular {
            get {
                return ResourceManager.GetString("MyDealLeg_Stops_Text_Singular", resourceCulture);
            }
        }
        
        public static string MyDeals_NotGuaranteedMessage_Text {
            get {
                return ResourceManager.GetString("MyDeals_NotGuaranteedMessage_Text", resourceCulture);
            }
        }
        
        public static string AirDeal_Group_LastWeek_Text {
            get {
                return ResourceManager.GetString("AirDeal_Group_LastWeek_Text", resourceCulture);
            }
        }
        
        public static string AirDeal_Group_ThisMonth_Text {
            get {
                return ResourceManager.GetString("AirDeal_Group_ThisMonth_Text", resourceCulture);
            }
        }
        
        public static string AirDeal_Group_ThisWeek_Text {
            get {
                return ResourceManager.GetString("AirDeal_Group_ThisWeek_Text", resourceCulture);
            }
        }
        
        public static string AirDeal_Group_Today_Text {
            get {
                return ResourceManager.GetString("AirDeal_Group_Today_Text", resourceCulture);
            }
        }
        
        public static string AirDeal_Group_Undefined_Text {
            get {
                return ResourceManager.GetString("AirDeal_Group_Undefined_Text", resourceCulture);
            }
        }
        
        public static string AirDeal_Group_Yesterday_Text {
            get {
                return ResourceManager.GetString("AirDeal_Group_Yesterday_Text", resourceCulture);
            }
        }
        
        public static string MyDeals_FindDeals_Button_Title {
            get {
                return ResourceManager.GetString("MyDeals_FindDeals_Button_Title", resourceCulture);
            }
        }
        
        public static string MyDeals_TtlMessage_Expired {
            get {
                return ResourceManager.GetString("MyDeals_TtlMessage_Expired", resourceCulture);
            }
        }
        
        public static string MyDeals_TtlMessage_Within {
            get {
                return ResourceManager.GetString("MyDeals_TtlMessage_Within", resourceCulture);
            }
        }
        
        public static string MyDeals_TtlMessage_BoldPart {
            get {
                return ResourceManager.GetString("MyDeals_TtlMessage_BoldPart", resourceCulture);
            }
        }
        
        public static string MyDealLeg_Stops_Text_Zero {
            get {
                return ResourceManager.GetString("MyDealLeg_Stops_Text_Zero", resourceCulture);
            }
        }
        
        public static string Deals_MyDealsDownloading {
            get {
                return ResourceManager.GetString("Deals_MyDealsDownloading", resourceCulture);
            }
        }
        
        public static string Deals_PastSearchesDownloading {
            get {
                return ResourceManager.GetString("Deals_PastSearchesDownloading", resourceCulture);
            }
        }
        
        public static string WebView_GoBack {
            get {
                return ResourceManager.GetString("WebView_GoBack", resourceCulture);
            }
        }
        
        public static string WebView_GoBackAlertMessage {
            get {
                return ResourceManager.GetString("WebView_GoBackAlertMessage", resourceCulture);
            }
        }
        
        public static string TripCancellation_1stScreen_CancelBtn_Text_Voided {
            get {
                return ResourceManager.GetString("TripCancellation_1stScreen_CancelBtn_Text_Voided", resourceCulture);
            }
        }
        
        public static string WebView_LoaderText_Default {
            get {
                return ResourceManager.GetString("WebView_LoaderText_Default", resourceCulture);
            }
        }
        
        public static string WebView_TimeOutText_Default {
            get {
                return ResourceManager.GetString("WebView_TimeOutText_Default", resourceCulture);
            }
        }
        
        public static string SignInLess_AuthButton_Title {
            get {
                return ResourceManager.GetString("SignInLess_AuthButton_Title", resourceCulture);
            }
        }
        
        public static string SignInLess_Label_Text {
            get {
                return ResourceManager.GetString("SignInLess_Label_Text", resourceCulture);
            }
        }
        
        public static string DealsSignInLess_Label_Text {
            get {
                return ResourceManager.GetString("DealsSignInLess_Label_Text", resourceCulture);
            }
        }
        
        public static string TripsSignInLess_Label_Text {
            get {
                return ResourceManager.GetString("TripsSignInLess_Label_Text", resourceCulture);
            }
        }
        
        public static string SignInLess_SearchFlights_Text {
            get {
                return ResourceManager.GetString("SignInLess_SearchFlights_Text", resourceCulture);
            }
        }
        
        public static string MainMenu_SignOut_Text {
            get {
                return ResourceManager.GetString("MainMenu_SignOut_Text", resourceCulture);
            }
        }
        
        public static string MainMenu_SignUp_Text {
            get {
                return ResourceManager.GetString("MainMenu_SignUp_Text", resourceCulture);
            }
        }
        
        public static string Deeplinked_Without_Email_Home_Label_Text {
            get {
                return ResourceManager.GetString("Deeplinked_Without_Email_Home_Label_Text", resourceCulture);
            }
        }
        
        public static string Deeplinked_Without_Email_Trips_Label_Text {
            get {
                return ResourceManager.GetString("Deeplinked_Without_Email_Trips_Label_Text", resourceCulture);
            }
        }
        
        public static string Deals_MyDeals_AccessYourSearches_Text {
            get {
                return ResourceManager.GetString("Deals_MyDeals_AccessYourSearches_Text", resourceCulture);
            }
        }
        
        public static string Deals_MyDeals_NoDealsPicksYet {
            get {
                return ResourceManager.GetString("Deals_MyDeals_NoDealsPicksYet", resourceCulture);
            }
        }
        
        public static string CreateAnAccount {
            get {
                return ResourceManager.GetString("CreateAnAccount", resourceCulture);
            }
        }
        
        public static string PastSearches_NotTrackingPrice {
            get {
                return ResourceManager.GetString("PastSearches_NotTrackingPrice", resourceCulture);
            }
        }
        
        public static string ViewYourTripsSearchesAndDeals {
            get {
                return ResourceManager.GetString("ViewYourTripsSearchesAndDeals", resourceCulture);
            }
        }
        
        public static string HomeDealsWidget_NoUnread {
            get {
                return ResourceManager.GetString("HomeDealsWidget_NoUnread", resourceCulture);
            }
        }
        
        public static string HomeDealsWidget_UnreadDeals {
            get {
                return ResourceManager.GetString("HomeDealsWidget_UnreadDeals", resourceCulture);
            }
        }
        
        public static string HomeDealsWidget_UnreadPastSearches {
            get {
                return ResourceManager.GetString("HomeDealsWidget_UnreadPastSearches", resourceCulture);
            }
        }
        
        public static string Deeplinked_With_Full_Profile_Email_Home_Label_Text_HasTrips {
            get {
                return ResourceManager.GetString("Deeplinked_With_Full_Profile_Email_Home_Label_Text_HasTrips", resourceCulture);
            }
        }
        
        public static string Deeplinked_With_Full_Profile_Email_Home_Label_Text_NoTrips {
            get {
                return ResourceManager.GetString("Deeplinked_With_Full_Profile_Email_Home_Label_Text_NoTrips", resourceCulture);
            }
        }
        
        public static string Deeplinked_With_Full_Profile_Email_AuthBtn_Title {
            get {
                return ResourceManager.GetString("Deeplinked_With_Full_Profile_Email_AuthBtn_Title", resourceCulture);
            }
        }
        
        public static string Deeplinked_With_Full_Profile_Email_Trips_Label_Text_HasTrips {
            get {
                return ResourceManager.GetString("Deeplinked_With_Full_Profile_Email_Trips_Label_Text_HasTrips", resourceCulture);
            }
        }
        
        public static string Deeplinked_With_Full_Profile_Email_Trips_Label_Text_NoTrips {
            get {
                return ResourceManager.GetString("Deeplinked_With_Full_Profile_Email_Trips_Label_Text_NoTrips", resourceCulture);
            }
        }
        
        public static string CreatePassword {
            get {
                return ResourceManager.GetString("CreatePassword", resourceCulture);
            }
        }
        
        public static string Deeplinked_With_Email_Home_Label_Text {
            get {
                return ResourceManager.GetString("Deeplinked_With_Email_Home_Label_Text", resourceCulture);
            }
        }
        
        public static string NoAccountSelected {
            get {
                return ResourceManager.GetString("NoAccountSelected", resourceCulture);
            }
        }
        
        public static string CouldNotGetData {
            get {
                return ResourceManager.GetString("CouldNotGetData", resourceCulture);
            }
        }
        
        public static string MyTrips_PastTrips {
            get {
                return ResourceManager.GetString("MyTrips_PastTrips", resourceCulture);
            }
        }
        
        public static string MyTrips_SharedTrips {
            get {
                return ResourceManager.GetString("MyTrips_SharedTrips", resourceCulture);
            }
        }
        
        public static string MyTrips_UpcomingTrips {
            get {
                return ResourceManager.GetString("MyTrips_UpcomingTrips", resourceCulture);
            }
        }
        
        public static string SearchWizard_DestinationHint {
            get {
                return ResourceManager.GetString("SearchWizard_DestinationHint", resourceCulture);
            }
        }
        
        public static string SearchWizard_OriginHint {
            get {
                return ResourceManager.GetString("SearchWizard_OriginHint", resourceCulture);
            }
        }
        
        public static string SearchWizard_DestinationLongHint {
            get {
                return ResourceManager.GetString("SearchWizard_DestinationLongHint", resourceCulture);
            }
        }
        
        public static string SearchWizard_OriginLongHint {
            get {
                return ResourceManager.GetString("SearchWizard_OriginLongHint", resourceCulture);
            }
        }
        
        public static string From {
            get {
                return ResourceManager.GetString("From", resourceCulture);
            }
        }
        
        public static string NextButton_Text {
            get {
                return ResourceManager.GetString("NextButton_Text", resourceCulture);
            }
        }
        
        public static string FinishButton_Text {
            get {
                return ResourceManager.GetString("FinishButton_Text", resourceCulture);
            }
        }
        
        public static string SearchWizard_Suggestions_NoMatchFound {
            get {
                return ResourceManager.GetString("SearchWizard_Suggestions_NoMatchFound", resourceCulture);
            }
        }
        
        public static string SearchWizard_OriginDestinationShouldntBeSame {
            get {
                return ResourceManager.GetString("SearchWizard_OriginDestinationShouldntBeSame", resourceCulture);
            }
        }
        
        public static string SearchWizard_NonContinuousJourney {
            get {
                return ResourceManager.GetString("SearchWizard_NonContinuousJourney", resourceCulture);
            }
        }
        
        public static string SearchWizard_OriginDestinationDuplication {
            get {
                return ResourceManager.GetString("SearchWizard_OriginDestinationDuplication", resourceCulture);
            }
        }
        
        public static string SearchWizard_OriginIsNotVald {
            get {
                return ResourceManager.GetString("SearchWizard_OriginIsNotVald", resourceCulture);
            }
        }
        
        public static string SearchWizard_DestinationIsNotVald {
            get {
                return ResourceManager.GetString("SearchWizard_DestinationIsNotVald", resourceCulture);
            }
        }
        
        public static string SearchWizard_SuggestionRetrieval {
            get {
                return ResourceManager.GetString("SearchWizard_SuggestionRetrieval", resourceCulture);
            }
        }
        
        public static string SearchWizard_DuplicateOrigin {
            get {
                return ResourceManager.GetString("SearchWizard_DuplicateOrigin", resourceCulture);
            }
        }
        
        public static string SearchWizard_DuplicateDestination {
            get {
                return ResourceManager.GetString("SearchWizard_DuplicateDestination", resourceCulture);
            }
        }
        
        public static string SearchWizard_CouldNotLoadAirports {
            get {
                return ResourceManager.GetString("SearchWizard_CouldNotLoadAirports", resourceCulture);
            }
        }
        
        public static string Notification_PS_PriceChange_Message {
            get {
                return ResourceManager.GetString("Notification_PS_PriceChange_Message", resourceCulture);
            }
        }
        
        public static string Notification_PS_PriceChange_Title {
            get {
                return ResourceManager.GetString("Notification_PS_PriceChange_Title", resourceCulture);
            }
        }
        
        public static string Notification_ShareTripReminder_Title {
            get {
                return ResourceManager.GetString("Notification_ShareTripReminder_Title", resourceCulture);
            }
        }
        
        public static string Notification_ShareTripReminder_Message {
            get {
                return ResourceManager.GetString("Notification_ShareTripReminder_Message", resourceCulture);
            }
        }
        
        public static string SearchWizard_MaxPassengersPerOneBooking {
            get {
                return ResourceManager.GetString("SearchWizard_MaxPassengersPerOneBooking", resourceCulture);
            }
        }
        
        public static string SearchWizard_MaxChildrenPerAdult {
            get {
                return ResourceManager.GetString("SearchWizard_MaxChildrenPerAdult", resourceCulture);
            }
        }
        
        public static string SearchWizard_MaxInfantsPerOneBooking {
            get {
                return ResourceManager.GetString("SearchWizard_MaxInfantsPerOneBooking", resourceCulture);
            }
        }
        
        public static string SearchWizard_ValidationAlertTitle {
            get {
                return ResourceManager.GetString("SearchWizard_ValidationAlertTitle", resourceCulture);
            }
        }
        
        public static string SearchWizard_WebViewLoadingTitle {
            get {
                return ResourceManager.GetString("SearchWizard_WebViewLoadingTitle", resourceCulture);
            }
        }
        
        public static string SearchWizard_DepartureDateTooFarInFuture {
            get {
                return ResourceManager.GetString("SearchWizard_DepartureDateTooFarInFuture", resourceCulture);
            }
        }
        
        public static string SearchWizard_DepartureDateTooEarly {
            get {
                return ResourceManager.GetString("SearchWizard_DepartureDateTooEarly", resourceCulture);
            }
        }
        
        public static string SearchWizard_ReturnDateTooEarly {
            get {
                return ResourceManager.GetString("SearchWizard_ReturnDateTooEarly", resourceCulture);
            }
        }
        
        public static string SearchWizard_McArrivalLaterNextDeparture {
            get {
                return ResourceManager.GetString("SearchWizard_McArrivalLaterNextDeparture", resourceCulture);
            }
        }
        
        public static string SearchWizard_ExchangeDatesTheSame {
            get {
                return ResourceManager.GetString("SearchWizard_ExchangeDatesTheSame", resourceCulture);
            }
        }
        
        public static string SearchWizard_ReturnDateMissing {
            get {
                return ResourceManager.GetString("SearchWizard_ReturnDateMissing", resourceCulture);
            }
        }
        
        public static string SearchWizard_ReturnDateBeforeDepartureDate {
            get {
                return ResourceManager.GetString("SearchWizard_ReturnDateBeforeDepartureDate", resourceCulture);
            }
        }
        
        public static string SearchWizard_DatesIputScreen_ContinueBtnTitle {
            get {
                return ResourceManager.GetString("SearchWizard_DatesIputScreen_ContinueBtnTitle", resourceCulture);
            }
        }
        
        public static string SearchWizard_DatesIputScreen_FlexibleDatesText {
            get {
                return ResourceManager.GetString("SearchWizard_DatesIputScreen_FlexibleDatesText", resourceCulture);
            }
        }
        
        public static string SearchWizard_DatesInputScreen_TripDurationText {
            get {
                return ResourceManager.GetString("SearchWizard_DatesInputScreen_TripDurationText", resourceCulture);
            }
        }
        
        public static string SearchWizard_DatesInputScreen_ShortStayWarningFix {
            get {
                return ResourceManager.GetString("SearchWizard_DatesInputScreen_ShortStayWarningFix", resourceCulture);
            }
        }
        
        public static string SearchWizard_DatesInputScreen_ShortStayWarningYesDntShow {
            get {
                return ResourceManager.GetString("SearchWizard_DatesInputScreen_ShortStayWarningYesDntShow", resourceCulture);
            }
        }
        
        public static string SearchWizard_DatesInputScreen_ShortStayWarningYesKeepDates {
            get {
                return ResourceManager.GetString("SearchWizard_DatesInputScreen_ShortStayWarningYesKeepDates", resourceCulture);
            }
        }
        
        public static string SearchWizard_DatesInputScreen_ShortStayWarningTitle {
            get {
                return ResourceManager.GetString("SearchWizard_DatesInputScreen_ShortStayWarningTitle", resourceCulture);
            }
        }
        
        public static string SearchWizard_DatesInputScreen_ShortStayWarningMsg {
            get {
                return ResourceManager.GetString("SearchWizard_DatesInputScreen_ShortStayWarningMsg", resourceCulture);
            }
        }
        
        public static string SearchWizard_DatesInputScreen_ShortStayWarningInFor {
            get {
                return ResourceManager.GetString("SearchWizard_DatesInputScreen_ShortStayWarningInFor", resourceCulture);
            }
        }
        
        public static string SearchWizard_DatesInputScreen_ShortStayWarningMsgUnderADay {
            get {
                return ResourceManager.GetString("SearchWizard_DatesInputScreen_ShortStayWarningMsgUnderADay", resourceCulture);
            }
        }
        
        public static string SearchWizard_DatesInputScreen_ShortStayWarningMsgHours {
            get {
                return ResourceManager.GetString("SearchWizard_DatesInputScreen_ShortStayWarningMsgHours", resourceCulture);
            }
        }
        
        public static string SearchWizard_ExchangeOriginMismatch {
            get {
                return ResourceManager.GetString("SearchWizard_ExchangeOriginMismatch", resourceCulture);
            }
        }
        
        public static string SearchWizard_RtReturnCountryMustMatchOrigin {
            get {
                return ResourceManager.GetString("SearchWizard_RtReturnCountryMustMatchOrigin", resourceCulture);
            }
        }
        
        public static string SearchWizard_McReturnCountryMustMatchOriginalReturnOrCurrentOrigin {
            get {
                return ResourceManager.GetString("SearchWizard_McReturnCountryMustMatchOriginalReturnOrCurrentOrigin", resourceCulture);
            }
        }
        
        public static string SearchWizard_ExchangeDomesticToInternational {
            get {
                return ResourceManager.GetString("SearchWizard_ExchangeDomesticToInternational", resourceCulture);
            }
        }
        
        public static string UpcomingTrips_SectionTitle {
            get {
                return ResourceManager.GetString("UpcomingTrips_SectionTitle", resourceCulture);
            }
        }
        
        public static string SharedTrips_SectionTitle {
            get {
                return ResourceManager.GetString("SharedTrips_SectionTitle", resourceCulture);
            }
        }
        
        public static string FlightDetails_FullReservationButtonTitle {
            get {
                return ResourceManager.GetString("FlightDetails_FullReservationButtonTitle", resourceCulture);
            }
        }
        
        public static string ChangeText {
            get {
                return ResourceManager.GetString("ChangeText", resourceCulture);
            }
        }
    }
}
