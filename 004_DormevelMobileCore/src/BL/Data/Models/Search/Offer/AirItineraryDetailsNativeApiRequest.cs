/*
 * Asks for one itinerary's details by id and cache key. ToString returns the request's JSON form.
 */
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public sealed class AirItineraryDetailsNativeApiRequest
    {
        public string Id { get; set; }
        public string CacheKey { get; set; }

        public override string ToString() => JsonConvert.SerializeObject(this);
    }
}
