/*
 * Hosts the onboarding tutorial: the view model builds the page models, a `ViewPager` shows them
 * with tab dots, and a Skip button ends the tutorial early. Pages call back into
 * `NextPageOrFinish`, which advances one page or, on the last page, tracks a finish event and
 * navigates back. Skip tracks its own finish method and also navigates back. Listeners are
 * attached in `OnViewCreated` and removed in `OnDestroyView`. The dots and Skip are hidden once
 * the last page is selected.
 */
using System;
using System.Linq;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Tutorial.Onboarding;
using static Dormevel.Mobile.Core.GlobalConstants;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Screens.Common;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Google.Android.Material.Tabs;
using MivaLinButton = Android.Widget.Button;

namespace Dormevel.Mobile.Droid.AL.Fragments.OnboardingTutorial
{
   public class OnboardingTutorialFragment : BaseFragment<OnboardingTutorialContainerViewModel>,
      ViewPager.IOnPageChangeListener
   {
      private const string Caller = "OnboardingTutorialFragment";

      private ViewPager _viewPager;
      private TabLayout _tabDots;
      private MivaLinButton _btnSkip;

      /// <summary>
      /// Set in `InitPager`; `OnPageSelected` and `NextPageOrFinish` read its `Count` to detect the
      /// last page.
      /// </summary>
      private OnboardingTutorialAdapter _adapter;

      public static OnboardingTutorialFragment NewInstance()
      {
         return new OnboardingTutorialFragment();
      }
      public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
      {
         return inflater.Inflate(
            Resource.Layout.screen_tutorial_with_pager, container, false);
      }

      public override void OnViewCreated(View view, Android.OS.Bundle savedInstanceState)
      {
         base.OnViewCreated(view, savedInstanceState);

         RegisterElements();
         RegisterEvents();
         SetupDots();
         InitPager();
      }

      public override void OnDestroyView()
      {
         base.OnDestroyView();

         UnregisterEvents();
      }

      #region ViewPager Callbacks

      public void OnPageScrollStateChanged(int state) { }

      public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) { }

      /// <summary>
      /// Runs only when the selection changes, not for the first page shown. Example: with 3 pages,
      /// position 2 gives 2 + 1 == 3, so the bottom elements switch to the last-page state.
      /// </summary>
      public void OnPageSelected(int position)
      {
         SetupBottomElements(_adapter.Count == position + 1);
      }

      #endregion ViewPager Callbacks

      /// <summary>
      /// Only `boxButtons` takes window inset offsets, applied as margin.
      /// </summary>
      protected override ViewOffsetInfo[] GetViewOffsetsInfo()
      {
         return new[]
         {
            new ViewOffsetInfo(Resource.Id.boxButtons, Utils.InsetAppliers.InsetApplier.OffsetType.Margin,
                               Utils.InsetAppliers.InsetApplier.OffsetType.None)
         };
      }

      #region Private

      private void RegisterElements()
      {
         _viewPager = View.FindViewById<ViewPager>(Resource.Id.viewPager);
         _tabDots = View.FindViewById<TabLayout>(Resource.Id.tabDots);
         _btnSkip = View.FindViewById<MivaLinButton>(Resource.Id.btnSkip);
      }

      private void RegisterEvents()
      {
         _btnSkip.Click += SkipButtonClick;
         _viewPager.AddOnPageChangeListener(this);
      }

      private void UnregisterEvents()
      {
         _btnSkip.Click -= SkipButtonClick;
         _viewPager.RemoveOnPageChangeListener(this);
      }

      private void SetupDots()
      {
         // Called before an adapter exists; `InitPager` links the dots again once the pager has
         // its adapter.
         _tabDots.SetupWithViewPager(_viewPager, true);
         // A transparent ripple keeps the dots from flashing when tapped.
         _tabDots.SetTabRippleColorResource(Android.Resource.Color.Transparent);
      }

      private void InitPager()
      {
         // `NextPageOrFinish` becomes the Next action of every page. Pages are child fragments of
         // this fragment.
         _adapter = new OnboardingTutorialAdapter(ViewModel.BuildPages().ToArray(), NextPageOrFinish, ChildFragmentManager);
         _viewPager.Adapter = _adapter;
         _tabDots.SetupWithViewPager(_viewPager);
      }

      private void SetupBottomElements(bool lastPage)
      {
         // Dots and Skip share one flag, so they change together on every page selection.
         _tabDots.Visibility = (!lastPage).GetVisibility();

         _btnSkip.Enabled = !lastPage;
         _btnSkip.Visibility = (!lastPage).GetVisibility();
      }

      private void NextPageOrFinish()
      {
         // Example: with 4 pages and `CurrentItem` 3, 3 + 1 == 4, so the tutorial finishes;
         // otherwise the pager scrolls to the next page with animation.
         if (_adapter.Count == _viewPager.CurrentItem + 1)
         {
            // The tracked page number is 1-based.
            ViewModel.TrackFinishEvent(AnalyticsEvents.finish_method.finish, _viewPager.CurrentItem + 1);
            ViewModel.NavigateBack();
         }
         else
         {
            _viewPager.SetCurrentItem(_viewPager.CurrentItem + 1, true);
         }
      }

      #endregion Private

      #region Events

      /// <summary>
      /// Skip records the cross finish method together with the current 1-based page, then leaves
      /// the same way as finishing.
      /// </summary>
      private void SkipButtonClick(object sender, EventArgs e)
      {
         ViewModel.TrackFinishEvent(AnalyticsEvents.finish_method.cross, _viewPager.CurrentItem + 1);
         ViewModel.NavigateBack();
      }

      #endregion Events
   }
}
