/*
 * Nested tabs, each tagged with its main tab and its index within that tab. The enum value differs
 * from the tab index for Favorites, 4 against 0, and for MySearches, 5 against 1.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Tabs
{
    public enum NestedNavigationTab
    {
        NotSpecified = -1,

        [MainTab(MainNavigationTab.MyTrips)]
        [TabIndex(0)] TripsUpcoming = 0,

        [MainTab(MainNavigationTab.MyTrips)]
        [TabIndex(1)] TripsShared = 1,

        [MainTab(MainNavigationTab.MyTrips)]
        [TabIndex(2)] TripsPast = 2,

        [MainTab(MainNavigationTab.MyTrips)]
        [TabIndex(3)] Canceled = 3,

        [MainTab(MainNavigationTab.Favorites)]
        [TabIndex(0)] Favorites = 4,

        [MainTab(MainNavigationTab.Favorites)]
        [TabIndex(1)] MySearches = 5,

        /// <summary>
        /// Vaccination carries neither a main tab attribute nor an index attribute.
        /// </summary>
        Vaccination = 6
    }
}
