/*
 * Favorite details response with nothing beyond the favorite base.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public sealed class FavoriteItineraryDetailsNativeApiResponse : FavoriteAirItineraryResponseBase
    {
    }
}
