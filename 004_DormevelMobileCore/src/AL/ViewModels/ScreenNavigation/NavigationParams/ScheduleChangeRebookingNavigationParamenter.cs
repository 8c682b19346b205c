
/*
 * Holds the order ID for the schedule-change rebooking screen.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams
{
    public sealed class ScheduleChangeRebookingNavigationParamenter
    {
        public string OrderId { get; set; }
    }
}
