/*
 * Base activity for screens that show their pages in a ViewPager backed by a
 * FragmentStatePagerAdapter; subclasses assign both fields, which start out null. The page methods
 * ask the adapter for the fragment at an index and, when it is a HostFragment, act on the fragment
 * nested inside it, so adapter-based calls need PagerAdapter set first.
 */
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Navigation.Contracts;

namespace Dormevel.Mobile.Droid.AL.Screens
{
    [Activity]
    public class BasePagedActivity : BaseActivity, IPageContentActivator, IPageSelector
    {
        protected ViewPager ViewPager = null;
        protected FragmentStatePagerAdapter PagerAdapter = null;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public void ReplaceContentInPage(int pageIndex, Fragment fragment)
        {
            if (PagerAdapter.GetItem(pageIndex) is HostFragment hostFragment)
            {
                hostFragment.ReplaceFragment(fragment, false, false);
            }
        }

        /// <summary>
        /// Returns -1 when no ViewPager has been assigned, so callers can tell that case apart from
        /// page 0.
        /// </summary>
        public int GetCurrentPageIndex()
        {
            var currentPageIndex = -1;
            if (ViewPager != null)
                currentPageIndex = ViewPager.CurrentItem;
            return currentPageIndex;
        }

        /// <summary>
        /// Returns null when the page at that index is not a HostFragment.
        /// </summary>
        public Fragment GetCurrentPageFragment(int pageIndex)
        {
            Fragment fragment = null;
            if (PagerAdapter.GetItem(pageIndex) is HostFragment hostFragment)
            {
                return hostFragment.NestedFragment;
            }
            return fragment;
        }

        /// <summary>
        /// With a Count of 3, only the indices 0, 1 and 2 pass.
        /// </summary>
        protected bool IsValidTabZeroBasedIndex(int index) => index >= 0 && index < PagerAdapter.Count;

        /// <summary>
        /// A missing pager or an out-of-range index is ignored without error; otherwise the pager
        /// scrolls to the page with animation.
        /// </summary>
        public void SelectPage(int pageIndex, bool avoidQuickFingersCheck = false)
        {
            if (ViewPager != null && IsValidTabZeroBasedIndex(pageIndex))
                ViewPager.SetCurrentItem(pageIndex, true);
        }
    }
}
