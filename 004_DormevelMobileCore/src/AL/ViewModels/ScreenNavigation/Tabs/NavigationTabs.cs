/*
 * Describes tab positions in the main navigation and converts between tab enums, indexes and the
 * main tab that owns a nested tab. Nested tabs are linked to their main tab and their index
 * through MainTabAttribute and TabIndexAttribute on the NestedNavigationTab members, read via
 * EnumAttributeCacher. Main tabs use their enum value as their index.
 */
using System;

using Dormevel.Mobile.Core.Utils;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Tabs
{
    public class ScreenNavigationEventArgs : EventArgs
    {
        public NavigationTab TabNavigation { get; }

        public ScreenNavigationEventArgs(NavigationTab navigation)
        {
            this.TabNavigation = navigation;
        }
    }

    public class NavigationTab
    {
        public MainNavigationTab MainNavigationTab { get; }

        public NestedNavigationTab NestedNavigationTab { get; }

        public NavigationTab(MainNavigationTab mainNavTab)
        {
            this.MainNavigationTab = mainNavTab;
            this.NestedNavigationTab = NestedNavigationTab.NotSpecified;
        }

        /// <summary>
        /// The main tab is derived from the nested tab's MainTabAttribute, so a nested tab without
        /// that attribute yields NotSpecified.
        /// </summary>
        public NavigationTab(NestedNavigationTab nestedNavTab)
        {
            this.NestedNavigationTab = nestedNavTab;
            this.MainNavigationTab = this.NestedNavigationTab.GetMainTabByNested();
        }
    }

    internal class MainTabAttribute : Attribute
    {
        public MainNavigationTab MainTab { get; }

        public MainTabAttribute(MainNavigationTab mainTab)
        {
            this.MainTab = mainTab;
        }
    }

    internal class TabIndexAttribute : Attribute
    {
        public int Index { get; }

        public TabIndexAttribute(int index)
        {
            this.Index = index;
        }
    }

    public static class NavigationTabUtils
    {
        /// <summary>
        /// Example: an index equal to a defined member's value returns that member; any other index
        /// returns NotSpecified instead of an out-of-range cast.
        /// </summary>
        public static MainNavigationTab GetMainTabByIndex(this int zeroBasedIndex)
        {
            MainNavigationTab mainTab = MainNavigationTab.NotSpecified;

            if (Enum.IsDefined(typeof(MainNavigationTab), zeroBasedIndex))
            {
                mainTab = (MainNavigationTab)zeroBasedIndex;
            }

            return mainTab;
        }

        /// <summary>
        /// Inverse of GetMainTabByIndex for defined members.
        /// </summary>
        public static int GetMainTabIndex(this MainNavigationTab mainTab)
        {
            return (int)mainTab;
        }

        public static int GetNestedTabIndex(this NestedNavigationTab navigationTab)
        {
            // -1 signals that the nested tab has no TabIndexAttribute.
            int index = -1;

            TabIndexAttribute tabIndexAttribute = EnumAttributeCacher.Instance.Get<NestedNavigationTab, TabIndexAttribute>(navigationTab);
            if (tabIndexAttribute != null)
            {
                index = tabIndexAttribute.Index;
            }

            return index;
        }

        internal static MainNavigationTab GetMainTabByNested(this NestedNavigationTab nestedTab)
        {
            MainNavigationTab mainTab = MainNavigationTab.NotSpecified;

            MainTabAttribute mainTabAttr = EnumAttributeCacher.Instance.Get<NestedNavigationTab, MainTabAttribute>(nestedTab);
            if (mainTabAttr != null)
            {
                mainTab = mainTabAttr.MainTab;
            }

            return mainTab;
        }

        /// <summary>
        /// True when a main tab is set and no nested tab is, as for a NavigationTab built from a
        /// main tab other than NotSpecified.
        /// </summary>
        public static bool IsRootTab(this NavigationTab tab)
        {
            return tab.MainNavigationTab != MainNavigationTab.NotSpecified
                    && tab.NestedNavigationTab == NestedNavigationTab.NotSpecified;
        }
    }
}
