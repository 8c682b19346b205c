/*
 * Plain mutable sync-dialog state; fields default to zero, null and false.
 */
namespace Dormevel.Mobile.Core.AL.Calendar.Models
{
    public sealed class CalendarSyncInfo
    {
        public int SyncDialogShowTimes;
        public string SyncDialogOrderId;
        public bool IsSyncFailed;
    }
}
