/*
 * Itinerary signature request whose ToString serializes the runtime object, including any
 * derived-class fields, to JSON.
 */
using Newtonsoft.Json;

namespace BRIRIBEX.Web.NativeApi.Models.Messages
{
    public class FavoriteItineraryDetailsNativeApiRequest
    {
        public string ItinerarySignature { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
