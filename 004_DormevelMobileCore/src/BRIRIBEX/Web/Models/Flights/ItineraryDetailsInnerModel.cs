/*
 * Describes a whole itinerary: its legs, passengers, flags and record locators. Carrier ids,
 * refund and change status and the mock flag are derived from stored data rather than set.
 */
using BRIRIBEX.Web.Models.Enums;
using BRIRIBEX.Web.Models.Users;
using System.Linq;

namespace BRIRIBEX.Web.Models.Flights
{
    public class ItineraryDetailsInnerModel
    {
        public string ItineraryId { get; set; }
        public ItineraryDetailsInnerLegModel[] Legs { get; set; }
        public PassengerModel[] Passengers { get; set; }
        /// <summary>
        /// A leg with null Sectors yields a null array and contributes no carriers.
        /// </summary>
        public string[] FareOwnerCarrierIDs => Legs == null ? null : Legs.SelectMany(l => l.FareOwnerCarrierIDs ?? Enumerable.Empty<string>()).Distinct().ToArray();
        /// <summary>
        /// Only the first passenger's penalty is read. No passengers or no penalty gives false, and
        /// any indicator other than NonRefundable gives true.
        /// </summary>
        public bool IsRefundable => Passengers != null && Passengers.Length > 0 && Passengers[0].Penalty != null && Passengers[0].Penalty.PenIndicator != Web.Models.Flights.RefundIndicator.NonRefundable;
        /// <summary>
        /// Same rule as IsRefundable, using the change indicator: false without a first-passenger
        /// penalty, and true unless it is NonChangeable.
        /// </summary>
        public bool IsChangeable => Passengers != null && Passengers.Length > 0 && Passengers[0].Penalty != null && Passengers[0].Penalty.PenChangeIndicator != Web.Models.Flights.ChangeIndicator.NonChangeable;
        public bool IsRoundTrip { get; set; }
        public ItineraryProperties Properties { get; set; }
        public ItineraryPriceProperties PriceProperties { get; set; }
        public string AirlineRecordLocator { get; set; }
        public string[] AirlineRecordLocators { get; set; }
        public ItnyGeometryType GeometryType { get; set; }
        public bool IsOpenJaw { get; set; }
        /// <summary>
        /// True only when the IsMock bit is set in Properties.
        /// </summary>
        public bool IsMock => Properties.HasFlag(ItineraryProperties.IsMock);
        public ScheduleChangeReasonEnum ScheduleChangeAlertReason { get; set; }
    }
}
