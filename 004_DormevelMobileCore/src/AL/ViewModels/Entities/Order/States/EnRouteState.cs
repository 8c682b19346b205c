/*
 * Flight-status state for a sector in the air: it moves forward to landed when GetIsLanded reports
 * so, and back to before departure only for an estimated en-route reading whose departure is still
 * in the future. Pending departure changes are dropped here, and its sub-status weights rank
 * arrival changes above departure changes.
 */
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extension;
using System;
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.States
{
    public class EnRouteState : State
    {
        protected override Dictionary<int, FlightStatusTypeEnum> SubStatusProirities => GetSubStatusProirities();
        public EnRouteState(OrderAirItinerarySectorViewModel sector) : base(sector){ }
        protected override bool MoveBackward()
        {
            // The future-departure check uses DateTime.UtcNow.
            if(Sector.DepartureDateBestUtc > DateTime.UtcNow)
            {
                Sector.GetIsEnRoute(out var isEstimated);
                // An en-route status that is not an estimate keeps the sector en route even with a
                // future departure time.
                if (!isEstimated)
                {
                    return false;
                }
                Sector.State = new BeforeDepartureState(Sector);
                return true;
            }
            return false;
        }

        protected override bool MoveForward()
        {
            if (Sector.GetIsLanded(out var isEstimated))
            {
                Sector.State = new LandedState(Sector);
                return true;
            }
            return false;
        }

        protected override FlightStatusTypeEnum GetPendingChanges(FlightStatusTypeEnum statuses)
        {
             // Departure changes are removed from the pending set once the flight is en route.
             return base.GetPendingChanges(statuses).Unset(FlightStatusTypeEnum.DepartureChanges);
        }
        private Dictionary<int, FlightStatusTypeEnum> GetSubStatusProirities()
        {
            var pendingChanges = GetPendingChanges(Sector.ActualStatuses);
            // This mirrors the before-departure table with arrival and departure swapped: a
            // pending ArrivalDelay weighs 71 and an unpending one 59.
            return new Dictionary<int, FlightStatusTypeEnum>
            {
                {81, FlightStatusTypeEnum.ScheduleChange },
                {FlightStatusTypeEnum.ArrivalDelay.IsOneOf(pendingChanges) ? 71 : 59, FlightStatusTypeEnum.ArrivalDelay },
                {FlightStatusTypeEnum.ArrivalAdvance.IsOneOf(pendingChanges) ? 70 : 58, FlightStatusTypeEnum.ArrivalAdvance},
                {FlightStatusTypeEnum.DepartureDelay.IsOneOf(pendingChanges) ? 56 : 52, FlightStatusTypeEnum.DepartureDelay},
                {FlightStatusTypeEnum.DepartureAdvance.IsOneOf(pendingChanges) ? 55 : 51, FlightStatusTypeEnum.DepartureAdvance}
            };
        }
    }
}
