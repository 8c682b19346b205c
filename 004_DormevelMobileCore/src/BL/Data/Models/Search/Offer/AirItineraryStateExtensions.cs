/*
 * Groups AirItineraryState values into yes-or-no questions. CanProceedWithState holds for the
 * three alternative states, PriceDrop and PriceRise. ItnyNotAvailable counts as both invalid and
 * sold out, so a caller that tests both sees it in each check.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public static class AirItineraryStateExtensions
    {
        public static bool IsThisRepricing(this AirItineraryState state) => state == AirItineraryState.PriceDrop;

        public static bool CanProceedWithState(this AirItineraryState state)
        {
            // For example, SamePriceAlternative passes through IsAltItny, while CacheKeyExpired
            // fails all three tests.
            return state.IsAltItny() || state.IsThisRepricing() || state == AirItineraryState.PriceRise;
        }

        public static bool ItnyIsInvalid(this AirItineraryState state) => state == AirItineraryState.CacheKeyExpired || state == AirItineraryState.ItnyNotAvailable;

        public static bool IsAltItny(this AirItineraryState state) => state == AirItineraryState.LowerPriceAlternative || state == AirItineraryState.HigherPriceAlternative || state == AirItineraryState.SamePriceAlternative;

        public static bool IsSoldOut(this AirItineraryState state) => state == AirItineraryState.SoldOut || state == AirItineraryState.ItnyNotAvailable;
    }
}
