/*
 * Response for one leg: the leg's state, the itinerary holding it and a time-to-live span.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using System;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public class AirFlightLegDetailsNativeApiResponse
    {
        public AirFlightLegState State { get; set; }
        public AirItineraryNativeApiModel AirItinerary { get; set; }
        public TimeSpan Ttl { get; set; }
    }


}
