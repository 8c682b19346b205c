/*
 * Select response that adds the IDs of removed itineraries and a reservation cache key to the fare
 * difference.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public interface IAirItinerarySelectNativeApiResponse : IAirItineraryProceedResponse
    {
        List<string> RemovedItineraryIds { get; set; }
        string ReservationCacheKey { get; set; }
    }
}
