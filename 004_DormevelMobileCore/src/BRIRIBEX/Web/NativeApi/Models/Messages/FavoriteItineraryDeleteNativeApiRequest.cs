/*
 * Request carrying one itinerary signature.
 */
namespace BRIRIBEX.Web.NativeApi.Models.Messages
{
    public class FavoriteItineraryDeleteNativeApiRequest
    {
        public string ItinerarySignature { get; set; }

        /// <summary>
        /// The empty constructor lets serializers create the object before setting
        /// ItinerarySignature.
        /// </summary>
        public FavoriteItineraryDeleteNativeApiRequest()
        {
        }

        public FavoriteItineraryDeleteNativeApiRequest(string itinerarySignature)
        {
            ItinerarySignature = itinerarySignature;
        }
    }
}
