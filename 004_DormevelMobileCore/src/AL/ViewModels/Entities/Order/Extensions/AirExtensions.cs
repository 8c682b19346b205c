/*
 * Rates how urgent a flight schedule change is for an order's air view model, and marks sectors
 * that were added or removed between the current itinerary and its diff. DetectAmadeusChanges sets
 * AmadeusChangeType on sector objects. GetScheduleChangeType reads that value and compares it with
 * AcknowledgedAmadeusChangeType. Within this class, only DetectAmadeusChanges sets the value, so
 * the cancelled and added checks only fire if detection ran earlier on the same objects.
 */
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Comparers;
using Dormevel.Mobile.Core.BL.Data.Enums;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions
{
    public static class AirExtensions
    {
        public static ScheduleChangeTypeEnum GetScheduleChangeType(this OrderAirViewModel airViewModel)
        {
            if (airViewModel == null || airViewModel.AirItinerary == null)
                return ScheduleChangeTypeEnum.Undefined;
            
            // With no diff, the result is High only when the itinerary is flagged high priority
            // and at least one sector has not approved its schedule change. Otherwise control
            // falls through to Undefined.
            if (airViewModel.AirItineraryDiff == null && airViewModel.AirItinerary.IsHighPriorityScheduleChange)
            {
                var not_approved_sectors = AirItineraryExtensions.ExtractSectors(airViewModel.AirItinerary)
                    .Any(s => !s.State.StatusDetails.IsChangeApproved(FlightStatusTypeEnum.ScheduleChange));
                
                if (not_approved_sectors)
                    return ScheduleChangeTypeEnum.High;
            }
            
            if (airViewModel.AirItineraryDiff != null)
            {
                if (airViewModel.AirItinerary.IsHighPriorityScheduleChange || airViewModel.AirItineraryDiff.IsHighPriorityScheduleChange)
                {
                    // A different number of legs counts as a structural change, so High is
                    // returned before any sector is inspected. For example, two current legs
                    // against three diff legs gives High.
                    if (airViewModel.AirItinerary.Legs.Length != airViewModel.AirItineraryDiff.Legs.Length)
                        return ScheduleChangeTypeEnum.High;

                    var legsIds = airViewModel.AirItinerary.Legs.Select(l => l.LegId).ToArray();
                    var legsIdsDiff = airViewModel.AirItineraryDiff.Legs.Select(ld => ld.LegId).ToArray();
                    // Except yields leg ids that are in the current itinerary but not in the diff.
                    // Because the lengths already match, one new id here also means one diff id
                    // has gone.
                    var newLegs = legsIds.Except(legsIdsDiff);
                    
                    if (newLegs.Any())
                        return ScheduleChangeTypeEnum.High;

                    var sectors = AirItineraryExtensions.ExtractSectors(airViewModel.AirItinerary);
                    var diff = AirItineraryExtensions.ExtractSectors(airViewModel.AirItineraryDiff);

                    // Cancelled sectors are marked on the current itinerary's objects. They count
                    // only while the cancellation has not been acknowledged.
                    if (sectors.Any(s => s.AmadeusChangeType == AmadeusChangeTypeEnum.FlightCanceled
                        && s.AmadeusChangeType != s.AcknowledgedAmadeusChangeType))
                        return ScheduleChangeTypeEnum.High;
                    
                    // Added sectors are marked on the diff's objects, so this check runs against
                    // the diff sectors rather than the current ones.
                    if (diff.Any(s => s.AmadeusChangeType == AmadeusChangeTypeEnum.FlightAdded
                        && s.AmadeusChangeType != s.AcknowledgedAmadeusChangeType))
                        return ScheduleChangeTypeEnum.High;

                    // A high-priority flag with no unacknowledged added or cancelled flight, and
                    // no leg changes, gives Middle.
                    if (airViewModel.AirItinerary.IsHighPriorityScheduleChange || airViewModel.AirItineraryDiff.IsHighPriorityScheduleChange)
                        return ScheduleChangeTypeEnum.Middle;
                    
                    return ScheduleChangeTypeEnum.Low;
                }
            }
            
            return ScheduleChangeTypeEnum.Undefined;
        }

        public static void DetectAmadeusChanges(this OrderAirViewModel airViewModel)
        {
            if (airViewModel.AirItinerary != null && airViewModel.AirItineraryDiff != null)
            {
                // Sectors from every leg are flattened into one array, so matching ignores which
                // leg a sector sits in.
                var sectors = airViewModel.AirItinerary.Legs.SelectMany(s => s.Sectors).ToArray();
                var diff = airViewModel.AirItineraryDiff.Legs.SelectMany(s => s.Sectors).ToArray();

                // Except uses SectorFlightNumberComparer for equality. Current sectors with no
                // match in the diff are marked FlightCanceled in place.
                var cancelled = sectors.Except(diff, new SectorFlightNumberComparer());
                
                foreach (var s in cancelled)
                    s.AmadeusChangeType = AmadeusChangeTypeEnum.FlightCanceled;

                // The reverse direction marks diff sectors that have no match in the current
                // itinerary as FlightAdded. These objects are what GetScheduleChangeType later
                // reads through ExtractSectors.
                var added = diff.Except(sectors, new SectorFlightNumberComparer());
                
                foreach (var s in added)
                    s.AmadeusChangeType = AmadeusChangeTypeEnum.FlightAdded;
            }
        }
    }
}
