namespace Dormevel.Mobile.Core.Resources {
    public partial class AppStrings {
        
        public static string CustomerSupport_EmailSupport {
            get {
                return ResourceManager.GetString("CustomerSupport_EmailSupport", resourceCulture);
            }
        }

        public static string CustomerSupport_EmailSupportTime {
            get {
                return ResourceManager.GetString("CustomerSupport_EmailSupportTime", resourceCulture);
            }
        }

        public static string CustomerSupport_FillQuickHelpForm {
            get {
                return ResourceManager.GetString("CustomerSupport_FillQuickHelpForm", resourceCulture);
            }
        }

        public static string CustomerSupport_CheckFAQ {
            get {
                return ResourceManager.GetString("CustomerSupport_CheckFAQ", resourceCulture);
            }
        }

        public static string CustomerSupport_Alert_UnableToOpenMail {
            get {
                return ResourceManager.GetString("CustomerSupport_Alert_UnableToOpenMail", resourceCulture);
            }
        }

        public static string CustomerSupport_Alert_WishToCopyContact {
            get {
                return ResourceManager.GetString("CustomerSupport_Alert_WishToCopyContact", resourceCulture);
            }
        }

        public static string CustomerSupport_Alert_EmailWasCopied {
            get {
                return ResourceManager.GetString("CustomerSupport_Alert_EmailWasCopied", resourceCulture);
            }
        }

        public static string Filter_Connections_NoVariantsDescription {
            get {
                return ResourceManager.GetString("Filter_Connections_NoVariantsDescription", resourceCulture);
            }
        }

        public static string Settings_FSR_Header {
            get {
                return ResourceManager.GetString("Settings_FSR_Header", resourceCulture);
            }
        }

        public static string Settings_FSR_ResultsDisplayTitle {
            get {
                return ResourceManager.GetString("Settings_FSR_ResultsDisplayTitle", resourceCulture);
            }
        }

        public static string Settings_FSR_PerLeg {
            get {
                return ResourceManager.GetString("Settings_FSR_PerLeg", resourceCulture);
            }
        }

        public static string Settings_FSR_Package {
            get {
                return ResourceManager.GetString("Settings_FSR_Package", resourceCulture);
            }
        }

        public static string Filters_PerLeg_OutboundTitle {
            get {
                return ResourceManager.GetString("Filters_PerLeg_OutboundTitle", resourceCulture);
            }
        }

        public static string Filters_PerLeg_InboundTitle {
            get {
                return ResourceManager.GetString("Filters_PerLeg_InboundTitle", resourceCulture);
            }
        }

        public static string FullResults_RoundTripPricesPerAdult {
            get {
                return ResourceManager.GetString("FullResults_RoundTripPricesPerAdult", resourceCulture);
            }
        }

        public static string FullResults_PricesPerAdult {
            get {
                return ResourceManager.GetString("FullResults_PricesPerAdult", resourceCulture);
            }
        }

        public static string CancellationScreen_CancelLoaderText {
            get {
                return ResourceManager.GetString("CancellationScreen_CancelLoaderText", resourceCulture);
            }
        }

        public static string CancellationScreen_VoidLoaderText {
            get {
                return ResourceManager.GetString("CancellationScreen_VoidLoaderText", resourceCulture);
            }
        }

        public static string FlightDetails_Mobile_AirReview_Reminder_Screen {
            get {
                return ResourceManager.GetString("FlightDetails_Mobile_AirReview_Reminder_Screen", resourceCulture);
            }
        }

        public static string Or {
            get {
                return ResourceManager.GetString("Or", resourceCulture);
            }
        }

        public static string Passengers_BottomButtonSearchFlights {
            get {
                return ResourceManager.GetString("Passengers_BottomButtonSearchFlights", resourceCulture);
            }
        }

        public static string Passengers_BottomButtonDone {
            get {
                return ResourceManager.GetString("Passengers_BottomButtonDone", resourceCulture);
            }
        }

        public static string SearchSummary_Search {
            get {
                return ResourceManager.GetString("SearchSummary_Search", resourceCulture);
            }
        }

        public static string SearchSummary_SearchExchange {
            get {
                return ResourceManager.GetString("SearchSummary_SearchExchange", resourceCulture);
            }
        }

        public static string SearchSummary_Passengers {
            get {
                return ResourceManager.GetString("SearchSummary_Passengers", resourceCulture);
            }
        }

        public static string SearchSummary_Cabin {
            get {
                return ResourceManager.GetString("SearchSummary_Cabin", resourceCulture);
            }
        }

        public static string SearchSummary_AddFlight {
            get {
                return ResourceManager.GetString("SearchSummary_AddFlight", resourceCulture);
            }
        }

        public static string Adults_Abbreviation {
            get {
                return ResourceManager.GetString("Adults_Abbreviation", resourceCulture);
            }
        }

        public static string Children_Abbreviation {
            get {
                return ResourceManager.GetString("Children_Abbreviation", resourceCulture);
            }
        }

        public static string Infants_Abbreviation {
            get {
                return ResourceManager.GetString("Infants_Abbreviation", resourceCulture);
            }
        }

        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }

        public static string Depart {
            get {
                return ResourceManager.GetString("Depart", resourceCulture);
            }
        }

        public static string Return {
            get {
                return ResourceManager.GetString("Return", resourceCulture);
            }
        }

        public static string Select {
            get {
                return ResourceManager.GetString("Select", resourceCulture);
            }
        }

        public static string SummaryScreen_FlightTitle {
            get {
                return ResourceManager.GetString("SummaryScreen_FlightTitle", resourceCulture);
            }
        }

        public static string SummaryScreen_MaxMcCountReached {
            get {
                return ResourceManager.GetString("SummaryScreen_MaxMcCountReached", resourceCulture);
            }
        }

        public static string SummaryScreen_RemoveReturnForMc {
            get {
                return ResourceManager.GetString("SummaryScreen_RemoveReturnForMc", resourceCulture);
            }
        }

        public static string OneWay {
            get {
                return ResourceManager.GetString("OneWay", resourceCulture);
            }
        }

        public static string RoundTrip {
            get {
                return ResourceManager.GetString("RoundTrip", resourceCulture);
            }
        }

        public static string MultiCity {
            get {
                return ResourceManager.GetString("MultiCity", resourceCulture);
            }
        }

        public static string MultiCity_SummaryBlock_TotalFormat {
            get {
                return ResourceManager.GetString("MultiCity_SummaryBlock_TotalFormat", resourceCulture);
            }
        }

        public static string MultiCity_SummaryBlock_SelectedDescriptionFormat {
            get {
                return ResourceManager.GetString("MultiCity_SummaryBlock_SelectedDescriptionFormat", resourceCulture);
            }
        }

        public static string Flight_word {
            get {
                return ResourceManager.GetString("Flight_word", resourceCulture);
            }
        }

        public static string ItineraryDetails_ClearAllText {
            get {
                return ResourceManager.GetString("ItineraryDetails_ClearAllText", resourceCulture);
            }
        }

        public static string SearchWizard_EmptyFlightTitle {
            get {
                return ResourceManager.GetString("SearchWizard_EmptyFlightTitle", resourceCulture);
            }
        }

        public static string SearchWizard_WillFixItDialogOption {
            get {
                return ResourceManager.GetString("SearchWizard_WillFixItDialogOption", resourceCulture);
            }
        }

        public static string SearchWizard_StartSearchDialogOption {
            get {
                return ResourceManager.GetString("SearchWizard_StartSearchDialogOption", resourceCulture);
            }
        }

        public static string SearchWizard_EmptyFlightAlertMessage {
            get {
                return ResourceManager.GetString("SearchWizard_EmptyFlightAlertMessage", resourceCulture);
            }
        }

        public static string SearchWizard_AllFlightsEmptyAlertMessage {
            get {
                return ResourceManager.GetString("SearchWizard_AllFlightsEmptyAlertMessage", resourceCulture);
            }
        }

        public static string Multicity_ChangeFlight_AlertTitle {
            get {
                return ResourceManager.GetString("Multicity_ChangeFlight_AlertTitle", resourceCulture);
            }
        }

        public static string Multicity_ChangeFlight_AlertMessage {
            get {
                return ResourceManager.GetString("Multicity_ChangeFlight_AlertMessage", resourceCulture);
            }
        }

        public static string Multicity_ClearAllFlights_AlertTitle {
            get {
                return ResourceManager.GetString("Multicity_ClearAllFlights_AlertTitle", resourceCulture);
            }
        }

        public static string Multicity_ClearAllFlights_AlertMessage {
            get {
                return ResourceManager.GetString("Multicity_ClearAllFlights_AlertMessage", resourceCulture);
            }
        }

        public static string SpaceAndDots {
            get {
                return ResourceManager.GetString("SpaceAndDots", resourceCulture);
            }
        }

        public static string SpaceAndMinus {
            get {
                return ResourceManager.GetString("SpaceAndMinus", resourceCulture);
            }
        }

        public static string Waiver_Title {
            get {
                return ResourceManager.GetString("Waiver_Title", resourceCulture);
            }
        }

        public static string Waiver_FreeTripDatesChange {
            get {
                return ResourceManager.GetString("Waiver_FreeTripDatesChange", resourceCulture);
            }
        }

        public static string Waiver_FreeTripDatesChange_BoldPart {
            get {
                return ResourceManager.GetString("Waiver_FreeTripDatesChange_BoldPart", resourceCulture);
            }
        }

        public static string Waiver_BannerWithPenaltyText {
            get {
                return ResourceManager.GetString("Waiver_BannerWithPenaltyText", resourceCulture);
            }
        }

        public static string Waiver_BannerNonChangeableTrip {
            get {
                return ResourceManager.GetString("Waiver_BannerNonChangeableTrip", resourceCulture);
            }
        }

        public static string ExchangeSR_Waiver {
            get {
                return ResourceManager.GetString("ExchangeSR_Waiver", resourceCulture);
            }
        }

        public static string ExchangeSR_Waiver_BoldPart {
            get {
                return ResourceManager.GetString("ExchangeSR_Waiver_BoldPart", resourceCulture);
            }
        }

        public static string Exchange_WarningPenaltyAlertBoldPart {
            get {
                return ResourceManager.GetString("Exchange_WarningPenaltyAlertBoldPart", resourceCulture);
            }
        }

        public static string Exchange_WarningPenaltyAlertBody {
            get {
                return ResourceManager.GetString("Exchange_WarningPenaltyAlertBody", resourceCulture);
            }
        }

        public static string Exchange_WarningPenaltyAlertHeader {
            get {
                return ResourceManager.GetString("Exchange_WarningPenaltyAlertHeader", resourceCulture);
            }
        }

        public static string TripDetails_ChangeTripDates {
            get {
                return ResourceManager.GetString("TripDetails_ChangeTripDates", resourceCulture);
            }
        }

        public static string WaiverOptions_DontShowAgain {
            get {
                return ResourceManager.GetString("WaiverOptions_DontShowAgain", resourceCulture);
            }
        }

        public static string WaiverOptions_PopupBody {
            get {
                return ResourceManager.GetString("WaiverOptions_PopupBody", resourceCulture);
            }
        }

        public static string WaiverOptions_PopupTitle {
            get {
                return ResourceManager.GetString("WaiverOptions_PopupTitle", resourceCulture);
            }
        }

        public static string CustomerSupport_ManageTripsTitle {
            get {
                return ResourceManager.GetString("CustomerSupport_ManageTripsTitle", resourceCulture);
            }
        }

        public static string CustomerSupport_ChangeTripBtn_Title {
            get {
                return ResourceManager.GetString("CustomerSupport_ChangeTripBtn_Title", resourceCulture);
            }
        }

        public static string Exchange_Includes_penalty {
            get {
                return ResourceManager.GetString("Exchange_Includes_penalty", resourceCulture);
            }
        }

        public static string Exchange_Includes_only_fee {
            get {
                return ResourceManager.GetString("Exchange_Includes_only-fee", resourceCulture);
            }
        }

        public static string Exchange_prices_word {
            get {
                return ResourceManager.GetString("Exchange_prices-word", resourceCulture);
            }
        }

        public static string Exchange_Select_flight {
            get {
                return ResourceManager.GetString("Exchange_Select_flight", resourceCulture);
            }
        }

        public static string PushNoInternet_AlertBody {
            get {
                return ResourceManager.GetString("PushNoInternet_AlertBody", resourceCulture);
            }
        }

        public static string Message_Retry {
            get {
                return ResourceManager.GetString("Message_Retry", resourceCulture);
            }
        }

        public static string ScheduleChangeRebooking_ItineraryDisruption_Title {
            get {
                return ResourceManager.GetString("ScheduleChangeRebooking_ItineraryDisruption_Title", resourceCulture);
            }
        }

        public static string ScheduleChangeRebooking_ItineraryDisruption_Description {
            get {
                return ResourceManager.GetString("ScheduleChangeRebooking_ItineraryDisruption_Description", resourceCulture);
            }
        }

        public static string ScheduleChangeRebooking_ItineraryDisruption_Request_rebooking {
            get {
                return ResourceManager.GetString("ScheduleChangeRebooking_ItineraryDisruption_Request_rebooking", resourceCulture);
            }
        }

        public static string ScheduleChangeRebooking_Request_rebooking_PastTrip {
            get {
                return ResourceManager.GetString("ScheduleChangeRebooking_Request_rebooking_PastTrip", resourceCulture);
            }
        }

        public static string ScheduleChangeRebooking_ItineraryDisruption_Download_new_flights {
            get {
                return ResourceManager.GetString("ScheduleChangeRebooking_ItineraryDisruption_Download_new_flights", resourceCulture);
            }
        }

        public static string ScheduleChangeRebooking_ItineraryDisruption_Cancel {
            get {
                return ResourceManager.GetString("ScheduleChangeRebooking_ItineraryDisruption_Cancel", resourceCulture);
            }
        }

        public static string ScheduleChangeRebooking_ItineraryDisruption_More_time {
            get {
                return ResourceManager.GetString("ScheduleChangeRebooking_ItineraryDisruption_More_time", resourceCulture);
            }
        }

        public static string ScheduleChangeRebooking_ItineraryDisruption_More_time_Alert_Title {
            get {
                return ResourceManager.GetString("ScheduleChangeRebooking_ItineraryDisruption_More_time_Alert_Title", resourceCulture);
            }
        }

        public static string ScheduleChangeRebooking_ItineraryDisruption_More_time_Alert_Message {
            get {
                return ResourceManager.GetString("ScheduleChangeRebooking_ItineraryDisruption_More_time_Alert_Message", resourceCulture);
            }
        }

        public static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }

        public static string MapsNotInstalled {
            get {
                return ResourceManager.GetString("MapsNotInstalled", resourceCulture);
            }
        }

        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }

        public static string ScheduleChangeRebooking_Flexibility_Title {
            get {
                return ResourceManager.GetString("ScheduleChangeRebooking_Flexibility_Title", resourceCulture);
            }
        }

        public static string ScheduleChangeRebooking_Flexibility_Description {
            get {
                return ResourceManager.GetString("ScheduleChangeRebooking_Flexibility_Description", resourceCulture);
            }
        }

        public static string ScheduleChangeRebooking_Flexibility_1day {
            get {
                return ResourceManager.GetString("ScheduleChangeRebooking_Flexibility_1day", resourceCulture);
            }
        }

        public static string ScheduleChangeRebooking_Flexibility_2days {
            get {
                return ResourceManager.GetString("ScheduleChangeRebooking_Flexibility_2days", resourceCulture);
            }
        }

        public static string ScheduleChangeRebooking_Flexibility_3days {
            get {
                return ResourceManager.GetString("ScheduleChangeRebooking_Flexibility_3days", resourceCulture);
            }
        }

        public static string ScheduleChangeRebooking_Flexibility_0days {
            get {
                return ResourceManager.GetString("ScheduleChangeRebooking_Flexibility_0days", resourceCulture);
            }
        }

        public static string ScheduleChangeRebooking_Flexibility_SpecialRequestTitle {
            get {
                return ResourceManager.GetString("ScheduleChangeRebooking_Flexibility_SpecialRequestTitle", resourceCulture);
            }
        }

        public static string OrderNotes_TripAssistanceScreenTitle {
            get {
                return ResourceManager.GetString("OrderNotes_TripAssistanceScreenTitle", resourceCulture);
            }
        }

        public static string OrderNotes_TripAssistanceScreenSubtitle {
            get {
                return ResourceManager.GetString("OrderNotes_TripAssistanceScreenSubtitle", resourceCulture);
            }
        }

        public static string OrderNotes_List_AddNoteButtonTitle {
            get {
                return ResourceManager.GetString("OrderNotes_List_AddNoteButtonTitle", resourceCulture);
            }
        }

        public static string OrderNotes_Add_SendButtonTitle {
            get {
                return ResourceManager.GetString("OrderNotes_Add_SendButtonTitle", resourceCulture);
            }
        }

        public static string OrderNotes_Add_ScreenTitle {
            get {
                return ResourceManager.GetString("OrderNotes_Add_ScreenTitle", resourceCulture);
            }
        }

        public static string OrderNotes_Add_TextPlaceholder {
            get {
                return ResourceManager.GetString("OrderNotes_Add_TextPlaceholder", resourceCulture);
            }
        }

        public static string OrderNotes_Add_TextEmptyAlert {
            get {
                return ResourceManager.GetString("OrderNotes_Add_TextEmptyAlert", resourceCulture);
            }
        }

        public static string OrderNotes_Add_PaymentDocsTitle {
            get {
                return ResourceManager.GetString("OrderNotes_Add_PaymentDocsTitle", resourceCulture);
            }
        }

        public static string OrderNotes_Add_FurtherAssistanceTitle {
            get {
                return ResourceManager.GetString("OrderNotes_Add_FurtherAssistanceTitle", resourceCulture);
            }
        }

        public static string OrderNotes_Add_FurtherAssistanceAlertMessage_Checked {
            get {
                return ResourceManager.GetString("OrderNotes_Add_FurtherAssistanceAlertMessage_Checked", resourceCulture);
            }
        }

        public static string OrderNotes_Add_FurtherAssistanceAlertMessage_Unchecked {
            get {
                return ResourceManager.GetString("OrderNotes_Add_FurtherAssistanceAlertMessage_Unchecked", resourceCulture);
            }
        }

        public static string OrderNotes_Add_FurtherAssistanceAlert_Need {
            get {
                return ResourceManager.GetString("OrderNotes_Add_FurtherAssistanceAlert_Need", resourceCulture);
            }
        }

        public static string OrderNotes_Add_AttachmentsLimitationReached {
            get {
                return ResourceManager.GetString("OrderNotes_Add_AttachmentsLimitationReached", resourceCulture);
            }
        }

        public static string OrderNotes_Add_AttachmentsSizeLimitationReached {
            get {
                return ResourceManager.GetString("OrderNotes_Add_AttachmentsSizeLimitationReached", resourceCulture);
            }
        }

        public static string OrderNotes_Add_AttachmentsFileExists {
            get {
                return ResourceManager.GetString("OrderNotes_Add_AttachmentsFileExists", resourceCulture);
            }
        }

        public static string OrderNotes_Add_UnsupportedFile {
            get {
                return ResourceManager.GetString("OrderNotes_Add_UnsupportedFile", resourceCulture);
            }
        }

        public static string OrderNotes_Add_Sent {
            get {
                return ResourceManager.GetString("OrderNotes_Add_Sent", resourceCulture);
            }
        }

        public static string OrderNotes_Add_Sending {
            get {
                return ResourceManager.GetString("OrderNotes_Add_Sending", resourceCulture);
            }
        }

        public static string Message_Confirmation {
            get {
                return ResourceManager.GetString("Message_Confirmation", resourceCulture);
            }
        }

        public static string OrderNotes_List_EmptyStateMiddleText {
            get {
                return ResourceManager.GetString("OrderNotes_List_EmptyStateMiddleText", resourceCulture);
            }
        }

        public static string OrderNote_NoteTitleAgent {
            get {
                return ResourceManager.GetString("OrderNote_NoteTitleAgent", resourceCulture);
            }
        }

        public static string OrderNote_NoteTitleUser {
            get {
                return ResourceManager.GetString("OrderNote_NoteTitleUser", resourceCulture);
            }
        }

        public static string OrderNote_NoteTitleDraft {
            get {
                return ResourceManager.GetString("OrderNote_NoteTitleDraft", resourceCulture);
            }
        }

        public static string AttachmentSource_FileManager {
            get {
                return ResourceManager.GetString("AttachmentSource_FileManager", resourceCulture);
            }
        }

        public static string AttachmentSource_PhotoLibrary {
            get {
                return ResourceManager.GetString("AttachmentSource_PhotoLibrary", resourceCulture);
            }
        }

        public static string LoaderMessage_LoadingAttachment {
            get {
                return ResourceManager.GetString("LoaderMessage_LoadingAttachment", resourceCulture);
            }
        }

        public static string Message_Download {
            get {
                return ResourceManager.GetString("Message_Download", resourceCulture);
            }
        }

        public static string OrderNote_ReplyButtonTitle {
            get {
                return ResourceManager.GetString("OrderNote_ReplyButtonTitle", resourceCulture);
            }
        }

        public static string Message_UnknownFileType {
            get {
                return ResourceManager.GetString("Message_UnknownFileType", resourceCulture);
            }
        }

        public static string OrderNote_EmptyNoteError {
            get {
                return ResourceManager.GetString("OrderNote_EmptyNoteError", resourceCulture);
            }
        }

        public static string OrderNote_AgentSampleText {
            get {
                return ResourceManager.GetString("OrderNote_AgentSampleText", resourceCulture);
            }
        }

        public static string OrderNote_UserSampleText {
            get {
                return ResourceManager.GetString("OrderNote_UserSampleText", resourceCulture);
            }
        }

        public static string OrderNote_SampleNotesTitle {
            get {
                return ResourceManager.GetString("OrderNote_SampleNotesTitle", resourceCulture);
            }
        }

        public static string Favorites_Tab_Title {
            get {
                return ResourceManager.GetString("Favorites_Tab_Title", resourceCulture);
            }
        }

        public static string LastKnownPrice {
            get {
                return ResourceManager.GetString("LastKnownPrice", resourceCulture);
            }
        }

        public static string CheckPriceUpper {
            get {
                return ResourceManager.GetString("CheckPriceUpper", resourceCulture);
            }
        }

        public static string FavoriteItnyDetails_ChangePassengersCabinButtonTitle {
            get {
                return ResourceManager.GetString("FavoriteItnyDetails_ChangePassengersCabinButtonTitle", resourceCulture);
            }
        }

        public static string FavoriteItnyDetails_MarkAsUnfavorite_AlertTitle {
            get {
                return ResourceManager.GetString("FavoriteItnyDetails_MarkAsUnfavorite_AlertTitle", resourceCulture);
            }
        }

        public static string FavoriteItnyDetails_MarkAsUnfavorite_AlertMessage {
            get {
                return ResourceManager.GetString("FavoriteItnyDetails_MarkAsUnfavorite_AlertMessage", resourceCulture);
            }
        }

        public static string FavoriteItnyDetails_MarkGroupAsUnfavorite_AlertMessage {
            get {
                return ResourceManager.GetString("FavoriteItnyDetails_MarkGroupAsUnfavorite_AlertMessage", resourceCulture);
            }
        }

        public static string Push_NewOrderNote_Header {
            get {
                return ResourceManager.GetString("Push_NewOrderNote_Header", resourceCulture);
            }
        }

        public static string Push_NewOrderNote_Message {
            get {
                return ResourceManager.GetString("Push_NewOrderNote_Message", resourceCulture);
            }
        }

        public static string Message_View {
            get {
                return ResourceManager.GetString("Message_View", resourceCulture);
            }
        }

        public static string ConnectivityIndicator_Reachable_Message {
            get {
                return ResourceManager.GetString("ConnectivityIndicator_Reachable_Message", resourceCulture);
            }
        }

        public static string ConnectivityIndicator_Unreachable_Message {
            get {
                return ResourceManager.GetString("ConnectivityIndicator_Unreachable_Message", resourceCulture);
            }
        }

        public static string FavoriteItinerary_SoldOutError_NewSearch {
            get {
                return ResourceManager.GetString("FavoriteItinerary_SoldOutError_NewSearch", resourceCulture);
            }
        }

        public static string FavoriteItinerary_SoldOutError_NoThanks {
            get {
                return ResourceManager.GetString("FavoriteItinerary_SoldOutError_NoThanks", resourceCulture);
            }
        }

        public static string FavoriteItinerary_PriceChangeError_Title {
            get {
                return ResourceManager.GetString("FavoriteItinerary_PriceChangeError_Title", resourceCulture);
            }
        }

        public static string FavoriteItinerary_PriceRiseError_Description {
            get {
                return ResourceManager.GetString("FavoriteItinerary_PriceRiseError_Description", resourceCulture);
            }
        }

        public static string FavoriteItinerary_PriceDropError_Description {
            get {
                return ResourceManager.GetString("FavoriteItinerary_PriceDropError_Description", resourceCulture);
            }
        }

        public static string FavoriteItinerary_PriceChangeError_Button {
            get {
                return ResourceManager.GetString("FavoriteItinerary_PriceChangeError_Button", resourceCulture);
            }
        }

        public static string FavoriteItinerary_UpdatePassengers_Title {
            get {
                return ResourceManager.GetString("FavoriteItinerary_UpdatePassengers_Title", resourceCulture);
            }
        }

        public static string FavoriteItinerary_UpdatePassengers_Description {
            get {
                return ResourceManager.GetString("FavoriteItinerary_UpdatePassengers_Description", resourceCulture);
            }
        }

        public static string Adult {
            get {
                return ResourceManager.GetString("Adult", resourceCulture);
            }
        }

        public static string Adults {
            get {
                return ResourceManager.GetString("Adults", resourceCulture);
            }
        }

        public static string Child {
            get {
                return ResourceManager.GetString("Child", resourceCulture);
            }
        }

        public static string Children {
            get {
                return ResourceManager.GetString("Children", resourceCulture);
            }
        }

        public static string Infant {
            get {
                return ResourceManager.GetString("Infant", resourceCulture);
            }
        }

        public static string Infants {
            get {
                return ResourceManager.GetString("Infants", resourceCulture);
            }
        }

        public static string FavoriteItinerary_Push_PriceDrop_HeaderText {
            get {
                return ResourceManager.GetString("FavoriteItinerary_Push_PriceDrop_HeaderText", resourceCulture);
            }
        }

        public static string FavoriteItinerary_Push_PriceDrop_HeaderTextNoPrice {
            get {
                return ResourceManager.GetString("FavoriteItinerary_Push_PriceDrop_HeaderTextNoPrice", resourceCulture);
            }
        }

        public static string FavoriteItinerary_Push_PriceDrop_DescriptionText {
            get {
                return ResourceManager.GetString("FavoriteItinerary_Push_PriceDrop_DescriptionText", resourceCulture);
            }
        }

        public static string FavoriteItinerary_Push_PriceRise_HeaderText {
            get {
                return ResourceManager.GetString("FavoriteItinerary_Push_PriceRise_HeaderText", resourceCulture);
            }
        }

        public static string FavoriteItinerary_Push_PriceRise_HeaderTextNoPrice {
            get {
                return ResourceManager.GetString("FavoriteItinerary_Push_PriceRise_HeaderTextNoPrice", resourceCulture);
            }
        }

        public static string FavoriteItinerary_Push_PriceRise_DescriptionText {
            get {
                return ResourceManager.GetString("FavoriteItinerary_Push_PriceRise_DescriptionText", resourceCulture);
            }
        }

        public static string OfferDetails_FavoriteTutorial_FavoriteState {
            get {
                return ResourceManager.GetString("OfferDetails_FavoriteTutorial_FavoriteState", resourceCulture);
            }
        }

        public static string OfferDetails_FavoriteTutorial_UnfavoriteState {
            get {
                return ResourceManager.GetString("OfferDetails_FavoriteTutorial_UnfavoriteState", resourceCulture);
            }
        }

        public static string Expired {
            get {
                return ResourceManager.GetString("Expired", resourceCulture);
            }
        }

        public static string Favorite_ItineraryExpiredAlertHeader {
            get {
                return ResourceManager.GetString("Favorite_ItineraryExpiredAlertHeader", resourceCulture);
            }
        }

        public static string Favorite_ItineraryExpiredAlertBody {
            get {
                return ResourceManager.GetString("Favorite_ItineraryExpiredAlertBody", resourceCulture);
            }
        }

        public static string Favorite_Details_PriceFrom {
            get {
                return ResourceManager.GetString("Favorite_Details_PriceFrom", resourceCulture);
            }
        }

        public static string Favorites_Sorting_LastSearch {
            get {
                return ResourceManager.GetString("Favorites_Sorting_LastSearch", resourceCulture);
            }
        }

        public static string Favorites_Sorting_Departure {
            get {
                return ResourceManager.GetString("Favorites_Sorting_Departure", resourceCulture);
            }
        }

        public static string FavoriteItnyDetails_NoPriceDescription {
            get {
                return ResourceManager.GetString("FavoriteItnyDetails_NoPriceDescription", resourceCulture);
            }
        }

        public static string FavoriteItnyDetails_ProceedButton_UpdatePrices {
            get {
                return ResourceManager.GetString("FavoriteItnyDetails_ProceedButton_UpdatePrices", resourceCulture);
            }
        }

        public static string FavoriteItnyDetails_TotalPrice_NoInfo {
            get {
                return ResourceManager.GetString("FavoriteItnyDetails_TotalPrice_NoInfo", resourceCulture);
            }
        }

        public static string TicketedText {
            get {
                return ResourceManager.GetString("TicketedText", resourceCulture);
            }
        }

        public static string CustomerSupport_HolidaysTitle {
            get {
                return ResourceManager.GetString("CustomerSupport_HolidaysTitle", resourceCulture);
            }
        }

        public static string CustomerSupport_HolidaysHours_DefaultValue {
            get {
                return ResourceManager.GetString("CustomerSupport_HolidaysHours_DefaultValue", resourceCulture);
            }
        }

        public static string TripCancellation_1stScreen__OtherOptions_WaiverFee {
            get {
                return ResourceManager.GetString("TripCancellation_1stScreen__OtherOptions_WaiverFee", resourceCulture);
            }
        }

        public static string Separator_Comma {
            get {
                return ResourceManager.GetString("Separator_Comma", resourceCulture);
            }
        }

        public static string Separator_And {
            get {
                return ResourceManager.GetString("Separator_And", resourceCulture);
            }
        }

        public static string AppVersionChecker_NewVersion_Description {
            get {
                return ResourceManager.GetString("AppVersionChecker_NewVersion_Description", resourceCulture);
            }
        }

        public static string AppVersionChecker_NewVersionForce_Description {
            get {
                return ResourceManager.GetString("AppVersionChecker_NewVersionForce_Description", resourceCulture);
            }
        }

        public static string AppVersionChecker_NewVersion_Title {
            get {
                return ResourceManager.GetString("AppVersionChecker_NewVersion_Title", resourceCulture);
            }
        }

        public static string AppVersionChecker_NewVersion_UpdateButton {
            get {
                return ResourceManager.GetString("AppVersionChecker_NewVersion_UpdateButton", resourceCulture);
            }
        }

        public static string AppVersionChecker_NewVersion_LaterButton {
            get {
                return ResourceManager.GetString("AppVersionChecker_NewVersion_LaterButton", resourceCulture);
            }
        }

        public static string LocalNotification_PurchaseReminder_Title {
            get {
                return ResourceManager.GetString("LocalNotification_PurchaseReminder_Title", resourceCulture);
            }
        }

        public static string LocalNotification_PurchaseReminder_Message_SinglePax {
            get {
                return ResourceManager.GetString("LocalNotification_PurchaseReminder_Message_SinglePax", resourceCulture);
            }
        }
    }
}
