/*
 * Base of the per-sector flight-status state machine. Reading StatusDetails first lets the current
 * state try to move forward, then backward, by replacing Sector.State; if it moved, the read
 * repeats on the new state until none moves, and then main status, sub-status, most-priority
 * status and pending changes are computed. Statuses are picked by walking weight tables from the
 * highest weight down and taking the first flag present in the given statuses.
 */
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extension;
using System.Collections.Generic;
using Dormevel.Mobile.Core.BL.Data.Models;
using System.Linq;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.States
{
    public abstract class State
    {
        /// <summary>
        /// The sector holds the current state in its State property, and states switch it by
        /// assigning a new state built around the same sector.
        /// </summary>
        protected OrderAirItinerarySectorViewModel Sector;
        protected abstract bool MoveBackward();
        protected abstract bool MoveForward();
        protected abstract Dictionary<int, FlightStatusTypeEnum> SubStatusProirities { get; }
        /// <summary>
        /// Main-status weights shared by all states; a new dictionary is built on each access.
        /// </summary>
        protected virtual Dictionary<int, FlightStatusTypeEnum> StatusProirities => new Dictionary<int, FlightStatusTypeEnum>
        {
                {100, FlightStatusTypeEnum.Canceled },
                {95, FlightStatusTypeEnum.NotOperational },
                {91, FlightStatusTypeEnum.Landed },
                {90, FlightStatusTypeEnum.LandedEst },
                {85, FlightStatusTypeEnum.Redirected},
                {80, FlightStatusTypeEnum.Diverted},
                {66, FlightStatusTypeEnum.GoToGate },
                {65, FlightStatusTypeEnum.CheckIn },
                {61, FlightStatusTypeEnum.EnRoute},
                {60, FlightStatusTypeEnum.EnRouteEst},
                {50, FlightStatusTypeEnum.Scheduled },
                {10, FlightStatusTypeEnum.DataSourceNeeded }
        };
        protected State(OrderAirItinerarySectorViewModel sector)
        {
            Sector = sector;
        }
        bool StateChanged()
        {
            // The || short-circuits, so MoveBackward runs only when MoveForward made no change.
            return MoveForward() || MoveBackward();
        }
        protected virtual StatusDetailModel CalculateStatuses()
        {
            // Calculation order is main, sub, most priority, then pending changes, all from
            // Sector.ActualStatuses.
            var statusDetails = new StatusDetailModel();
            var statuses = Sector.ActualStatuses;
            statusDetails.MainStatus = GetMainStatus(statuses);
            statusDetails.SubStatus = GetSubStatus(statuses);
            statusDetails.MostPriorityStatus = GetMostPriority(statuses);
            statusDetails.PendingChanges = GetPendingChanges(statuses);
            return statusDetails;
        }
        protected virtual FlightStatusTypeEnum GetMostPriority(FlightStatusTypeEnum statuses)
        {
            // Union compares whole key/value pairs, so both tables are merged and walked by
            // weight: with EnRoute (61) and a sub-status weighted 71 both set, the sub-status is
            // returned.
            var allStatuses = StatusProirities.Union(SubStatusProirities).OrderByDescending(p => p.Key);
            foreach (var statusKeyValue in allStatuses)
            {
                if (statuses.HasFlag(statusKeyValue.Value))
                {
                    return statusKeyValue.Value;
                }
            }
            return FlightStatusTypeEnum.None;
        }
        protected virtual FlightStatusTypeEnum GetMainStatus(FlightStatusTypeEnum statuses)
        {
            foreach (var statusKeyValue in StatusProirities.OrderByDescending(k => k.Key))
            {
                if (statuses.HasFlag(statusKeyValue.Value))
                {
                    return statusKeyValue.Value;
                }
            }
            // With no main status matching, Scheduled is reported rather than None.
            return FlightStatusTypeEnum.Scheduled;
        }
        protected virtual FlightStatusTypeEnum GetSubStatus(FlightStatusTypeEnum statuses)
        {
            // The sub-status table is walked only when IsOneOf holds for the statuses and
            // SubStatuses; otherwise None is returned.
            if (statuses.IsOneOf(FlightStatusTypeEnum.SubStatuses))
            {
                foreach (var statusKeyValue in SubStatusProirities.OrderByDescending(k => k.Key))
                {
                    if (statuses.HasFlag(statusKeyValue.Value))
                    {
                        return statusKeyValue.Value;
                    }
                }
            }
            return FlightStatusTypeEnum.None;
        }
        protected virtual FlightStatusTypeEnum GetPendingChanges(FlightStatusTypeEnum statuses)
        {
            // ApproveRequired is toggled by the locally approved changes, intersected with the
            // statuses, and ArrivalAdvance is unset, so ArrivalAdvance is never reported as
            // pending.
            return FlightStatusTypeEnum.ApproveRequired.Toggle(Sector.LocalApprovedChanges).IntersectWith(statuses).Unset(FlightStatusTypeEnum.ArrivalAdvance);
        }
        protected virtual bool HasImmutableSatuses(FlightStatusTypeEnum statuses)
        {
            // Canceled and Diverted are the statuses that subclasses keep reporting through the
            // base ranking.
            return statuses.IsOneOf(FlightStatusTypeEnum.Canceled | FlightStatusTypeEnum.Diverted);
        }
        public StatusDetailModel StatusDetails
        {
            get
            {
                // A transition recurses into the new state's StatusDetails, so several moves can
                // happen in one read.
                if (StateChanged())
                {
                    return Sector.State.StatusDetails;
                }
                else
                {
                    return CalculateStatuses();
                }
            }
        }
        /// <summary>
        /// Same walk as GetMostPriority but returns the weight, or 0 when no flag matches.
        /// </summary>
        public virtual int GetMostPriorityWeight(FlightStatusTypeEnum statuses)
        {
            var allStatuses = StatusProirities.Union(SubStatusProirities).OrderByDescending(p => p.Key);
            foreach (var statusKeyValue in allStatuses)
            {
                if (statuses.HasFlag(statusKeyValue.Value))
                {
                    return statusKeyValue.Key;
                }
            }
            return 0;
        }
    }
}
