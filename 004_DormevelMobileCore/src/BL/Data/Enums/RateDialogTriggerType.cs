/*
 * Events that can trigger the rating dialog, with None as zero and explicit values.
 */
namespace Dormevel.Mobile.Core.BL.Data.Enums
{
    public enum RateDialogTriggerType
    {
        None = 0,

        LegLanded = 1,

        ReviewPassed = 2,

        DayBeforeNotification = 3,

        Performed2ndSearch = 4,

        Client = 5,
    }
}
