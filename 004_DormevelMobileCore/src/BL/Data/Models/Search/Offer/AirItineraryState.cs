/*
 * Result state of an air itinerary request. Zero means OK, 1–4 mean data is expired or
 * unavailable, and 10–15 report a sold-out itinerary or a change in price.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public enum AirItineraryState
    {
        OK = 0,
        CacheKeyExpired = 1,
        ItnyNotAvailable = 2,
        FareRulesNotAvailable = 3,
        WaiverOptionsNotAvailable = 4,

        SoldOut = 10,
        PriceDrop = 11,
        PriceRise = 12,
        SamePriceAlternative = 13,
        LowerPriceAlternative = 14,
        HigherPriceAlternative = 15
    }
}
