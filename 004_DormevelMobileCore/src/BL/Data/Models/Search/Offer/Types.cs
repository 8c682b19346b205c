/*
 * Numeric kinds of fare rule, with explicit values from 1 to 50. Some numbers are skipped,
 * including 24, 30 and 32–34. UNKNOWN, at zero, is the default for an unset field. Because every
 * value is explicit, declaration order does not affect any value.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public enum Types
    {
        UNKNOWN = 0,
        Eligibility = 1,
        DayTime = 2,
        Seasonality = 3,
        FlightApplication = 4,
        AdvancePurchase = 5,
        MinimumStay = 6,
        MaximumStay = 7,
        Stopovers = 8,
        Transfers = 9,
        Combinability = 10,
        /// <summary>
        /// The 101–104 members are declared right after Combinability (10) and name its trip
        /// shapes; they are declared before Blackouts (11), which is smaller.
        /// </summary>
        CombinabilityOpenJaw = 101,
        CombinabilityRoundTrip = 102,
        CombinabilityCircleTrip = 103,
        CombinabilityEndOnEnd = 104,
        Blackouts = 11,
        Surcharges = 12,
        AccompaniedTravel = 13,
        TravelRestrictions = 14,
        SaleRestrictions = 15,
        Penalties = 16,
        HigherIntermediatePointMileage = 17,
        TicketEndorsements = 18,
        ChildDiscounts = 19,
        TourConductorDiscounts = 20,
        AgentDiscounts = 21,
        OtherDiscounts = 22,
        MiscellaneousFareTags = 23,
        FareByRule = 25,
        Groups = 26,
        Tours = 27,
        VisitAnotherCountry = 28,
        Deposits = 29,
        VoluntaryChanges = 31,
        NegotiatedFareRestrictions = 35,
        RuleApplication = 50
    }
}
