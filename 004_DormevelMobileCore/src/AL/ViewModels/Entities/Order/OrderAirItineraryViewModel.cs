/*
 * Holds one air itinerary of an order: record locators, passengers, legs and schedule-change data.
 * The route titles come from extension methods over the legs and, like the issue check, are left
 * out of JSON. ToString serializes the remaining properties to JSON.
 */
using BRIRIBEX.Web.Models.Enums;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order
{
    public sealed class OrderAirItineraryViewModel
    {
        public string ItineraryId { get; set; }

        public string AirlineRecordLocatorsString { get; set; }

        public string[] AirlineRecordLocatorsArray { get; set; }

        public OrderAirItineraryPassengerViewModel[] Passengers { get; set; }

        public OrderAirItineraryLegViewModel[] Legs { get; set; }

        [JsonIgnore]
        public string ItineraryRouteTitle => this.GetRouteTitle();

        [JsonIgnore]
        public string ItineraryShortRouteTitle => this.GetShortRouteTitle();

        public bool IsRoundTrip { get; set; }

        public bool IsHighPriorityScheduleChange { get; set; }

        /// <summary>
        /// True when the alert reason includes any of the misconnection, broken-leg,
        /// leg-geometry-mismatch or excessive-layover flags; other reasons on their own don't
        /// count.
        /// </summary>
        [JsonIgnore]
        public bool IsIssuesWithScheduleChange => ScheduleChangeAlertReason.HasFlag(ScheduleChangeReasonEnum.FlightMisconnection) ||
                                                  ScheduleChangeAlertReason.HasFlag(ScheduleChangeReasonEnum.FlightLegBroken) ||
                                                  ScheduleChangeAlertReason.HasFlag(ScheduleChangeReasonEnum.LegGeometryMismatch) ||
                                                  ScheduleChangeAlertReason.HasFlag(ScheduleChangeReasonEnum.ExcessiveLayover);

        public ScheduleChangeReasonEnum ScheduleChangeAlertReason { get; set; }

        public override string ToString() => JsonConvert.SerializeObject(this);
    }
}
