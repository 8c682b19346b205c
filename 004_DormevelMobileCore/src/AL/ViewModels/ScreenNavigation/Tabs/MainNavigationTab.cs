/*
 * Main tabs. NotSpecified is -1, so zero is Search.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Tabs
{
    public enum MainNavigationTab
    {
        NotSpecified = -1,

        Search = 0,

        Alerts = 1,

        Favorites = 2,

        MyTrips = 3
    }
}
