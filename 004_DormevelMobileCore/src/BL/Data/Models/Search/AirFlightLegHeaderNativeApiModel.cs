/*
 * Summary of one flight leg: a signature string, departure and arrival times and location ids,
 * total travel time in hours, its stops and its amenities. It holds data only, so nothing here
 * builds the signature or checks that arrival comes after departure.
 */
using BRIRIBEX.Web.Models.Amenities;
using System;
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public class AirFlightLegHeaderNativeApiModel
    {
        public string Signature { get; set; }
        public DateTime DepartureDate { get; set; }
        public DateTime ArrivalDate { get; set; }
        public string DepartureLocationId { get; set; }
        public string ArrivalLocationId { get; set; }
        public double TravelDurationHours {  get; set;  }
        public IList<StopInfoSearchNativeApiModel> Stops { get; set; }
        public AmenitiesNativeApiResponse Amenities { get; set; }
    }
}
