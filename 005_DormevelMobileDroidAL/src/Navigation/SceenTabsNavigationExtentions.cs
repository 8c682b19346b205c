/*
 * Stores a NavigationTab in an Intent as two integer extras, a main tab index and a nested tab
 * index, and rebuilds it from a Bundle, removing both extras so a later read does not navigate
 * again.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Tabs;

namespace Dormevel.Mobile.Droid.AL.Navigation
{
    public static class SceenTabsNavigationExtentions
    {
        /// <summary>
        /// Putting tab in Intent to control necessary Activity
        /// </summary>
        public static void PutTabNavigationToIntent(this Intent intent, NavigationTab tab)
        {
            intent.PutExtra(AppConstants.NavigationExtras.IntentMainTabExtraCode, NavigationTabUtils.GetMainTabIndex(tab.MainNavigationTab));
            intent.PutExtra(AppConstants.NavigationExtras.IntentNestedTabExtraCode, NavigationTabUtils.GetNestedTabIndex(tab.NestedNavigationTab));
        }

        /// <summary>
        /// A bundle with no main tab extra yields main tab 0, because GetInt defaults to 0. A
        /// missing nested extra defaults to -1, which maps to NotSpecified.
        /// </summary>
        public static NavigationTab GetNavigationTab(this Bundle bundle)
        {
            var mainTab = (MainNavigationTab) bundle.GetInt(AppConstants.NavigationExtras.IntentMainTabExtraCode);
            var nestedTab = NestedTabFromIndex(mainTab, bundle.GetInt(AppConstants.NavigationExtras.IntentNestedTabExtraCode, -1));
            if (bundle.ContainsKey(AppConstants.NavigationExtras.IntentMainTabExtraCode))
                bundle.Remove(AppConstants.NavigationExtras.IntentMainTabExtraCode);
            if (bundle.ContainsKey(AppConstants.NavigationExtras.IntentNestedTabExtraCode))
                bundle.Remove(AppConstants.NavigationExtras.IntentNestedTabExtraCode);
            // A NotSpecified nested tab means only the main tab was requested.
            if (nestedTab == NestedNavigationTab.NotSpecified)
                return new NavigationTab(mainTab);
            // The stored nested index is mapped back to the enum within the main tab, because each
            // main tab numbers its nested tabs from 0.
            return new NavigationTab(nestedTab);
        }

        private static NestedNavigationTab NestedTabFromIndex(MainNavigationTab mainTab, int index)
        {
            if (index < 0)
                return NestedNavigationTab.NotSpecified;
            // Example: main tab X with stored index 1 returns the nested enum value whose main tab
            // is X and whose nested index is 1. This search is needed because the per-tab index
            // alone is ambiguous across main tabs.
            foreach (NestedNavigationTab tab in Enum.GetValues(typeof(NestedNavigationTab)))
                if (new NavigationTab(tab).MainNavigationTab == mainTab && NavigationTabUtils.GetNestedTabIndex(tab) == index)
                    return tab;
            // When no nested tab matches, the raw index is cast to the enum as is.
            return (NestedNavigationTab) index;
        }
    }
}
