/*
 * Favorite select response: a fare difference, removed itinerary ids and a reservation cache key,
 * on top of the favorite base fields. Cloning one yields a details instance without these three
 * members.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public sealed class FavoriteItinerarySelectNativeApiResponse : FavoriteAirItineraryResponseBase, IAirItinerarySelectNativeApiResponse
    {
        public AmountNativeApiModel FareDifference { get; set; }
        public List<string> RemovedItineraryIds { get; set; }
        public string ReservationCacheKey { get; set; }
    }
}
