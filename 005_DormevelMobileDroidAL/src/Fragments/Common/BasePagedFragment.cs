/*
 * Hosts a ViewPager whose pages are HostFragments and lets other code read or change the current
 * page and swap a page's nested content. The generic subclass adds a lazily resolved view model
 * that receives navigation arguments on create and is disposed on destroy. SelectPage debounces
 * requests, so only the last index asked for within the delay is applied.
 */
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.AL.ViewModels;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Droid.AL.Adapters.Common;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Navigation;
using Dormevel.Mobile.Droid.AL.Navigation.Contracts;
using System;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Droid.AL.Fragments.Common
{
    public class BasePagedFragment<VMType> : BasePagedFragment where VMType : BaseViewModel
    {
        private VMType _viewModel;
        protected VMType ViewModel => _viewModel ?? (_viewModel = App.IoCContainer.Resolve<VMType>());

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Navigation.ParamterPasser.TryPassNavigationParamterToViewModel(ViewModel, Arguments);
        }


        public override void OnDestroy()
        {
            base.OnDestroy();
            _viewModel?.Dispose();
        }
    }

    public class BasePagedFragment : BaseFragment, IPageContentActivator, IPageSelector
    {
        /// <summary>
        /// Delay in milliseconds that SelectPage waits before switching pages.
        /// </summary>
        private int _quickSwitchAvoidTreshold = 172;

        protected ViewPager ViewPager;
        protected IAdapterFragmentRetriever PagerAdapter;
        int _lastSelectedIndex;

        public void ReplaceContentInPage(int pageIndex, Fragment fragment)
        {
            var hostFragment = PagerAdapter?.GetFragment(pageIndex);
            var host = hostFragment as HostFragment;
            host?.ReplaceFragment(fragment, false, false);
        }

        public int GetCurrentPageIndex()
        {
            // -1 means no pager has been set yet.
            var index = -1;
            if (ViewPager != null) index = ViewPager.CurrentItem;
            return index;
        }

        public Fragment GetCurrentPageFragment(int pageIndex)
        {
            // Stays null when no adapter is set or the page is not a HostFragment.
            Fragment frag = null;
            var hostFragment = PagerAdapter?.GetFragment(pageIndex);
            var host = hostFragment as HostFragment;
            if (host != null)
            {
                return host.NestedFragment;
            }

            return frag;
        }

        public virtual async void SelectPage(int pageIndex, bool avoidQuickFingersCheck = false)
        {
            // Example: SelectPage(1), then SelectPage(3) 50 ms later. When the first call's delay
            // ends, _lastSelectedIndex is 3, so that call returns and only page 3 is shown.
            _lastSelectedIndex = pageIndex;

            if (!avoidQuickFingersCheck)
                await Task.Delay(_quickSwitchAvoidTreshold);

            if (_lastSelectedIndex != pageIndex)
                return;
            // Switches without smooth scrolling.
            ViewPager?.SetCurrentItem(_lastSelectedIndex, false);
        }
    }
}
