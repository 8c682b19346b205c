/*
 * Stop counts: nonstop, one stop, or two stops and more.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels
{
    public enum StopType
    {
        NonStop,
        OneStop,
        TwoStopsAndMore
    }
}
