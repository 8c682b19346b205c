/*
 * Maps a zero-based bottom-bar position to the resource id of its menu item. Positions 0 to 4 run
 * in order: search, feed, favorites, my trips, more.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens;

namespace Dormevel.Mobile.Droid.AL.Fragments.Main
{
    public static class BottomMenuItemsMapper
    {
        public static int GetIdByIndex(this int index)
        {
            switch(index)
            {
                case 0:
                    return Resource.Id.toolbarSearchIcon;
                case 1:
                    return Resource.Id.toolbarFeedIcon;
                case 2:
                    return Resource.Id.toolbarFavoritesIcon;
                case 3:
                    return Resource.Id.toolbarMyTripsIcon;
                case 4:
                    return Resource.Id.toolbarMoreIcon;
                // Any position outside 0 to 4, including negative ones, falls back to the search
                // item instead of failing.
                default:
                    return Resource.Id.toolbarSearchIcon;
            }
        }
    }
}
