namespace Dormevel.Mobile.Core.Resources {
    public partial class AppStrings {
        
        public static string Ago {
            get {
                return ResourceManager.GetString("Ago", resourceCulture);
            }
        }
        
        public static string Alerts_DownloadingLabel {
            get {
                return ResourceManager.GetString("Alerts_DownloadingLabel", resourceCulture);
            }
        }
        
        public static string Alerts_EmptyStateLabel {
            get {
                return ResourceManager.GetString("Alerts_EmptyStateLabel", resourceCulture);
            }
        }
        
        public static string Alerts_EmptyState_DataTypeFailed {
            get {
                return ResourceManager.GetString("Alerts_EmptyState_DataTypeFailed", resourceCulture);
            }
        }
        
        public static string Alerts_ScreenTitle {
            get {
                return ResourceManager.GetString("Alerts_ScreenTitle", resourceCulture);
            }
        }
        
        public static string AlredyHaveAccount {
            get {
                return ResourceManager.GetString("AlredyHaveAccount", resourceCulture);
            }
        }
        
        public static string Amenity_baggage_included {
            get {
                return ResourceManager.GetString("Amenity_baggage_included", resourceCulture);
            }
        }
        
        public static string Amenity_baggage_not_included {
            get {
                return ResourceManager.GetString("Amenity_baggage_not_included", resourceCulture);
            }
        }
        
        public static string Amenity_baggage_partial {
            get {
                return ResourceManager.GetString("Amenity_baggage_partial", resourceCulture);
            }
        }
        
        public static string Amenity_food_free {
            get {
                return ResourceManager.GetString("Amenity_food_free", resourceCulture);
            }
        }
        
        public static string Amenity_food_paid {
            get {
                return ResourceManager.GetString("Amenity_food_paid", resourceCulture);
            }
        }
        
        public static string Amenity_internet_available {
            get {
                return ResourceManager.GetString("Amenity_internet_available", resourceCulture);
            }
        }
        
        public static string Amenity_internet_free {
            get {
                return ResourceManager.GetString("Amenity_internet_free", resourceCulture);
            }
        }
        
        public static string Amenity_internet_no {
            get {
                return ResourceManager.GetString("Amenity_internet_no", resourceCulture);
            }
        }
        
        public static string Amenity_internet_paid {
            get {
                return ResourceManager.GetString("Amenity_internet_paid", resourceCulture);
            }
        }
        
        public static string Amenity_legroom_description {
            get {
                return ResourceManager.GetString("Amenity_legroom_description", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string DeleteItemConfirmation_Title {
            get {
                return ResourceManager.GetString("DeleteItemConfirmation_Title", resourceCulture);
            }
        }
        
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        public static string EmptyState_BottomButtonText {
            get {
                return ResourceManager.GetString("EmptyState_BottomButtonText", resourceCulture);
            }
        }
        
        public static string FSR_Menu_SearchNewFlight {
            get {
                return ResourceManager.GetString("FSR_Menu_SearchNewFlight", resourceCulture);
            }
        }
        
        public static string FavoriteItinerary_SoldOut_description {
            get {
                return ResourceManager.GetString("FavoriteItinerary_SoldOut_description", resourceCulture);
            }
        }
        
        public static string Favorites_DownloadingLabel {
            get {
                return ResourceManager.GetString("Favorites_DownloadingLabel", resourceCulture);
            }
        }
        
        public static string Favorites_EmptyStateLabel {
            get {
                return ResourceManager.GetString("Favorites_EmptyStateLabel", resourceCulture);
            }
        }
        
        public static string Favorites_EmptyState_DataTypeFailed {
            get {
                return ResourceManager.GetString("Favorites_EmptyState_DataTypeFailed", resourceCulture);
            }
        }
        
        public static string Favorites_ScreenTitle {
            get {
                return ResourceManager.GetString("Favorites_ScreenTitle", resourceCulture);
            }
        }
        
        public static string FeedItem_DeleteItemConfirmation_Message {
            get {
                return ResourceManager.GetString("FeedItem_DeleteItemConfirmation_Message", resourceCulture);
            }
        }
        
        public static string FeedItem_PriceDropForSearchDescription {
            get {
                return ResourceManager.GetString("FeedItem_PriceDropForSearchDescription", resourceCulture);
            }
        }
        
        public static string FeedItem_PricePredictStablePriceDescriptionVarinat1 {
            get {
                return ResourceManager.GetString("FeedItem_PricePredictStablePriceDescriptionVarinat1", resourceCulture);
            }
        }
        
        public static string FeedItem_PriceRiseForSearchDescription {
            get {
                return ResourceManager.GetString("FeedItem_PriceRiseForSearchDescription", resourceCulture);
            }
        }
        
        public static string Feed_Action_DeleteText {
            get {
                return ResourceManager.GetString("Feed_Action_DeleteText", resourceCulture);
            }
        }
        
        public static string Feed_Action_TrackText {
            get {
                return ResourceManager.GetString("Feed_Action_TrackText", resourceCulture);
            }
        }
        
        public static string Feed_Action_UntrackText {
            get {
                return ResourceManager.GetString("Feed_Action_UntrackText", resourceCulture);
            }
        }
        
        public static string Feed_OnboardingTutorial_Tip {
            get {
                return ResourceManager.GetString("Feed_OnboardingTutorial_Tip", resourceCulture);
            }
        }
        
        public static string Feed_OnboardingTutorial_TipContinuation {
            get {
                return ResourceManager.GetString("Feed_OnboardingTutorial_TipContinuation", resourceCulture);
            }
        }
        
        public static string Feed_Push_General_BodyText {
            get {
                return ResourceManager.GetString("Feed_Push_General_BodyText", resourceCulture);
            }
        }
        
        public static string Feed_Push_PriceDrop_HeaderText {
            get {
                return ResourceManager.GetString("Feed_Push_PriceDrop_HeaderText", resourceCulture);
            }
        }
        
        public static string Feed_Push_PriceDrop_HeaderTextNoPrice {
            get {
                return ResourceManager.GetString("Feed_Push_PriceDrop_HeaderTextNoPrice", resourceCulture);
            }
        }
        
        public static string Feed_Push_PricePredict_HeaderText {
            get {
                return ResourceManager.GetString("Feed_Push_PricePredict_HeaderText", resourceCulture);
            }
        }
        
        public static string Feed_Push_PriceRise_HeaderText {
            get {
                return ResourceManager.GetString("Feed_Push_PriceRise_HeaderText", resourceCulture);
            }
        }
        
        public static string Feed_Push_PriceRise_HeaderTextNoPrice {
            get {
                return ResourceManager.GetString("Feed_Push_PriceRise_HeaderTextNoPrice", resourceCulture);
            }
        }
        
        public static string FinalScreen_OnboardingTutorial_Tip {
            get {
                return ResourceManager.GetString("FinalScreen_OnboardingTutorial_Tip", resourceCulture);
            }
        }
        
        public static string FinalScreen_OnboardingTutorial_Tip2 {
            get {
                return ResourceManager.GetString("FinalScreen_OnboardingTutorial_Tip2", resourceCulture);
            }
        }
        
        public static string Flight_arrival_day_info {
            get {
                return ResourceManager.GetString("Flight_arrival_day_info", resourceCulture);
            }
        }
        
        public static string Flight_details_value_tag_sale_was {
            get {
                return ResourceManager.GetString("Flight_details_value_tag_sale_was", resourceCulture);
            }
        }
        
        public static string FlownText {
            get {
                return ResourceManager.GetString("FlownText", resourceCulture);
            }
        }
        
        public static string GettingInfo_text {
            get {
                return ResourceManager.GetString("GettingInfo_text", resourceCulture);
            }
        }
        
        public static string Km {
            get {
                return ResourceManager.GetString("Km", resourceCulture);
            }
        }
        
        public static string Layover_AirportChange_Description {
            get {
                return ResourceManager.GetString("Layover_AirportChange_Description", resourceCulture);
            }
        }
        
        public static string Layover_Location {
            get {
                return ResourceManager.GetString("Layover_Location", resourceCulture);
            }
        }
        
        public static string Layover_Overnight_Description {
            get {
                return ResourceManager.GetString("Layover_Overnight_Description", resourceCulture);
            }
        }
        
        public static string Layover_Plain {
            get {
                return ResourceManager.GetString("Layover_Plain", resourceCulture);
            }
        }
        
        public static string Layover_TightConnection_Description {
            get {
                return ResourceManager.GetString("Layover_TightConnection_Description", resourceCulture);
            }
        }
        
        public static string LoadingTips_10 {
            get {
                return ResourceManager.GetString("LoadingTips_10", resourceCulture);
            }
        }
        
        public static string LoadingTips_11 {
            get {
                return ResourceManager.GetString("LoadingTips_11", resourceCulture);
            }
        }
        
        public static string LoadingTips_12 {
            get {
                return ResourceManager.GetString("LoadingTips_12", resourceCulture);
            }
        }
        
        public static string LoadingTips_13 {
            get {
                return ResourceManager.GetString("LoadingTips_13", resourceCulture);
            }
        }
        
        public static string LoadingTips_14 {
            get {
                return ResourceManager.GetString("LoadingTips_14", resourceCulture);
            }
        }
        
        public static string LoadingTips_15 {
            get {
                return ResourceManager.GetString("LoadingTips_15", resourceCulture);
            }
        }
        
        public static string LoadingTips_2 {
            get {
                return ResourceManager.GetString("LoadingTips_2", resourceCulture);
            }
        }
        
        public static string LoadingTips_3 {
            get {
                return ResourceManager.GetString("LoadingTips_3", resourceCulture);
            }
        }
        
        public static string LoadingTips_4 {
            get {
                return ResourceManager.GetString("LoadingTips_4", resourceCulture);
            }
        }
        
        public static string LoadingTips_5 {
            get {
                return ResourceManager.GetString("LoadingTips_5", resourceCulture);
            }
        }
        
        public static string LoadingTips_6 {
            get {
                return ResourceManager.GetString("LoadingTips_6", resourceCulture);
            }
        }
        
        public static string LoadingTips_7 {
            get {
                return ResourceManager.GetString("LoadingTips_7", resourceCulture);
            }
        }
        
        public static string LoadingTips_8 {
            get {
                return ResourceManager.GetString("LoadingTips_8", resourceCulture);
            }
        }
        
        public static string LoadingTips_9 {
            get {
                return ResourceManager.GetString("LoadingTips_9", resourceCulture);
            }
        }
        
        public static string Miles {
            get {
                return ResourceManager.GetString("Miles", resourceCulture);
            }
        }
        
        public static string Month {
            get {
                return ResourceManager.GetString("Month", resourceCulture);
            }
        }
        
        public static string MySearches_DeleteItemConfirmation_Message {
            get {
                return ResourceManager.GetString("MySearches_DeleteItemConfirmation_Message", resourceCulture);
            }
        }
        
        public static string MySearches_DownloadingLabel {
            get {
                return ResourceManager.GetString("MySearches_DownloadingLabel", resourceCulture);
            }
        }
        
        public static string MySearches_EmptyStateLabel {
            get {
                return ResourceManager.GetString("MySearches_EmptyStateLabel", resourceCulture);
            }
        }
        
        public static string MySearches_EmptyState_DataTypeFailed {
            get {
                return ResourceManager.GetString("MySearches_EmptyState_DataTypeFailed", resourceCulture);
            }
        }
        
        public static string MySearches_OnboardingTutorial_Tip {
            get {
                return ResourceManager.GetString("MySearches_OnboardingTutorial_Tip", resourceCulture);
            }
        }
        
        public static string MySearches_OnboardingTutorial_TipContinual {
            get {
                return ResourceManager.GetString("MySearches_OnboardingTutorial_TipContinual", resourceCulture);
            }
        }
        
        public static string MySearches_OtherSearches {
            get {
                return ResourceManager.GetString("MySearches_OtherSearches", resourceCulture);
            }
        }
        
        public static string MySearches_OtherSearchesDetails {
            get {
                return ResourceManager.GetString("MySearches_OtherSearchesDetails", resourceCulture);
            }
        }
        
        public static string MySearches_RemoveActionTitle {
            get {
                return ResourceManager.GetString("MySearches_RemoveActionTitle", resourceCulture);
            }
        }
        
        public static string MySearches_ScreenTitle {
            get {
                return ResourceManager.GetString("MySearches_ScreenTitle", resourceCulture);
            }
        }
        
        public static string MySearches_StarredSearches {
            get {
                return ResourceManager.GetString("MySearches_StarredSearches", resourceCulture);
            }
        }
        
        public static string MyTrips_OnboardingTutorial_Tip {
            get {
                return ResourceManager.GetString("MyTrips_OnboardingTutorial_Tip", resourceCulture);
            }
        }
        
        public static string MyTrips_OnboardingTutorial_TipContinual {
            get {
                return ResourceManager.GetString("MyTrips_OnboardingTutorial_TipContinual", resourceCulture);
            }
        }
        
        public static string No_info_text {
            get {
                return ResourceManager.GetString("No_info_text", resourceCulture);
            }
        }
        
        public static string Now {
            get {
                return ResourceManager.GetString("Now", resourceCulture);
            }
        }
        
        public static string Off {
            get {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }
        
        public static string OfferDetails_ContinueBtnTitle {
            get {
                return ResourceManager.GetString("OfferDetails_ContinueBtnTitle", resourceCulture);
            }
        }
        
        public static string OfferDetails_ScreenTitle_AltItny {
            get {
                return ResourceManager.GetString("OfferDetails_ScreenTitle_AltItny", resourceCulture);
            }
        }
        
        public static string OfferDetails_Sector_OperationCarrier {
            get {
                return ResourceManager.GetString("OfferDetails_Sector_OperationCarrier", resourceCulture);
            }
        }
        
        public static string OfferDetails_Sector_StopDetails_StopDurationTitle {
            get {
                return ResourceManager.GetString("OfferDetails_Sector_StopDetails_StopDurationTitle", resourceCulture);
            }
        }
        
        public static string OfferDetails_Sector_StopDetails_TooltipTitle {
            get {
                return ResourceManager.GetString("OfferDetails_Sector_StopDetails_TooltipTitle", resourceCulture);
            }
        }
        
        public static string Offer_FareRules_FareBasis_Title {
            get {
                return ResourceManager.GetString("Offer_FareRules_FareBasis_Title", resourceCulture);
            }
        }
        
        public static string Offer_FareRules_TravelRoute_Title {
            get {
                return ResourceManager.GetString("Offer_FareRules_TravelRoute_Title", resourceCulture);
            }
        }
        
        public static string Offer_Layover_TooltipAirportChangeDescription {
            get {
                return ResourceManager.GetString("Offer_Layover_TooltipAirportChangeDescription", resourceCulture);
            }
        }
        
        public static string Offer_Layover_TooltipOvernightDescription {
            get {
                return ResourceManager.GetString("Offer_Layover_TooltipOvernightDescription", resourceCulture);
            }
        }
        
        public static string Offer_Layover_TooltipTightConnectionDescription {
            get {
                return ResourceManager.GetString("Offer_Layover_TooltipTightConnectionDescription", resourceCulture);
            }
        }
        
        public static string Offer_Sector_TooltipAirportDescriptionTerminalPart {
            get {
                return ResourceManager.GetString("Offer_Sector_TooltipAirportDescriptionTerminalPart", resourceCulture);
            }
        }
        
        public static string Offer_Sector_TooltipAirportTitle {
            get {
                return ResourceManager.GetString("Offer_Sector_TooltipAirportTitle", resourceCulture);
            }
        }
        
        public static string Offer_proceedError_Expired_description {
            get {
                return ResourceManager.GetString("Offer_proceedError_Expired_description", resourceCulture);
            }
        }
        
        public static string Offer_proceedError_Expired_title {
            get {
                return ResourceManager.GetString("Offer_proceedError_Expired_title", resourceCulture);
            }
        }
        
        public static string Offer_proceedError_ItnyNotAvailable_description {
            get {
                return ResourceManager.GetString("Offer_proceedError_ItnyNotAvailable_description", resourceCulture);
            }
        }
        
        public static string Offer_proceedError_ItnyNotAvailable_title {
            get {
                return ResourceManager.GetString("Offer_proceedError_ItnyNotAvailable_title", resourceCulture);
            }
        }
        
        public static string Offer_proceedError_LowerAltItny_description {
            get {
                return ResourceManager.GetString("Offer_proceedError_LowerAltItny_description", resourceCulture);
            }
        }
        
        public static string Offer_proceedError_LowerAltItny_title {
            get {
                return ResourceManager.GetString("Offer_proceedError_LowerAltItny_title", resourceCulture);
            }
        }
        
        public static string Offer_proceedError_PriceDrop_description {
            get {
                return ResourceManager.GetString("Offer_proceedError_PriceDrop_description", resourceCulture);
            }
        }
        
        public static string Offer_proceedError_PriceDrop_title {
            get {
                return ResourceManager.GetString("Offer_proceedError_PriceDrop_title", resourceCulture);
            }
        }
        
        public static string Offer_proceedError_PriceRaised_description {
            get {
                return ResourceManager.GetString("Offer_proceedError_PriceRaised_description", resourceCulture);
            }
        }
        
        public static string Offer_proceedError_PriceRaised_title {
            get {
                return ResourceManager.GetString("Offer_proceedError_PriceRaised_title", resourceCulture);
            }
        }
        
        public static string Offer_proceedError_SamePriceAlt_description {
            get {
                return ResourceManager.GetString("Offer_proceedError_SamePriceAlt_description", resourceCulture);
            }
        }
        
        public static string Offer_proceedError_SamePriceAlt_title {
            get {
                return ResourceManager.GetString("Offer_proceedError_SamePriceAlt_title", resourceCulture);
            }
        }
        
        public static string Offer_proceedError_SoldOut_description {
            get {
                return ResourceManager.GetString("Offer_proceedError_SoldOut_description", resourceCulture);
            }
        }
        
        public static string Offer_proceedError_SoldOut_title {
            get {
                return ResourceManager.GetString("Offer_proceedError_SoldOut_title", resourceCulture);
            }
        }
        
        public static string Offer_proceedWarning_AlternativeDates_description {
            get {
                return ResourceManager.GetString("Offer_proceedWarning_AlternativeDates_description", resourceCulture);
            }
        }
        
        public static string Offer_proceedWarning_AlternativeDates_title {
            get {
                return ResourceManager.GetString("Offer_proceedWarning_AlternativeDates_title", resourceCulture);
            }
        }
        
        public static string Offer_proceedWarning_LowQuality_title {
            get {
                return ResourceManager.GetString("Offer_proceedWarning_LowQuality_title", resourceCulture);
            }
        }
        
        public static string Offer_proceedWarning_MixedCabin_description {
            get {
                return ResourceManager.GetString("Offer_proceedWarning_MixedCabin_description", resourceCulture);
            }
        }
        
        public static string Offer_proceedWarning_MixedCabin_title {
            get {
                return ResourceManager.GetString("Offer_proceedWarning_MixedCabin_title", resourceCulture);
            }
        }
        
        public static string Offer_proceedWarning_NonHomogenousCheckedBaggage_description {
            get {
                return ResourceManager.GetString("Offer_proceedWarning_NonHomogenousCheckedBaggage_description", resourceCulture);
            }
        }
        
        public static string Offer_proceedWarning_NonHomogenousCheckedBaggage_title {
            get {
                return ResourceManager.GetString("Offer_proceedWarning_NonHomogenousCheckedBaggage_title", resourceCulture);
            }
        }
        
        public static string Offer_proceedWarning_ShortStay_description {
            get {
                return ResourceManager.GetString("Offer_proceedWarning_ShortStay_description", resourceCulture);
            }
        }
        
        public static string Offer_proceedWarning_ShortStay_title {
            get {
                return ResourceManager.GetString("Offer_proceedWarning_ShortStay_title", resourceCulture);
            }
        }
        
        public static string Offer_proceedWarning_TrainBus_description {
            get {
                return ResourceManager.GetString("Offer_proceedWarning_TrainBus_description", resourceCulture);
            }
        }
        
        public static string Offer_proceedWarning_TrainBus_title {
            get {
                return ResourceManager.GetString("Offer_proceedWarning_TrainBus_title", resourceCulture);
            }
        }
        
        public static string On {
            get {
                return ResourceManager.GetString("On", resourceCulture);
            }
        }
        
        public static string PassengersControl_CloseText {
            get {
                return ResourceManager.GetString("PassengersControl_CloseText", resourceCulture);
            }
        }
        
        public static string PassengersControl_EditText {
            get {
                return ResourceManager.GetString("PassengersControl_EditText", resourceCulture);
            }
        }
        
        public static string PassengersControl_SaveAndRunSearch {
            get {
                return ResourceManager.GetString("PassengersControl_SaveAndRunSearch", resourceCulture);
            }
        }
        
        public static string PassengersControl_SummaryText {
            get {
                return ResourceManager.GetString("PassengersControl_SummaryText", resourceCulture);
            }
        }
        
        public static string Passengers_Adults {
            get {
                return ResourceManager.GetString("Passengers_Adults", resourceCulture);
            }
        }
        
        public static string Passengers_AdultsDescription {
            get {
                return ResourceManager.GetString("Passengers_AdultsDescription", resourceCulture);
            }
        }
        
        public static string Passengers_Children {
            get {
                return ResourceManager.GetString("Passengers_Children", resourceCulture);
            }
        }
        
        public static string Passengers_ChildrenDescription {
            get {
                return ResourceManager.GetString("Passengers_ChildrenDescription", resourceCulture);
            }
        }
        
        public static string Passengers_Infants {
            get {
                return ResourceManager.GetString("Passengers_Infants", resourceCulture);
            }
        }
        
        public static string Passengers_InfantsDescription {
            get {
                return ResourceManager.GetString("Passengers_InfantsDescription", resourceCulture);
            }
        }
        
        public static string PricePredictAdvice_BuyNow {
            get {
                return ResourceManager.GetString("PricePredictAdvice_BuyNow", resourceCulture);
            }
        }
        
        public static string PricePredictAdvice_StaticText {
            get {
                return ResourceManager.GetString("PricePredictAdvice_StaticText", resourceCulture);
            }
        }
        
        public static string PricePredict_PredictAdviceLabel {
            get {
                return ResourceManager.GetString("PricePredict_PredictAdviceLabel", resourceCulture);
            }
        }
        
        public static string PricePredict_Switcher_ForecastDayWord {
            get {
                return ResourceManager.GetString("PricePredict_Switcher_ForecastDayWord", resourceCulture);
            }
        }
        
        public static string PricePredict_Switcher_ForecastLabel {
            get {
                return ResourceManager.GetString("PricePredict_Switcher_ForecastLabel", resourceCulture);
            }
        }
        
        public static string PricePredict_Switcher_ForecastMonthWord {
            get {
                return ResourceManager.GetString("PricePredict_Switcher_ForecastMonthWord", resourceCulture);
            }
        }
        
        public static string Price_breakdown {
            get {
                return ResourceManager.GetString("Price_breakdown", resourceCulture);
            }
        }
        
        public static string Price_breakdown_Instatnt_rebate_label {
            get {
                return ResourceManager.GetString("Price_breakdown_Instatnt_rebate_label", resourceCulture);
            }
        }
        
        public static string Price_breakdown_base_fare_column {
            get {
                return ResourceManager.GetString("Price_breakdown_base_fare_column", resourceCulture);
            }
        }
        
        public static string Price_breakdown_fare_difference_column {
            get {
                return ResourceManager.GetString("Price_breakdown_fare_difference_column", resourceCulture);
            }
        }
        
        public static string Price_breakdown_penalty_column {
            get {
                return ResourceManager.GetString("Price_breakdown_penalty_column", resourceCulture);
            }
        }
        
        public static string Price_breakdown_tax_column {
            get {
                return ResourceManager.GetString("Price_breakdown_tax_column", resourceCulture);
            }
        }
        
        public static string Price_breakdown_total_amount_label {
            get {
                return ResourceManager.GetString("Price_breakdown_total_amount_label", resourceCulture);
            }
        }
        
        public static string Price_breakdown_total_column {
            get {
                return ResourceManager.GetString("Price_breakdown_total_column", resourceCulture);
            }
        }
        
        public static string SearchFlights {
            get {
                return ResourceManager.GetString("SearchFlights", resourceCulture);
            }
        }
        
        public static string SearchResult_DontNotifyMeButtonText {
            get {
                return ResourceManager.GetString("SearchResult_DontNotifyMeButtonText", resourceCulture);
            }
        }
        
        public static string SearchResult_Drop_SaveAmountTag {
            get {
                return ResourceManager.GetString("SearchResult_Drop_SaveAmountTag", resourceCulture);
            }
        }
        
        public static string SearchResult_ItnyFlexDatesStaticTitle {
            get {
                return ResourceManager.GetString("SearchResult_ItnyFlexDatesStaticTitle", resourceCulture);
            }
        }
        
        public static string SearchResult_ItnyTagAwesomeDeal {
            get {
                return ResourceManager.GetString("SearchResult_ItnyTagAwesomeDeal", resourceCulture);
            }
        }
        
        public static string SearchResult_ItnyTagAwesomeDeal_Description {
            get {
                return ResourceManager.GetString("SearchResult_ItnyTagAwesomeDeal_Description", resourceCulture);
            }
        }
        
        public static string SearchResult_ItnyTagDealOfTheMonth {
            get {
                return ResourceManager.GetString("SearchResult_ItnyTagDealOfTheMonth", resourceCulture);
            }
        }
        
        public static string SearchResult_ItnyTagDealOfTheWeek {
            get {
                return ResourceManager.GetString("SearchResult_ItnyTagDealOfTheWeek", resourceCulture);
            }
        }
        
        public static string SearchResult_ItnyTagDealOfX_Description {
            get {
                return ResourceManager.GetString("SearchResult_ItnyTagDealOfX_Description", resourceCulture);
            }
        }
        
        public static string SearchResult_ItnyTagFareDrop_Description {
            get {
                return ResourceManager.GetString("SearchResult_ItnyTagFareDrop_Description", resourceCulture);
            }
        }
        
        public static string SearchResult_ItnyTagGrateValue {
            get {
                return ResourceManager.GetString("SearchResult_ItnyTagGrateValue", resourceCulture);
            }
        }
        
        public static string SearchResult_ItnyTagPriceDrop {
            get {
                return ResourceManager.GetString("SearchResult_ItnyTagPriceDrop", resourceCulture);
            }
        }
        
        public static string SearchResult_ItnyTagSale {
            get {
                return ResourceManager.GetString("SearchResult_ItnyTagSale", resourceCulture);
            }
        }
        
        public static string SearchResult_ItnyTagSale_Description {
            get {
                return ResourceManager.GetString("SearchResult_ItnyTagSale_Description", resourceCulture);
            }
        }
        
        public static string SearchResult_ItnyTotalPriceTemplate {
            get {
                return ResourceManager.GetString("SearchResult_ItnyTotalPriceTemplate", resourceCulture);
            }
        }
        
        public static string SearchResult_LastKnownPriceTitle {
            get {
                return ResourceManager.GetString("SearchResult_LastKnownPriceTitle", resourceCulture);
            }
        }
        
        public static string SearchResult_LastKnownPricesTitle {
            get {
                return ResourceManager.GetString("SearchResult_LastKnownPricesTitle", resourceCulture);
            }
        }
        
        public static string SearchResult_NotifyMeButtonText {
            get {
                return ResourceManager.GetString("SearchResult_NotifyMeButtonText", resourceCulture);
            }
        }
        
        public static string SearchResult_TimeOutText {
            get {
                return ResourceManager.GetString("SearchResult_TimeOutText", resourceCulture);
            }
        }
        
        public static string SearchResults_EmptyStateChangeSearchButton {
            get {
                return ResourceManager.GetString("SearchResults_EmptyStateChangeSearchButton", resourceCulture);
            }
        }
        
        public static string SearchResults_EmptyStateEmptyResultsDescription {
            get {
                return ResourceManager.GetString("SearchResults_EmptyStateEmptyResultsDescription", resourceCulture);
            }
        }
        
        public static string SearchResults_EmptyStateFilteredResultsButton {
            get {
                return ResourceManager.GetString("SearchResults_EmptyStateFilteredResultsButton", resourceCulture);
            }
        }
        
        public static string SearchResults_EmptyStateFilteredResultsDescription {
            get {
                return ResourceManager.GetString("SearchResults_EmptyStateFilteredResultsDescription", resourceCulture);
            }
        }
        
        public static string SearchResults_EmptyStateOrAirports {
            get {
                return ResourceManager.GetString("SearchResults_EmptyStateOrAirports", resourceCulture);
            }
        }
        
        public static string SearchResults_ErrorDialogEmptyStateText {
            get {
                return ResourceManager.GetString("SearchResults_ErrorDialogEmptyStateText", resourceCulture);
            }
        }
        
        public static string SearchResults_ErrorDialogEmptyStateTitle {
            get {
                return ResourceManager.GetString("SearchResults_ErrorDialogEmptyStateTitle", resourceCulture);
            }
        }
        
        public static string SearchResults_TutorialText {
            get {
                return ResourceManager.GetString("SearchResults_TutorialText", resourceCulture);
            }
        }
        
        public static string SearchTab_OnboardingTutorial_Tip {
            get {
                return ResourceManager.GetString("SearchTab_OnboardingTutorial_Tip", resourceCulture);
            }
        }
        
        public static string SearchTab_RunYourFirstSearch {
            get {
                return ResourceManager.GetString("SearchTab_RunYourFirstSearch", resourceCulture);
            }
        }
        
        public static string Search_results_background_notification_message {
            get {
                return ResourceManager.GetString("Search_results_background_notification_message", resourceCulture);
            }
        }
        
        public static string Search_results_background_notification_title {
            get {
                return ResourceManager.GetString("Search_results_background_notification_title", resourceCulture);
            }
        }
        
        public static string Settings_AlertsNotAllowed_Description {
            get {
                return ResourceManager.GetString("Settings_AlertsNotAllowed_Description", resourceCulture);
            }
        }
        
        public static string Settings_AlertsNotAllowed_Title {
            get {
                return ResourceManager.GetString("Settings_AlertsNotAllowed_Title", resourceCulture);
            }
        }
        
        public static string StartMulticitySearch {
            get {
                return ResourceManager.GetString("StartMulticitySearch", resourceCulture);
            }
        }
        
        public static string Transport_type_Airline {
            get {
                return ResourceManager.GetString("Transport_type_Airline", resourceCulture);
            }
        }
        
        public static string Transport_type_Bus {
            get {
                return ResourceManager.GetString("Transport_type_Bus", resourceCulture);
            }
        }
        
        public static string Transport_type_Train {
            get {
                return ResourceManager.GetString("Transport_type_Train", resourceCulture);
            }
        }
        
        public static string TripsSignInLess_Empty_MiddleText {
            get {
                return ResourceManager.GetString("TripsSignInLess_Empty_MiddleText", resourceCulture);
            }
        }
        
        public static string Week {
            get {
                return ResourceManager.GetString("Week", resourceCulture);
            }
        }
    }
}
