using System;

namespace BRIRIBEX.Web.Models.Flights
{
    /// <summary>
    /// Backed by Int16, so only bits 0 to 14 can hold flags.
    /// </summary>
    [Flags]
    public enum ItineraryPriceProperties : Int16
    {
        /// <summary> Price BELOW current minimum price specified by general settings of marketing document </summary>
        UNDEFINED = 0,

        /// <summary>
        /// Bit 0.
        /// </summary>
        AwesomePrice = 1,

        /// <summary> Itinerary has LOWEST PRICE at least 30 days (or more) back in time </summary>
        DealOfMonth = 1 << 1,

        /// <summary> Itinerary has LOWEST PRICE at least 7 days (or more) back in time </summary>
        DealOfWeek = 1 << 2,

        /// <summary> Itinerary price below or equals to $300 USD </summary>
        GreatValue = 1 << 3,

        /// <summary> Itinerary price has percentage discount greater or equal to amount defined in general settings of marketing document </summary>
        SaleItem = 1 << 4,

        /// <summary>
        /// Itinerary price on specific Search Job got lower in comparison to itinerary price on previous searchjob, and have same search criterias
        /// </summary>
        FareDrop = 1 << 5
    }
}
