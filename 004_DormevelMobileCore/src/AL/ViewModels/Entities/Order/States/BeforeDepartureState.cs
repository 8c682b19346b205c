/*
 * Flight-status state for a sector that has not yet departed: it can only move forward, either to
 * en route or straight to landed. Its sub-status weights rank pending departure changes above
 * pending arrival changes and are rebuilt on every read from the sector's current statuses.
 */
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extension;
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.Utils;
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.States
{
    public class BeforeDepartureState : State
    {
        /// <summary>
        /// Expression-bodied, so each access recomputes the weights from Sector.ActualStatuses and
        /// the local approvals.
        /// </summary>
        protected override Dictionary<int, FlightStatusTypeEnum> SubStatusProirities => GetSubStatusProirities();
        public BeforeDepartureState(OrderAirItinerarySectorViewModel sector) : base(sector) { }
        protected override bool MoveBackward()
        {
            // This is the first state, so there is nothing to fall back to.
            return false;
        }

        protected override bool MoveForward()
        {
            // When the best departure time is later than the best arrival time, no transition is
            // made.
            if(Sector.DepartureDateBestUtc > Sector.ArrivalDateBestUtc)
            {
                return false;
            }
            if (Sector.GetIsEnRoute(out var isEstimate))
            {
                Sector.State = new EnRouteState(Sector);
                return true;
            }
            else if (Sector.ArrivalDateBestUtc <= SystemTime.UtcNow)
            {
                Sector.State = new LandedState(Sector);
                return true;
            }
            return false;
        }
        protected override FlightStatusTypeEnum GetPendingChanges(FlightStatusTypeEnum statuses)
        {
            // Once departure changes are approved locally, pending arrival changes are also
            // dropped.
            if (Sector.LocalApprovedChanges.IsOneOf(FlightStatusTypeEnum.DepartureChanges))
            {
                return base.GetPendingChanges(statuses).Unset(FlightStatusTypeEnum.ArrivalChanges);
            }
            else
            {
                return base.GetPendingChanges(statuses);
            }
        }

        private Dictionary<int, FlightStatusTypeEnum> GetSubStatusProirities()
        {
            var pendingChanges = GetPendingChanges(Sector.ActualStatuses);
            // A pending change gets the higher weight: a pending DepartureDelay is 71, which beats
            // EnRoute at 61 in GetMostPriority, while an unpending one is 59 and loses to
            // EnRouteEst at 60.
            return new Dictionary<int, FlightStatusTypeEnum>
            {
                {81, FlightStatusTypeEnum.ScheduleChange },
                {FlightStatusTypeEnum.DepartureDelay.IsOneOf(pendingChanges) ? 71 : 59, FlightStatusTypeEnum.DepartureDelay },
                {FlightStatusTypeEnum.DepartureAdvance.IsOneOf(pendingChanges) ? 70 : 58, FlightStatusTypeEnum.DepartureAdvance},
                {FlightStatusTypeEnum.ArrivalDelay.IsOneOf(pendingChanges) ? 56 : 52, FlightStatusTypeEnum.ArrivalDelay},
                {FlightStatusTypeEnum.ArrivalAdvance.IsOneOf(pendingChanges) ? 55 : 51, FlightStatusTypeEnum.ArrivalAdvance}
            };
        }
    }
}
