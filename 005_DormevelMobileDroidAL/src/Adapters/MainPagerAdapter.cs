/*
 * Supplies the four main tabs to a pager and wraps each tab's page fragment in a HostFragment.
 * Created fragments are remembered by position through weak references, so GetFragment can return
 * a live one without keeping it alive. GetItem checks this cache first, builds a fragment on a
 * miss and stores it. DestroyItem drops the entry after the base teardown. SaveState returns null,
 * so no adapter state is saved.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Tabs;
using Dormevel.Mobile.Droid.AL.Adapters.Common;
using Dormevel.Mobile.Droid.AL.Fragments;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Java.Lang;

namespace Dormevel.Mobile.Droid.AL.Adapters
{
    public class MainPagerAdapter : HostingPagerAdapter, IAdapterFragmentRetriever
    {
        /// <summary>
        /// Maps position to fragment. Because the references are weak, an entry can outlive its
        /// fragment once the pager releases it, and both lookups treat a collected target as a
        /// miss.
        /// </summary>
        private readonly Dictionary<int, WeakReference<Fragment>> _fragmentsCash;

        public override int Count => 4;

        public MainPagerAdapter(FragmentManager fm) : base(fm)
        {
            _fragmentsCash = new Dictionary<int, WeakReference<Fragment>>();
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            base.DestroyItem(container, position, @object);
            _fragmentsCash.Remove(position);
        }

        public override Fragment GetItem(int position)
        {
            // A hit returns the same instance for as long as it is alive, so repeated calls for
            // one position do not rebuild the page.
            if (_fragmentsCash.TryGetValue(position, out var weakRef) && weakRef.TryGetTarget(out var fragment))
                return fragment;

            // Positions 0 to 3 map to Search, Alerts, Favorites and MyTrips. Any other position
            // yields null, but Count keeps the pager inside 0 to 3.
            Fragment fr = position switch
            {
                var i when i == 0 => HostFragment.NewInstance(PageFragmentResolver(new MainTab(MainNavigationTab.Search))),
                var i when i == 1 => HostFragment.NewInstance(PageFragmentResolver(new MainTab(MainNavigationTab.Alerts))),
                var i when i == 2 => HostFragment.NewInstance(PageFragmentResolver(new MainTab(MainNavigationTab.Favorites))),
                var i when i == 3 => HostFragment.NewInstance(PageFragmentResolver(new MainTab(MainNavigationTab.MyTrips))),
                _ => default
            };
            
            _fragmentsCash[position] = new WeakReference<Fragment>(fr);
            return fr;
        }

        /// <summary>
        /// Returning null hands no adapter state back for restoring.
        /// </summary>
        public override IParcelable SaveState()
        {
            return default;
        }

        /// <summary>
        /// Returns only fragments that GetItem already made and that have not been destroyed or
        /// collected. It never creates one, so callers must handle null.
        /// </summary>
        public Fragment GetFragment(int position)
        {
            if (_fragmentsCash.TryGetValue(position, out var weakRef) && weakRef.TryGetTarget(out var fragment))
                return fragment;

            return null;
        }
    }
}
