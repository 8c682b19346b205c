/*
 * Request that carries one itinerary signature. ToString serializes the whole object to JSON
 * through Newtonsoft, so a log shows each field by name.
 */
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.ItineraryFavoriting
{
    /// <summary>
    /// BRIRIBEX.WebsiteServices.Models.ItineraryFavoriting.FavoriteAirItineraryDetailsApiRequest 
    /// </summary>
    public class FavoriteAirItineraryDetailsNativeApiRequest
    {
        public string ItinerarySignature { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
