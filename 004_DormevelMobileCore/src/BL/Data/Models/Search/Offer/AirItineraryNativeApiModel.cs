/*
 * A priced itinerary: an integer value, its legs and passengers, and a public list of tags that
 * carry nullable int values.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public sealed class AirItineraryNativeApiModel
    {
        public int Value { get; set; }
        public AirFlightLegNativeApiModel[] Legs { get; set; }
        public List<ItineraryTag<int?>> Tags;
        public AirPassengerNativeApiModel[] Passengers { get; set; }
    } 
}
