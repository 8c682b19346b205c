/*
 * Describes one leg of an itinerary: stop count, travel time, end locations and carriers, together
 * with its sectors. Its departure and arrival times come from the first and last sectors'
 * best-known times.
 */
using System.Linq;
using System;

namespace BRIRIBEX.Web.Models.Flights
{
    public class ItineraryDetailsInnerLegModel
    {
        public string LegId { get; set; }
        public string TimeStopDiff { get; set; }
        public int NumberOfStops { get; set; }
        public string TotalTravelTime { get; set; }
        public double TravelDurationHours { get; set; }
        /// <summary>
        /// DateTime.MinValue when Sectors is null or empty. Otherwise it is the first sector's
        /// operational departure if known, else its scheduled date.
        /// </summary>
        public DateTime DepartureDateTime => Sectors?.FirstOrDefault()?.DepartureBest ?? DateTime.MinValue;
        /// <summary>
        /// Same rule at the other end: the last sector's best arrival, or MinValue when there are
        /// no sectors.
        /// </summary>
        public DateTime ArrivalDateTime => Sectors?.LastOrDefault()?.ArrivalBest ?? DateTime.MinValue;
        public GeoLocationAirportModel DepartureLocation { get; set; }
        public GeoLocationAirportModel ArrivalLocation { get; set; }
        public string MarketingCarrierId { get; set; }
        /// <summary>
        /// It will be set with PrimaryFareOwner value in case fare was applied (if air transportation contains eligible sectors)
        /// </summary>
        public string PrimaryFareOwnerID { get; set; }
        /// <summary>
        /// Null when Sectors is null. Otherwise it lists each distinct fare owner id in sector
        /// order, so X1, X1, Y2 gives X1, Y2. Sectors without a fare owner add a single null entry.
        /// </summary>
        public string[] FareOwnerCarrierIDs => Sectors == null ? null : Sectors.Select(s => s.FareOwnerCarrierID).Distinct().ToArray();

        public ItineraryDetailsInnerSectorModel[] Sectors { get; set; }
    }
}
