/*
 * Groups the flight status values for one item and derives whether changes are pending and whether
 * a given status is free of pending change.
 */
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extension;

namespace Dormevel.Mobile.Core.BL.Data.Models
{
    public class StatusDetailModel
    {
        public FlightStatusTypeEnum MostPriorityStatus { get; set; }

        public FlightStatusTypeEnum MainStatus { get; set; }

        public FlightStatusTypeEnum SubStatus { get; set; }

        public FlightStatusTypeEnum PendingChanges { get; set; }

        /// <summary>
        /// True whenever PendingChanges is anything the IsNone extension does not treat as none.
        /// </summary>
        public bool HasPendingChanges => !PendingChanges.IsNone();

        /// <summary>
        /// Returns false when statusToCheck is among PendingChanges according to IsOneOf, and true
        /// otherwise.
        /// </summary>
        public bool IsChangeApproved(FlightStatusTypeEnum statusToCheck) => !statusToCheck.IsOneOf(PendingChanges);

        public override string ToString()
        {
            return $"[StatusDetailModel: MostPriorityStatus={MostPriorityStatus}, MainStatus={MainStatus}, SubStatus={SubStatus}, PendingChanges={PendingChanges}, HasPendingChanges={HasPendingChanges}]";
        }
    }
}
