namespace Dormevel.Mobile.Core.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class AppStrings {

        /// <summary>
        ///   Looks up a localized string similar to Booking code.
        /// </summary>
        public static string Offer_FareRules_BookingCode_Title {
            get {
                return ResourceManager.GetString("Offer_FareRules_BookingCode_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fare details.
        /// </summary>
        public static string Offer_FareDetails_Title {
            get {
                return ResourceManager.GetString("Offer_FareDetails_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Accompanied Travel.
        /// </summary>
        public static string ATPCOCommon_Category_Types_AccompaniedTravel {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_AccompaniedTravel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Advance Purchase.
        /// </summary>
        public static string ATPCOCommon_Category_Types_AdvancePurchase {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_AdvancePurchase", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Agent Discounts.
        /// </summary>
        public static string ATPCOCommon_Category_Types_AgentDiscounts {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_AgentDiscounts", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Blackouts.
        /// </summary>
        public static string ATPCOCommon_Category_Types_Blackouts {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_Blackouts", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Child Discounts.
        /// </summary>
        public static string ATPCOCommon_Category_Types_ChildDiscounts {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_ChildDiscounts", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Combinability.
        /// </summary>
        public static string ATPCOCommon_Category_Types_Combinability {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_Combinability", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Combinability — Circle Trip.
        /// </summary>
        public static string ATPCOCommon_Category_Types_CombinabilityCircleTrip {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_CombinabilityCircleTrip", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Combinability — End On End.
        /// </summary>
        public static string ATPCOCommon_Category_Types_CombinabilityEndOnEnd {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_CombinabilityEndOnEnd", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Combinability — Open Jaw.
        /// </summary>
        public static string ATPCOCommon_Category_Types_CombinabilityOpenJaw {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_CombinabilityOpenJaw", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Combinability — Round Trip.
        /// </summary>
        public static string ATPCOCommon_Category_Types_CombinabilityRoundTrip {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_CombinabilityRoundTrip", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Day / Time.
        /// </summary>
        public static string ATPCOCommon_Category_Types_DayTime {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_DayTime", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Deposits.
        /// </summary>
        public static string ATPCOCommon_Category_Types_Deposits {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_Deposits", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Eligibility.
        /// </summary>
        public static string ATPCOCommon_Category_Types_Eligibility {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_Eligibility", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fare by Rule.
        /// </summary>
        public static string ATPCOCommon_Category_Types_FareByRule {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_FareByRule", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Flight Applications.
        /// </summary>
        public static string ATPCOCommon_Category_Types_FlightApplication {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_FlightApplication", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Groups.
        /// </summary>
        public static string ATPCOCommon_Category_Types_Groups {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_Groups", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Higher Intermediate Point Mileage.
        /// </summary>
        public static string ATPCOCommon_Category_Types_HigherIntermediatePointMileage {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_HigherIntermediatePointMileage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Maximum Stay.
        /// </summary>
        public static string ATPCOCommon_Category_Types_MaximumStay {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_MaximumStay", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Minimum Stay.
        /// </summary>
        public static string ATPCOCommon_Category_Types_MinimumStay {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_MinimumStay", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Miscellaneous Fare Tags.
        /// </summary>
        public static string ATPCOCommon_Category_Types_MiscellaneousFareTags {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_MiscellaneousFareTags", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Negotiated Fare Restrictions.
        /// </summary>
        public static string ATPCOCommon_Category_Types_NegotiatedFareRestrictions {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_NegotiatedFareRestrictions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Other Discounts.
        /// </summary>
        public static string ATPCOCommon_Category_Types_OtherDiscounts {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_OtherDiscounts", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Penalties.
        /// </summary>
        public static string ATPCOCommon_Category_Types_Penalties {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_Penalties", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rule Application.
        /// </summary>
        public static string ATPCOCommon_Category_Types_RuleApplication {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_RuleApplication", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sale Restrictions.
        /// </summary>
        public static string ATPCOCommon_Category_Types_SaleRestrictions {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_SaleRestrictions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Seasonality.
        /// </summary>
        public static string ATPCOCommon_Category_Types_Seasonality {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_Seasonality", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Stopovers.
        /// </summary>
        public static string ATPCOCommon_Category_Types_Stopovers {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_Stopovers", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Surcharges.
        /// </summary>
        public static string ATPCOCommon_Category_Types_Surcharges {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_Surcharges", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ticket Endorsements.
        /// </summary>
        public static string ATPCOCommon_Category_Types_TicketEndorsements {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_TicketEndorsements", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tour Conductor Discounts.
        /// </summary>
        public static string ATPCOCommon_Category_Types_TourConductorDiscounts {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_TourConductorDiscounts", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tours.
        /// </summary>
        public static string ATPCOCommon_Category_Types_Tours {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_Tours", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Transfers.
        /// </summary>
        public static string ATPCOCommon_Category_Types_Transfers {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_Transfers", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Travel Restrictions.
        /// </summary>
        public static string ATPCOCommon_Category_Types_TravelRestrictions {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_TravelRestrictions", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unexpected Error.
        /// </summary>
        public static string ATPCOCommon_Category_Types_UNKNOWN {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_UNKNOWN", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Visit Another Country.
        /// </summary>
        public static string ATPCOCommon_Category_Types_VisitAnotherCountry {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_VisitAnotherCountry", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Voluntary Changes.
        /// </summary>
        public static string ATPCOCommon_Category_Types_VoluntaryChanges {
            get {
                return ResourceManager.GetString("ATPCOCommon_Category_Types_VoluntaryChanges", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cancellation.
        /// </summary>
        public static string Offer_FareRules_Cancellation_Title {
            get {
                return ResourceManager.GetString("Offer_FareRules_Cancellation_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %1$@ %2$@.
        /// </summary>
        public static string Offer_FareRules_ValueFormat {
            get {
                return ResourceManager.GetString("Offer_FareRules_ValueFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Non-refundable.
        /// </summary>
        public static string Offer_FareRules_Cancellation_NonRefundable {
            get {
                return ResourceManager.GetString("Offer_FareRules_Cancellation_NonRefundable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to %1$@ after departure..
        /// </summary>
        public static string Offer_FareRules_Cancellation_Description {
            get {
                return ResourceManager.GetString("Offer_FareRules_Cancellation_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A full refund is never available for this ticket..
        /// </summary>
        public static string Offer_FareRules_Cancellation_Description_NonRefundable {
            get {
                return ResourceManager.GetString("Offer_FareRules_Cancellation_Description_NonRefundable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Changes.
        /// </summary>
        public static string Offer_FareRules_DatesChange_Title {
            get {
                return ResourceManager.GetString("Offer_FareRules_DatesChange_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Free.
        /// </summary>
        public static string Offer_FareRules_Value_Free {
            get {
                return ResourceManager.GetString("Offer_FareRules_Value_Free", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Non-changeable.
        /// </summary>
        public static string Offer_FareRules_DatesChange_NonChangeable {
            get {
                return ResourceManager.GetString("Offer_FareRules_DatesChange_NonChangeable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Should you wish to change the date or alter the itinerary, this airline can do so free of charge..
        /// </summary>
        public static string Offer_FareRules_DatesChange_Description_Free {
            get {
                return ResourceManager.GetString("Offer_FareRules_DatesChange_Description_Free", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Should you wish to change the date or alter the itinerary, there will be a charge of up to %1$@..
        /// </summary>
        public static string Offer_FareRules_DatesChange_Description {
            get {
                return ResourceManager.GetString("Offer_FareRules_DatesChange_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Should you wish to change the date or alter the itinerary, you need to reclaim your airline ticket from agency or purchase a new one..
        /// </summary>
        public static string Offer_FareRules_DatesChange_Description_NonChangeable {
            get {
                return ResourceManager.GetString("Offer_FareRules_DatesChange_Description_NonChangeable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Very Important.
        /// </summary>
        public static string Offer_FareRules_VeryImportant_Title {
            get {
                return ResourceManager.GetString("Offer_FareRules_VeryImportant_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Travel rules can depend on routing and timing. Please refer to the full rule for details, or contact a travel advisor..
        /// </summary>
        public static string Offer_FareRules_VeryImportant_Description {
            get {
                return ResourceManager.GetString("Offer_FareRules_VeryImportant_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Airport Changes.
        /// </summary>
        public static string Offer_proceedWarning_AirportChange_title {
            get {
                return ResourceManager.GetString("Offer_proceedWarning_AirportChange_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overnight Required.
        /// </summary>
        public static string Offer_proceedWarning_OvernightRequired_title {
            get {
                return ResourceManager.GetString("Offer_proceedWarning_OvernightRequired_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Long Layover.
        /// </summary>
        public static string Offer_proceedWarning_LongLayover_title {
            get {
                return ResourceManager.GetString("Offer_proceedWarning_LongLayover_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Two Or More Stops.
        /// </summary>
        public static string Offer_proceedWarning_TwoOrMoreStops_title {
            get {
                return ResourceManager.GetString("Offer_proceedWarning_TwoOrMoreStops_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to After departure.
        /// </summary>
        public static string Offer_FareRules_PenaltiesBlock_Part {
            get {
                return ResourceManager.GetString("Offer_FareRules_PenaltiesBlock_Part", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Legspace.
        /// </summary>
        public static string Offer_Highlight_PoorLegroom {
            get {
                return ResourceManager.GetString("Offer_Highlight_PoorLegroom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This is the smallest amount of legspace available on this flight. Consider carefully if you are tall.
        /// </summary>
        public static string Offer_Highlight_PoorLegroom_Description {
            get {
                return ResourceManager.GetString("Offer_Highlight_PoorLegroom_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Legspace.
        /// </summary>
        public static string Offer_Highlight_ExtraLegroom {
            get {
                return ResourceManager.GetString("Offer_Highlight_ExtraLegroom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This flight has extra legspace, which can be good for tall travellers..
        /// </summary>
        public static string Offer_Highlight_ExtraLegroom_Description {
            get {
                return ResourceManager.GetString("Offer_Highlight_ExtraLegroom_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Best legspace.
        /// </summary>
        public static string Offer_Highlight_HighCabinComfort {
            get {
                return ResourceManager.GetString("Offer_Highlight_HighCabinComfort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This flight has the best legspace. Your knees will thank you..
        /// </summary>
        public static string Offer_Highlight_HighCabinComfort_Description {
            get {
                return ResourceManager.GetString("Offer_Highlight_HighCabinComfort_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to more legspace on flights with this aircraft type.
        /// </summary>
        public static string Offer_Highlight_HighCabinComfort_AircraftFallbackPart {
            get {
                return ResourceManager.GetString("Offer_Highlight_HighCabinComfort_AircraftFallbackPart", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Comfort.
        /// </summary>
        public static string Offer_Highlight_HighComfort {
            get {
                return ResourceManager.GetString("Offer_Highlight_HighComfort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Noteworthy.
        /// </summary>
        public static string Offer_Highlight_NeutralDialog_Title {
            get {
                return ResourceManager.GetString("Offer_Highlight_NeutralDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Highlights.
        /// </summary>
        public static string Offer_Highlight_PositiveDialog_Title {
            get {
                return ResourceManager.GetString("Offer_Highlight_PositiveDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Highlights.
        /// </summary>
        public static string Offer_Highlight_NegativeDialog_Title {
            get {
                return ResourceManager.GetString("Offer_Highlight_NegativeDialog_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rules.
        /// </summary>
        public static string Offer_Menu_FareRules {
            get {
                return ResourceManager.GetString("Offer_Menu_FareRules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fare Breakdown.
        /// </summary>
        public static string Offer_Menu_FareBreakdown {
            get {
                return ResourceManager.GetString("Offer_Menu_FareBreakdown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Carry-on baggage.
        /// </summary>
        public static string Offer_Amenities_CarryOnBaggage {
            get {
                return ResourceManager.GetString("Offer_Amenities_CarryOnBaggage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checked baggage.
        /// </summary>
        public static string Offer_Amenities_CheckedBaggage {
            get {
                return ResourceManager.GetString("Offer_Amenities_CheckedBaggage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Included for one passenger..
        /// </summary>
        public static string Offer_Amenities_CheckedBaggage_Details {
            get {
                return ResourceManager.GetString("Offer_Amenities_CheckedBaggage_Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is included for one passenger.
        /// </summary>
        public static string Offer_Amenities_CheckedBaggage_NoWeight_Details {
            get {
                return ResourceManager.GetString("Offer_Amenities_CheckedBaggage_NoWeight_Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rules.
        /// </summary>
        public static string Offer_Amenities_FareRules_Read {
            get {
                return ResourceManager.GetString("Offer_Amenities_FareRules_Read", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rules.
        /// </summary>
        public static string Rules {
            get {
                return ResourceManager.GetString("Rules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pcs..
        /// </summary>
        public static string pcs_abbreviation {
            get {
                return ResourceManager.GetString("pcs_abbreviation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kg..
        /// </summary>
        public static string kg_abbreviation {
            get {
                return ResourceManager.GetString("kg_abbreviation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lb..
        /// </summary>
        public static string lb_abbreviation {
            get {
                return ResourceManager.GetString("lb_abbreviation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to they are not available for this ticket..
        /// </summary>
        public static string Offer_FareRules_Unavailable_Description {
            get {
                return ResourceManager.GetString("Offer_FareRules_Unavailable_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Higher Cabin Pressure.
        /// </summary>
        public static string Amenities_HighAirPressure {
            get {
                return ResourceManager.GetString("Amenities_HighAirPressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fresh & Cool.
        /// </summary>
        public static string Amenities_BestAirPressure {
            get {
                return ResourceManager.GetString("Amenities_BestAirPressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Higher Humidity.
        /// </summary>
        public static string Amenities_HighAirMoisture {
            get {
                return ResourceManager.GetString("Amenities_HighAirMoisture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Improved Air Quality.
        /// </summary>
        public static string Amenities_HighAirQuality {
            get {
                return ResourceManager.GetString("Amenities_HighAirQuality", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Larger Windows.
        /// </summary>
        public static string Amenities_LargerWindows {
            get {
                return ResourceManager.GetString("Amenities_LargerWindows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Larger Overhead Bins.
        /// </summary>
        public static string Amenities_LargerOverheadBins {
            get {
                return ResourceManager.GetString("Amenities_LargerOverheadBins", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Biggest Overhead Bins.
        /// </summary>
        public static string Amenities_BiggestOverheadBins {
            get {
                return ResourceManager.GetString("Amenities_BiggestOverheadBins", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quiet Cabin.
        /// </summary>
        public static string Amenities_QuietInterior {
            get {
                return ResourceManager.GetString("Amenities_QuietInterior", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login using your account to see prices with cashback included and skip waiting for email.
        /// </summary>
        public static string OfferScreen_AuthRationale {
            get {
                return ResourceManager.GetString("OfferScreen_AuthRationale", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to See prices with cashback included, and skip waiting for emails..
        /// </summary>
        public static string OfferScreen_AuthRationale_OrSignUp {
            get {
                return ResourceManager.GetString("OfferScreen_AuthRationale_OrSignUp", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Checking alternative dates...
        /// </summary>
        public static string OfferScreen_LoadingOfferText {
            get {
                return ResourceManager.GetString("OfferScreen_LoadingOfferText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checking alternative flights...
        /// </summary>
        public static string LegDetailsScreen_LoadingOfferText {
            get {
                return ResourceManager.GetString("LegDetailsScreen_LoadingOfferText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Standard Baggage Rules.
        /// </summary>
        public static string StandardBaggageRules_ScreenTitle {
            get {
                return ResourceManager.GetString("StandardBaggageRules_ScreenTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Book early.
        /// </summary>
        public static string PurchaseReminder_Title {
            get {
                return ResourceManager.GetString("PurchaseReminder_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Airlines are increasing the cost of tickets! If you like this deal, we sugget that you book early. The price will increase by %1$@ after 24 hours..
        /// </summary>
        public static string PurchaseReminder_Body {
            get {
                return ResourceManager.GetString("PurchaseReminder_Body", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Airlines are increasing the cost of tickets! Tickets have been cheapest by invalidating 24 hours between searches. If you like this deal, we suggest that you book the ticket early. The price will increase by %1$@ after 24 hours..
        /// </summary>
        public static string PurchaseReminder_Body_MultiPax {
            get {
                return ResourceManager.GetString("PurchaseReminder_Body_MultiPax", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Next.
        /// </summary>
        public static string SearchWizard_DatesInputScreen_TripDurationContinue {
            get {
                return ResourceManager.GetString("SearchWizard_DatesInputScreen_TripDurationContinue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login to see coupons and your search history..
        /// </summary>
        public static string Menu_NotLoggedIn_SettingsRationale {
            get {
                return ResourceManager.GetString("Menu_NotLoggedIn_SettingsRationale", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Version.
        /// </summary>
        public static string Settings_version_title {
            get {
                return ResourceManager.GetString("Settings_version_title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Currency.
        /// </summary>
        public static string Currency {
            get {
                return ResourceManager.GetString("Currency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to C.
        /// </summary>
        public static string Temperature_Celsius {
            get {
                return ResourceManager.GetString("Temperature_Celsius", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to F.
        /// </summary>
        public static string Temperature_Fahrenheit {
            get {
                return ResourceManager.GetString("Temperature_Fahrenheit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server Error.
        /// </summary>
        public static string OfflineScreen_Title {
            get {
                return ResourceManager.GetString("OfflineScreen_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There was a problem connecting to the server, so your ticket could not be purchased. Please try again..
        /// </summary>
        public static string OfflineScreen_Description {
            get {
                return ResourceManager.GetString("OfflineScreen_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ticket cannot be cancelled at this time. Please try again later or contact us.
        /// </summary>
        public static string TripDetails_CantCancelOrderMessage {
            get {
                return ResourceManager.GetString("TripDetails_CantCancelOrderMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Your booking has been cancelled.
        /// </summary>
        public static string Push_OrderCancellation_Header {
            get {
                return ResourceManager.GetString("Push_OrderCancellation_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your booking on %1$@ from %2$@ to %3$@ has been cancelled..
        /// </summary>
        public static string Push_OrderCancellation_Message {
            get {
                return ResourceManager.GetString("Push_OrderCancellation_Message", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Similar flights.
        /// </summary>
        public static string FullSearchResults_SimilarFlights_Title {
            get {
                return ResourceManager.GetString("FullSearchResults_SimilarFlights_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Similar flights.
        /// </summary>
        public static string FullSearchResults_SimilarFlights_ScreenTitle {
            get {
                return ResourceManager.GetString("FullSearchResults_SimilarFlights_ScreenTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You don&apos;t seem to be logged in anymore. Please login to cancel.
        /// </summary>
        public static string TripCancellation_LoggedOutErrorMessage {
            get {
                return ResourceManager.GetString("TripCancellation_LoggedOutErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This is taking so long! You will receive a push notification when cancellation is done..
        /// </summary>
        public static string TripCancellation_OperationTakesSoLong {
            get {
                return ResourceManager.GetString("TripCancellation_OperationTakesSoLong", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Duration.
        /// </summary>
        public static string Duration {
            get {
                return ResourceManager.GetString("Duration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Price.
        /// </summary>
        public static string Price {
            get {
                return ResourceManager.GetString("Price", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value.
        /// </summary>
        public static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sort by.
        /// </summary>
        public static string SortBy {
            get {
                return ResourceManager.GetString("SortBy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filters.
        /// </summary>
        public static string Filters {
            get {
                return ResourceManager.GetString("Filters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter.
        /// </summary>
        public static string Filter {
            get {
                return ResourceManager.GetString("Filter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Great value for comfort.
        /// </summary>
        public static string FullResults_GreatValueTitle {
            get {
                return ResourceManager.GetString("FullResults_GreatValueTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sale.
        /// </summary>
        public static string FullResults_SaleTitle {
            get {
                return ResourceManager.GetString("FullResults_SaleTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fare drop.
        /// </summary>
        public static string FullResults_FareDropTitle {
            get {
                return ResourceManager.GetString("FullResults_FareDropTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select an outbound flight.
        /// </summary>
        public static string FullResults_SelectOutbound {
            get {
                return ResourceManager.GetString("FullResults_SelectOutbound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is this an outbound fare?.
        /// </summary>
        public static string FullResultsOffer_SelectedOutbound {
            get {
                return ResourceManager.GetString("FullResultsOffer_SelectedOutbound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select this outbound flight?.
        /// </summary>
        public static string FullResults_SelectedOutbound {
            get {
                return ResourceManager.GetString("FullResults_SelectedOutbound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View all %1$@ outbound flights.
        /// </summary>
        public static string FullResults_OutboundFlights {
            get {
                return ResourceManager.GetString("FullResults_OutboundFlights", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select a return flight.
        /// </summary>
        public static string FullResults_SelectReturn {
            get {
                return ResourceManager.GetString("FullResults_SelectReturn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is this a return fare?.
        /// </summary>
        public static string FullResultsOffer_SelectedReturn {
            get {
                return ResourceManager.GetString("FullResultsOffer_SelectedReturn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select this return flight?.
        /// </summary>
        public static string FullResults_SelectedReturn {
            get {
                return ResourceManager.GetString("FullResults_SelectedReturn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View all %1$@ return flights.
        /// </summary>
        public static string FullResults_ReturnFlights {
            get {
                return ResourceManager.GetString("FullResults_ReturnFlights", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alternative dates.
        /// </summary>
        public static string FullResults_AlternativeDates_Title {
            get {
                return ResourceManager.GetString("FullResults_AlternativeDates_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View More.
        /// </summary>
        public static string FullSearchResults_MoreAlternatives_Title {
            get {
                return ResourceManager.GetString("FullSearchResults_MoreAlternatives_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select dates.
        /// </summary>
        public static string FullSearchResults_AlternativeDates_SelectedDates {
            get {
                return ResourceManager.GetString("FullSearchResults_AlternativeDates_SelectedDates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to save up to.
        /// </summary>
        public static string FullSearchResults_AlternativeDates_SaveUpTo {
            get {
                return ResourceManager.GetString("FullSearchResults_AlternativeDates_SaveUpTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outbound flight.
        /// </summary>
        public static string LegDetails_OutboundFlightTitle {
            get {
                return ResourceManager.GetString("LegDetails_OutboundFlightTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return flight.
        /// </summary>
        public static string LegDetails_ReturnFlightTitle {
            get {
                return ResourceManager.GetString("LegDetails_ReturnFlightTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Continue with outbound.
        /// </summary>
        public static string LegDetails_OutboundFlightContinueButton {
            get {
                return ResourceManager.GetString("LegDetails_OutboundFlightContinueButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Continue with return.
        /// </summary>
        public static string LegDetails_ReturnFlightContinueButton {
            get {
                return ResourceManager.GetString("LegDetails_ReturnFlightContinueButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ticket is already cancelled.
        /// </summary>
        public static string TripCancellation_OrderAlredyCancelled {
            get {
                return ResourceManager.GetString("TripCancellation_OrderAlredyCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Depart.
        /// </summary>
        public static string AltDatesCalendar_DepartText {
            get {
                return ResourceManager.GetString("AltDatesCalendar_DepartText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return.
        /// </summary>
        public static string AltDatesCalendar_ReturnText {
            get {
                return ResourceManager.GetString("AltDatesCalendar_ReturnText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading smart data for the days around the dates you selected..
        /// </summary>
        public static string AltDatesCalendar_LoadingAltItnyDataText {
            get {
                return ResourceManager.GetString("AltDatesCalendar_LoadingAltItnyDataText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show More Baggage Options.
        /// </summary>
        public static string SearchResults_ShowMoreBaggageOptions {
            get {
                return ResourceManager.GetString("SearchResults_ShowMoreBaggageOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Baggage options.
        /// </summary>
        public static string SearchResults_BaggageOptionsTitle {
            get {
                return ResourceManager.GetString("SearchResults_BaggageOptionsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add more baggage later.
        /// </summary>
        public static string SearchResults_ExtraBaggageOptionsButtonTitle {
            get {
                return ResourceManager.GetString("SearchResults_ExtraBaggageOptionsButtonTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Baggage options.
        /// </summary>
        public static string SearchResults_BaggageOptionsButtonTitle {
            get {
                return ResourceManager.GetString("SearchResults_BaggageOptionsButtonTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your itinerary.
        /// </summary>
        public static string SearchResults_YourItineraryTitle {
            get {
                return ResourceManager.GetString("SearchResults_YourItineraryTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Airlines.
        /// </summary>
        public static string SearchResultsFilter_Airlines {
            get {
                return ResourceManager.GetString("SearchResultsFilter_Airlines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Airports.
        /// </summary>
        public static string SearchResultsFilter_Airports {
            get {
                return ResourceManager.GetString("SearchResultsFilter_Airports", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stops.
        /// </summary>
        public static string SearchResultsFilter_Stops {
            get {
                return ResourceManager.GetString("SearchResultsFilter_Stops", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stopovers.
        /// </summary>
        public static string SearchResultsFilter_Connections {
            get {
                return ResourceManager.GetString("SearchResultsFilter_Connections", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Times.
        /// </summary>
        public static string SearchResultsFilter_Times {
            get {
                return ResourceManager.GetString("SearchResultsFilter_Times", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tailor your search.
        /// </summary>
        public static string SearchResultsFilter_MainScreenTitle {
            get {
                return ResourceManager.GetString("SearchResultsFilter_MainScreenTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset all.
        /// </summary>
        public static string SearchResultsFilter_ResetAll {
            get {
                return ResourceManager.GetString("SearchResultsFilter_ResetAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset.
        /// </summary>
        public static string SearchResultsFilter_Reset {
            get {
                return ResourceManager.GetString("SearchResultsFilter_Reset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To.
        /// </summary>
        public static string To {
            get {
                return ResourceManager.GetString("To", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All airlines are shown.
        /// </summary>
        public static string SearchResultsFilter_NotSelected_Airlines {
            get {
                return ResourceManager.GetString("SearchResultsFilter_NotSelected_Airlines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All airports are shown.
        /// </summary>
        public static string SearchResultsFilter_NotSelected_Airports {
            get {
                return ResourceManager.GetString("SearchResultsFilter_NotSelected_Airports", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All stop options are shown.
        /// </summary>
        public static string SearchResultsFilter_NotSelected_Stops {
            get {
                return ResourceManager.GetString("SearchResultsFilter_NotSelected_Stops", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All value and comfort options are shown.
        /// </summary>
        public static string SearchResultsFilter_NotSelected_ComfortsAndValue {
            get {
                return ResourceManager.GetString("SearchResultsFilter_NotSelected_ComfortsAndValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All connections are shown.
        /// </summary>
        public static string SearchResultsFilter_NotSelected_Connections {
            get {
                return ResourceManager.GetString("SearchResultsFilter_NotSelected_Connections", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All flight times are shown.
        /// </summary>
        public static string SearchResultsFilter_NotSelected_Times {
            get {
                return ResourceManager.GetString("SearchResultsFilter_NotSelected_Times", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Non-Stop.
        /// </summary>
        public static string SearchResultsFilter_Stops_NonStop {
            get {
                return ResourceManager.GetString("SearchResultsFilter_Stops_NonStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1 Stop.
        /// </summary>
        public static string SearchResultsFilter_Stops_OneStop {
            get {
                return ResourceManager.GetString("SearchResultsFilter_Stops_OneStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 2+ Stops.
        /// </summary>
        public static string SearchResultsFilter_Stops_TwoStopsAndMore {
            get {
                return ResourceManager.GetString("SearchResultsFilter_Stops_TwoStopsAndMore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overnights.
        /// </summary>
        public static string SearchResultsFilter_Comforts_ExcludeOvernights {
            get {
                return ResourceManager.GetString("SearchResultsFilter_Comforts_ExcludeOvernights", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Airport Change.
        /// </summary>
        public static string SearchResultsFilter_Comforts_ExcludeAirportChange {
            get {
                return ResourceManager.GetString("SearchResultsFilter_Comforts_ExcludeAirportChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comforts and value.
        /// </summary>
        public static string SearchResultsFilter_ComfortsAndValue {
            get {
                return ResourceManager.GetString("SearchResultsFilter_ComfortsAndValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Early Morning.
        /// </summary>
        public static string SearchResultsFilter_DayTime_EarlyMorning {
            get {
                return ResourceManager.GetString("SearchResultsFilter_DayTime_EarlyMorning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Morning.
        /// </summary>
        public static string SearchResultsFilter_DayTime_Morning {
            get {
                return ResourceManager.GetString("SearchResultsFilter_DayTime_Morning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Noon.
        /// </summary>
        public static string SearchResultsFilter_DayTime_Noon {
            get {
                return ResourceManager.GetString("SearchResultsFilter_DayTime_Noon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Afternoon.
        /// </summary>
        public static string SearchResultsFilter_DayTime_Afternoon {
            get {
                return ResourceManager.GetString("SearchResultsFilter_DayTime_Afternoon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Evening.
        /// </summary>
        public static string SearchResultsFilter_DayTime_Evening {
            get {
                return ResourceManager.GetString("SearchResultsFilter_DayTime_Evening", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Night.
        /// </summary>
        public static string SearchResultsFilter_DayTime_Night {
            get {
                return ResourceManager.GetString("SearchResultsFilter_DayTime_Night", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Takeoff.
        /// </summary>
        public static string SearchResultsFilter_PlaneLiftType_Takeoff {
            get {
                return ResourceManager.GetString("SearchResultsFilter_PlaneLiftType_Takeoff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Landing.
        /// </summary>
        public static string SearchResultsFilter_PlaneLiftType_Landing {
            get {
                return ResourceManager.GetString("SearchResultsFilter_PlaneLiftType_Landing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Baggage.
        /// </summary>
        public static string TripDetails_OrderSelectedBaggageTxt_Title {
            get {
                return ResourceManager.GetString("TripDetails_OrderSelectedBaggageTxt_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Let us know if you want to buy baggage at the time of purchase. We will charge you for it.
        /// </summary>
        public static string TripDetails_OrderSelectedBaggageTxt_Value {
            get {
                return ResourceManager.GetString("TripDetails_OrderSelectedBaggageTxt_Value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prices are per adult.
        /// </summary>
        public static string SearchResult_PricesArePerAdult {
            get {
                return ResourceManager.GetString("SearchResult_PricesArePerAdult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total.
        /// </summary>
        public static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New: Sort by fare trip total.
        /// </summary>
        public static string SortTotalTutorial_New {
            get {
                return ResourceManager.GetString("SortTotalTutorial_New", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switch between base fare and total on results screen. Total included 1 of each selected add-ons.
        /// </summary>
        public static string SortTotalTutorial_Description {
            get {
                return ResourceManager.GetString("SortTotalTutorial_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1 of each selected add-ons.
        /// </summary>
        public static string SortTotalTutorial_DescriptionBoldPart {
            get {
                return ResourceManager.GetString("SortTotalTutorial_DescriptionBoldPart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Best total.
        /// </summary>
        public static string BestTotal {
            get {
                return ResourceManager.GetString("BestTotal", resourceCulture);
            }
        }
    }
}
