/*
 * Helpers over air itinerary data: null-tolerant checks of a details model's schedule-change
 * state, lookups that find or flatten the sectors nested in an itinerary's legs, and conversion of
 * a sector's ground time to a TimeSpan. The methods share no state and can be called in any order.
 */
using Dormevel.Mobile.Core.BL.Data.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions
{
    public static class AirItineraryExtensions
    {
        /// <summary>
        /// False for a null model; otherwise true only when the IsScheduleChange bit is set in the
        /// model's Properties flags.
        /// </summary>
        public static bool IsHasHighPriorityScheduleChange(this BRIRIBEX.Web.Models.Flights.ItineraryDetailsInnerModel airItineraryModel)
        {
            return airItineraryModel != null && airItineraryModel.Properties.HasFlag(BRIRIBEX.Web.Models.Flights.ItineraryProperties.IsScheduleChange);
        }

        /// <summary>
        /// False for a null model or an UNDEFINED alert reason; any other reason counts as an
        /// issue.
        /// </summary>
        public static bool IsHasIssuesWithScheduleChange(this BRIRIBEX.Web.Models.Flights.ItineraryDetailsInnerModel airItineraryModel)
        {
            return airItineraryModel != null && airItineraryModel.ScheduleChangeAlertReason != BRIRIBEX.Web.Models.Enums.ScheduleChangeReasonEnum.UNDEFINED;
        }



        /// <summary>
        /// Returns the zero-based index of the first leg holding a sector whose id matches ignoring
        /// case, or -1 when none does; a match in the third leg gives 2.
        /// </summary>
        public static int FindSectorLegNumber(this OrderAirItineraryViewModel airItinerary, string sectorId)
        {
            var legNumberWithSectors =
                airItinerary.Legs
                .Select((p, number) => new { number, p.Sectors });

            var sectorWithLegNumber = legNumberWithSectors.FirstOrDefault(p => p.Sectors.Any(s => s.SectorId.Equals(sectorId,System.StringComparison.OrdinalIgnoreCase)));

            if (sectorWithLegNumber != null)
                return sectorWithLegNumber.number;
            else
                return -1;
        }

        /// <summary>
        /// Returns an empty array when the order, its air part, the best itinerary or its legs are
        /// null; otherwise all sectors in leg order, produced lazily by SelectMany.
        /// </summary>
        public static IEnumerable<OrderAirItinerarySectorViewModel> ExtractSectorsFromBest(this OrderViewModel order)
        {
            if (order?.Air?.AirItineraryBest?.Legs == null)
                return new OrderAirItinerarySectorViewModel[0];

            var sectors = order.Air.AirItineraryBest.Legs.SelectMany(l => l.Sectors);

            return sectors;
        }

        public static IEnumerable<OrderAirItinerarySectorViewModel> ExtractSectors(this OrderAirItineraryViewModel itinerary)
        {
            if (itinerary?.Legs == null)
                return new OrderAirItinerarySectorViewModel[0];

            var sectors = itinerary.Legs.SelectMany(l => l.Sectors);

            return sectors;
        }


        /// <summary>
        /// Not an extension method. A null sector or non-positive hours give TimeSpan.Zero; 1.5
        /// hours gives 1 h 30 min.
        /// </summary>
        public static System.TimeSpan TryGetLayoverDurationForSector(OrderAirItinerarySectorViewModel sector)
        {
            if(sector == null)
                return System.TimeSpan.Zero;

            double hours = sector.GroundDurationHours.GetSafe();
            if (hours <= 0)
                return System.TimeSpan.Zero;

            return System.TimeSpan.FromHours(hours);
        }
    }
}
