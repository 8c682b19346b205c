/*
 * Itinerary tag kinds. The first seven take implicit values 0–6, and Custom is pinned at 99.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Result
{
    public enum ItineraryTagKey
    {
        AwesomePrice,
        AwesomeDealOfMonth,
        AwesomeDealOfWeek,
        GreatValue,
        NorwegianExclusive,
        SaleItem,
        FareDrop,
        Custom = 99,
    }
}
