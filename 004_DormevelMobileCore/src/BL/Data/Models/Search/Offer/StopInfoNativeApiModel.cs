/*
 * A stop within a sector: its location, its duration in hours and the arrival and departure times
 * there.
 */
using System;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public sealed class StopInfoNativeApiModel
    {
        public GeoLocationNativeApiModel Location { get; set; }    
        public double DurationHours { get; set; }
        public DateTime DepartureDate { get; set; }
        public DateTime ArrivalDate { get; set; }
    }
}
