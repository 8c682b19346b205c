/*
 * Request carrying a cache key and an itinerary id, set directly or through the two-argument
 * constructor.
 */
namespace BRIRIBEX.Web.NativeApi.Models.Messages
{
    public class FavoriteItineraryAddNativeApiRequest
    {
        public string CacheKey { get; set; }
        public string ItineraryId { get; set; }

        /// <summary>
        /// The parameterless constructor lets serializers create the object and set the properties
        /// afterwards.
        /// </summary>
        public FavoriteItineraryAddNativeApiRequest()
        {
        }

        public FavoriteItineraryAddNativeApiRequest(string cacheKey, string itineraryId)
        {
            CacheKey = cacheKey;
            ItineraryId = itineraryId;
        }
    }
}
