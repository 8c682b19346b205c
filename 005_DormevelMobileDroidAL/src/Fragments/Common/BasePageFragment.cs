/*
 * Reports appear and disappear for fragments shown as pages inside a pager. The normal
 * OnResume/OnPause calls and the pager's OnStartPageFragment/OnStopPageFragment calls all funnel
 * into Resuming and Pausing. Paired flags there drop repeats, so the view model hears one appear
 * per disappear. A resume is suppressed when the main root fragment is a paged container whose
 * current page holds a different fragment type. Fake back navigation, read from the arguments,
 * keeps the flags moving but skips the view model calls.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.AL.ViewModels;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Fragments.Contracts;
using Dormevel.Mobile.Droid.AL.Navigation;
using Dormevel.Mobile.Droid.AL.Navigation.Contracts;

namespace Dormevel.Mobile.Droid.AL.Fragments.Common
{
    public abstract class BasePageFragment<VMType> : BaseFragment<VMType>, IPageFragmentLiFecycle where VMType : BaseViewModel
    {
        private bool _isResuming;
        private bool _isPausing;

        private IFragmentsStackManager _fragmentStackManager;
        private IFragmentsStackManager FragmentStackManager => _fragmentStackManager ?? (_fragmentStackManager = App.IoCContainer.Resolve<IFragmentsStackManager>());

        protected bool IsFakeBackNavigation;

        protected override bool IsOnPauseResumePlaceOverriden => true;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            IsFakeBackNavigation = IsFakeNavigation(Arguments);
        }

        public override void OnDestroyView()
        {
            IsFakeBackNavigation = false;
            base.OnDestroyView();
        }

        public override void OnResume()
        {
            base.OnResume();
            // Example: the pager's current page shows type A while a type B fragment on an
            // off-screen page resumes. B returns here and waits for OnStartPageFragment.
            if (ShouldSupressOffScreenOnResume()) return;


            Resuming();
        }

        public void OnStartPageFragment()
        {
            // Acts only once the fragment is added.
            if (IsAdded) Resuming();
        }

        public override void OnPause()
        {
            Pausing();
            base.OnPause();
        }

        public void OnStopPageFragment() => Pausing();

        public virtual void OnResumePage()
        {
            // Arguments are passed again on every page resume, not only in OnCreate.
            Navigation.ParamterPasser.TryPassNavigationParamterToViewModel(ViewModel, Arguments);
            ViewModel?.ViewAppeared();
        }

        public virtual void OnPausePage()
        {
            ViewModel?.ViewDisappeared();
        }


        private void Resuming()
        {
            // A second resume without a pause in between is dropped.
            if (_isResuming) return;

            _isPausing = false;
            _isResuming = true;
            // Flags are updated before this check so later pause/resume calls still pair
            // correctly.
            if (IsFakeBackNavigation) return;
            OnResumePage();
        }

        private void Pausing()
        {
            if (_isPausing) return;

            _isPausing = true;
            _isResuming = false;
            if (IsFakeBackNavigation) return;
            OnPausePage();
        }

        private bool ShouldSupressOffScreenOnResume()
        {
            var mainFragment = FragmentStackManager.GetMainRootFragment();
            var pagedContent = mainFragment as IPageContentActivator;

            if (pagedContent == null) return false;

            var currentFragment = pagedContent.GetCurrentPageFragment(pagedContent.GetCurrentPageIndex());
            // A null current page, or one of this same type, does not suppress the resume.
            return currentFragment != null && currentFragment.GetType() != GetType();
        }
    }
}
