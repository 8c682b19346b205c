/*
 * Final flight-status state for a landed sector; it only moves back to en route when GetIsLanded
 * stops reporting a landing. Until TimeAfterLanding reaches the configured clearing time it
 * reports like the base state; after that, sub-status and pending changes become None, and main
 * and most-priority status collapse to Landed or LandedEst unless the statuses include Canceled or
 * Diverted.
 */
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extension;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Linq;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.States
{
    public class LandedState : State
    {
        TimeSpan _timeToClearStatuses = GlobalConstants.FlightSpecific.TimeToClearStatuses;
        protected override Dictionary<int, FlightStatusTypeEnum> SubStatusProirities => _subStatusProirities;
        /// <summary>
        /// Fixed weights, built once per state object; arrival changes always take the higher
        /// values here.
        /// </summary>
        Dictionary<int, FlightStatusTypeEnum> _subStatusProirities = new Dictionary<int, FlightStatusTypeEnum>
        {
                {81, FlightStatusTypeEnum.ScheduleChange },
                {71, FlightStatusTypeEnum.ArrivalDelay },
                {70, FlightStatusTypeEnum.ArrivalAdvance},
                {56, FlightStatusTypeEnum.DepartureDelay},
                {55, FlightStatusTypeEnum.DepartureAdvance}
        };
        public LandedState(OrderAirItinerarySectorViewModel sector) : base(sector){ }
        protected override bool MoveBackward()
        {
            var isLanded = Sector.GetIsLanded(out _);
            if (isLanded)
            {
                return false;
            }
            Sector.State = new EnRouteState(Sector);
            return true;
        }
        protected override bool MoveForward()
        {
            // Landed is the last state, so there is nothing further to move to.
            return false;
        }
        protected override FlightStatusTypeEnum GetMostPriority(FlightStatusTypeEnum statuses)
        {
            // Before the timeout, or with Canceled or Diverted present, the base ranking applies,
            // so those statuses are not hidden by the collapse to Landed.
            if (!IsStatusesTimeOut() || HasImmutableSatuses(statuses))
            {
                return base.GetMostPriority(statuses);
            }
            // After the timeout, an actual Landed flag wins; otherwise LandedEst is reported even
            // when that flag is absent.
            if (statuses.Contains(FlightStatusTypeEnum.Landed))
            {
                return FlightStatusTypeEnum.Landed;
            }
            return FlightStatusTypeEnum.LandedEst;
        }
        protected override FlightStatusTypeEnum GetMainStatus(FlightStatusTypeEnum statuses)
        {
            if (!IsStatusesTimeOut() || HasImmutableSatuses(statuses))
            {
                return base.GetMainStatus(statuses);
            }
            if (statuses.Contains(FlightStatusTypeEnum.Landed))
            {
                return FlightStatusTypeEnum.Landed;
            }
            return FlightStatusTypeEnum.LandedEst;
        }

        protected override FlightStatusTypeEnum GetSubStatus(FlightStatusTypeEnum statuses)
        {
            // No immutable-status check here: after the timeout the sub-status is cleared even for
            // canceled or diverted flights.
            if (IsStatusesTimeOut())
            {
                return FlightStatusTypeEnum.None;
            }
            return base.GetSubStatus(statuses);
        }

        protected override FlightStatusTypeEnum GetPendingChanges(FlightStatusTypeEnum statuses)
        {
            if (IsStatusesTimeOut())
            {
                return FlightStatusTypeEnum.None;
            }
            return base.GetPendingChanges(statuses).Unset(FlightStatusTypeEnum.DepartureChanges);
        }
        /// <summary>
        /// True once the time since landing is at or above _timeToClearStatuses, e.g. equal to it
        /// already counts.
        /// </summary>
        private bool IsStatusesTimeOut()
        {
            return Sector.TimeAfterLanding >= _timeToClearStatuses;
        }
    }
}
