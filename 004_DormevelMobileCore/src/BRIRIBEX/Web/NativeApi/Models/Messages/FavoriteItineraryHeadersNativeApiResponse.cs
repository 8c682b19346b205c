/*
 * Response wrapping one favorite itinerary header list, which stays null until assigned.
 */
using BRIRIBEX.Web.NativeApi.Models.FavoriteItinerary;

namespace BRIRIBEX.Web.NativeApi.Models.Messages
{
    public class FavoriteItineraryHeadersNativeApiResponse
    {
        public FavoriteItineraryHeaderListNativeApiModel FavoriteItineraries { get; set; }
    }
}
