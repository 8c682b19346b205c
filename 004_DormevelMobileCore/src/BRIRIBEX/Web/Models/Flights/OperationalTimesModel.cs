/*
 * Holds the actual, estimated and scheduled departure and arrival times of a flight, each in local
 * and UTC form, and derives a best value for each of the four pairs. A best value is the actual
 * time if present, else the estimated, else the scheduled, else null.
 */
using System;
using Newtonsoft.Json;

namespace BRIRIBEX.Web.Models.Flights
{
    public class OperationalTimesModel
    {
        public DateTime? ActualArrival { get; set; }
        public DateTime? ActualArrivalUtc { get; set; }
        public DateTime? ActualDeparture { get; set; }
        public DateTime? ActualDepartureUtc { get; set; }
        [JsonIgnore]
        public DateTime? ArrivalBest => ActualArrival ?? EstimatedArrival ?? ScheduledArrival;
        [JsonIgnore]
        public DateTime? ArrivalBestUtc => ActualArrivalUtc ?? EstimatedArrivalUtc ?? ScheduledArrivalUtc;
        [JsonIgnore]
        public DateTime? DepartureBest => ActualDeparture ?? EstimatedDeparture ?? ScheduledDeparture;
        [JsonIgnore]
        public DateTime? DepartureBestUtc => ActualDepartureUtc ?? EstimatedDepartureUtc ?? ScheduledDepartureUtc;
        public DateTime? EstimatedArrival { get; set; }
        public DateTime? EstimatedArrivalUtc { get; set; }
        public DateTime? EstimatedDeparture { get; set; }
        public DateTime? EstimatedDepartureUtc { get; set; }
        public DateTime? ScheduledArrival { get; set; }
        public DateTime? ScheduledArrivalUtc { get; set; }
        public DateTime? ScheduledDeparture { get; set; }
        public DateTime? ScheduledDepartureUtc { get; set; }
    }
}
