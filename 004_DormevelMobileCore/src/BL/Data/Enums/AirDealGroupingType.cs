/*
 * Time buckets for grouping deals, from today back to earlier, plus Undefined.
 */
namespace Dormevel.Mobile.Core.BL.Data.Enums
{
    public enum AirDealGroupingType
    {
        Undefined,

        Today,

        Yesterday,

        ThisWeek,

        LastWeek,

        ThisMonth,

        Earlier,
    }
}
