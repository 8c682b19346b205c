/*
 * Pairs an itinerary id with the integer id of its group.
 */
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public class AirItineraryGroupSearchNativeApiModel
    {
        public string ItineraryId { get; set; }
        public int GroupId { get; set; }
    }
}
