/*
 * Select response: the proceed fields plus the ids of removed itineraries and a reservation cache
 * key.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public class AirItinerarySelectNativeApiResponse : AirItineraryProceedResponseBase, IAirItinerarySelectNativeApiResponse
    {
        public List<string> RemovedItineraryIds { get; set; }
        public string ReservationCacheKey { get; set; }
    }
}
