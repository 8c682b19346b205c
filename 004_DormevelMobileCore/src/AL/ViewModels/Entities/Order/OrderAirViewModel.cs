/*
 * Wraps an order's air part as an original itinerary plus an optional diff and schedule-change
 * markers. When a diff exists, it replaces the original in AirItineraryBest, SectorsBest and
 * GetActiveFlight.
 */
using System.Linq;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extension;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order
{
    public sealed class OrderAirViewModel
    {
        public OrderAirItineraryViewModel AirItinerary { get; set; }

        public OrderAirItineraryViewModel AirItineraryDiff { get; set; }

        public ScheduleChangeTypeEnum ScheduleChangeType { get; set; }

        public bool IsOutdated { get; set; }

        public string OutdatedSectorVirtualId { get; set; }

        [JsonIgnore]
        public bool IsScheduleChange => ScheduleChangeType != ScheduleChangeTypeEnum.Undefined;

        [JsonIgnore]
        public bool IsHasDiff => AirItineraryDiff != null;

        /// <summary>
        /// Returns the virtual id of the sector with the earliest best UTC arrival among the best
        /// itinerary's sectors whose statuses IsOneOf doesn't match against the cancelled,
        /// diverted, landed, estimated-landed and remaining cancellation flags. It returns null
        /// when no sector remains.
        /// </summary>
        public string GetActiveFlight()
        {
            var sector = AirItineraryBest.Legs.SelectMany(leg => leg.Sectors.Where(s => !s.ActualStatuses.IsOneOf(FlightStatusTypeEnum.Canceled | FlightStatusTypeEnum.Diverted | FlightStatusTypeEnum.Landed | FlightStatusTypeEnum.LandedEst | FlightStatusTypeEnum.CanceledByAmadeus)))
                .OrderBy(ar => ar.ArrivalDateBestUtc).ToArray().FirstOrDefault();

            return sector?.SectorVirtualId;
        }

        /// <summary>
        /// The members that flatten sectors need this to be non-null with non-null Legs.
        /// </summary>
        [JsonIgnore]
        public OrderAirItineraryViewModel AirItineraryBest => AirItineraryDiff ?? AirItinerary;

        [JsonIgnore]
        public OrderAirItinerarySectorViewModel[] SectorsBest => AirItineraryBest.Legs.SelectMany(l => l.Sectors).ToArray();

        public override string ToString() => $"Itinerary {AirItinerary}\nItineraryDiff {AirItineraryDiff}";
    }
}
