/*
 * Six day-time buckets, ordered from EarlyMorning through Night.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels
{
    public enum DayTimeType
    {
        EarlyMorning,
        Morning,
        Noon,
        AfterNoon,
        Evening,
        Night
    }
}
