/*
 * Shows the user's trips as a tabbed ViewPager over a background image that cross-fades to the
 * view model's place cover bytes, with count badges on the first two tabs. OnViewCreated builds
 * everything in a fixed order: it looks up the views, attaches the pager adapter, configures the
 * image switcher, then creates the badges and picks the tab mode. After that, view model property
 * changes drive the screen. They can show or hide the cancelled tab, which rebuilds tabs, badges
 * and style, swap the background, or refresh a badge. Tab taps go through
 * NoAnimateViewPagerOnTabSelectedListener, so pages switch without a scroll animation.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.ViewPager.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.OrderWidget;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Droid.AL.Adapters;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Fragments.Utils;
using Dormevel.Mobile.Droid.AL.Navigation.Contracts;
using Dormevel.Mobile.Droid.AL.Screens;
using Dormevel.Mobile.Droid.AL.Utils;
using Google.Android.Material.Tabs;
using Java.Lang;
using AndroidX.RecyclerView.Widget;
using Android.Text;
using Dormevel.Mobile.Droid.AL.Fragments.Utils.InsetAppliers;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MyTripsScreen;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Common;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Dormevel.Mobile.Core.BL.Data.Enums;

namespace Dormevel.Mobile.Droid.AL.Fragments
{
    /// <summary>
    /// Implements ViewSwitcher.IViewFactory so the background ImageSwitcher can ask this fragment
    /// for its child image views, and IPageSelector so callers can move the pager to a page.
    /// </summary>
    public class MyTripsFragment : BasePageFragment<MyTripsScreenViewModel>, ViewSwitcher.IViewFactory, IPageSelector
    {
        private MyTripsPagerAdapter _pagerAdapter;
        private ViewPager _viewPager;
        private TabLayout _tabLayout;
        private TextView _txtUpcomingTabBadge;
        private TextView _txtSharedTripTabBadge;
        private ProgressBar _progressBar;
        private ImageSwitcher _backgroundSwitcher;
        /// <summary>
        /// Byte length of the last cover put on the background, used as a cheap change check; 0
        /// until a non-empty cover has been applied.
        /// </summary>
        private int _customPlaceCover;

        public MyTripsScreenViewModel ViewModelAccessor => ViewModel;

        #region Lifecycle

        public static MyTripsFragment NewInstance()
        {
            var fragment = new MyTripsFragment();
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_my_trips, container, false);

            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Order matters: InitView fills the view fields the later steps use, badges need the
            // tabs created by SetupWithViewPager, and SetupTabStyle reads the resulting TabCount.
            InitView();
            InitViewPager();
            InitBackgroundSwitcher();
            InitBadges();
            SetupTabStyle();
            RegisterEvents();
        }

        public override void SetMenuVisibility(bool menuVisible)
        {
            base.SetMenuVisibility(menuVisible);

            if (menuVisible)
                BindDataToView();
        }

        public override void OnResumePage()
        {
            base.OnResumePage();

            // Re-syncs the cancelled tab with HasCancelledTrips every time the page resumes.
            ToggleCancelledTab();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            UnRegisterEvents();
        }

        protected override ViewOffsetInfo[] GetViewOffsetsInfo()
        {
            return new[]
            {
                new ViewOffsetInfo(Resource.Id.m_tabLayout, InsetApplier.OffsetType.Margin, InsetApplier.OffsetType.None)
            };
        }

        #endregion

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // The handlers below use Activity (UI thread, drawables, badge helper), so changes
            // arriving without a live activity are dropped.
            if (Activity == null || Activity.IsDestroyed)
                return;

            switch (propertyName)
            {
                case nameof(ViewModel.HasCancelledTrips):
                    ToggleCancelledTab();
                    break;
                case nameof(ViewModel.PlaceCover):
                    // ChangeBackground touches the ImageSwitcher, so it is posted to the UI
                    // thread.
                    Activity.RunOnUiThread(() => ChangeBackground(ViewModel.PlaceCover));
                    break;
                case nameof(ViewModel.ScheduleChangedBadgeCountFormattedText):
                    UpdateBadge(BadgeType.ScheduleChange);
                    break;
                case nameof(ViewModel.SharedTripsBadgeCountFormattedText):
                    UpdateBadge(BadgeType.SharedTrip);
                    break;
            }
        }

        #region Controls
        #endregion

        private void InitView()
        {
            RegisterElements();
            TranslateView();
        }

        private void InitViewPager()
        {
            _pagerAdapter = new MyTripsPagerAdapter(ChildFragmentManager);
            // Starts true so the first tab setup includes the cancelled tab; ToggleCancelledTab
            // later sets it from the view model.
            _pagerAdapter.ShowCanceledTab = true;

            // Keeps up to four pages on each side of the current one alive instead of destroying
            // and recreating them on swipe.
            _viewPager.OffscreenPageLimit = 4;
            _viewPager.Adapter = _pagerAdapter;
            _tabLayout.SetupWithViewPager(_viewPager);
            // SetupWithViewPager installs its own listener that smooth-scrolls the pager; it is
            // cleared and replaced so a tab tap jumps straight to its page.
            _tabLayout.ClearOnTabSelectedListeners();
            _tabLayout.AddOnTabSelectedListener(new NoAnimateViewPagerOnTabSelectedListener(_viewPager));
        }

        private void InitBackgroundSwitcher()
        {
            // The factory must be set before any image is shown, since the switcher builds its
            // child views through MakeView.
            _backgroundSwitcher.SetFactory(this);
            // Both fades last 2000 ms, so the old cover fades out while the new one fades in.
            InitBackgroundSwitcherInAnimation(2000);
            InitBackgroundSwitcherOutAnimation(2000);
        }

        private void RegisterElements()
        {
            _backgroundSwitcher = View.FindViewById(Resource.Id.place_cover).JavaCast<ImageSwitcher>();
            _viewPager = View.FindViewById(Resource.Id.pager).JavaCast<ViewPager>();
            _tabLayout = View.FindViewById(Resource.Id.m_tabLayout).JavaCast<TabLayout>();
            // Looked up on the activity, not the fragment view, so the progress bar belongs to the
            // hosting screen.
            _progressBar = Activity.FindViewById(Resource.Id.progress_bar).JavaCast<ProgressBar>();
        }

        private void RegisterEvents() { }

        private void UnRegisterEvents() { }

        public void TranslateView() { }

        private void BindDataToView() { }

        #region Badges

        private void InitBadges()
        {
            // Tab 0 carries the schedule-change badge and tab 1 the shared-trip badge; these
            // positions follow the adapter's tab order.
            _txtUpcomingTabBadge = InitBadgeForTab(0);
            _txtSharedTripTabBadge = InitBadgeForTab(1);
            // Seeds both badges with the view model's current text.
            UpdateBadge(BadgeType.ScheduleChange);
            UpdateBadge(BadgeType.SharedTrip);
        }

        private TextView InitBadgeForTab(int position)
        {
            return FragmentBadgeHelper.InitBadgeForTab(_tabLayout, position);
        }

        private void UpdateBadge(BadgeType badgeType)
        {
            switch (badgeType)
            {
                case BadgeType.ScheduleChange:
                    UpdateBadgeOnTextView(_txtUpcomingTabBadge, ViewModel.ScheduleChangedBadgeCountFormattedText);
                    break;
                case BadgeType.SharedTrip:
                    UpdateBadgeOnTextView(_txtSharedTripTabBadge, ViewModel.SharedTripsBadgeCountFormattedText);
                    break;
            }
        }

        private void UpdateBadgeOnTextView(TextView textView, string badgeText)
        {
            FragmentBadgeHelper.UpdateBadge(Activity, textView, badgeText);
        }

        #endregion

        #region Tabs

        private void SetupTabStyle()
        {
            // Three or fewer tabs fill the width in fixed mode; four or more scroll. For example,
            // if showing the cancelled tab raises the count from 3 to 4, the bar becomes
            // scrollable.
            var manyTabs = _tabLayout.TabCount > 3;
            if (!manyTabs)
            {
                _tabLayout.TabGravity = TabLayout.GravityFill;
                _tabLayout.TabMode = TabLayout.ModeFixed;
            }
            else
            {
                _tabLayout.TabMode = TabLayout.ModeScrollable;
            }
        }

        public void SelectPage(int pageIndex, bool avoidQuickFingersCheck = false)
        {
            // Ignored when the view is not created yet or the index is negative; the page change
            // is animated here, unlike tab taps.
            if (_viewPager != null && pageIndex >= 0)
                _viewPager.SetCurrentItem(pageIndex, true);
        }

        private void ToggleCancelledTab()
        {
            if (Activity == null)
                return;

            Activity.RunOnUiThread(() =>
            {
                // The adapter reads ShowCanceledTab to decide its page count; NotifyDataSetChanged
                // makes the pager pick the new count up.
                _pagerAdapter.ShowCanceledTab = ViewModel.HasCancelledTrips;

                _pagerAdapter.NotifyDataSetChanged();
                // Repopulating the tabs from the adapter discards the custom badge views, so
                // badges are recreated and the tab mode recomputed for the new count.
                _tabLayout.SetupWithViewPager(_viewPager);
                InitBadges();
                SetupTabStyle();
            });
        }

        #endregion

        private void ChangeBackground(byte[] placeCover)
        {
            try
            {
                // A null or empty cover falls back to the default drawable.
                if (placeCover != null && placeCover.Length > 0)
                {
                    // A cover whose byte length equals the last applied one is treated as already
                    // shown and skipped, whatever its content.
                    if (_customPlaceCover == placeCover.Length)
                        return;

                    _customPlaceCover = placeCover.Length;

                    using (var bm = placeCover.FromByteArray(2))
                    {
                        // A cover that does not decode to a bitmap also falls back to the default
                        // drawable.
                        if (bm == null)
                        {
                            SetDefaultPlaceCover();
                            return;
                        }

                        var bitmapDrawable = new BitmapDrawable(Resources, bm);
                        _backgroundSwitcher.SetImageDrawable(bitmapDrawable);
                    }
                }
                else
                {
                    SetDefaultPlaceCover();
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error("FlightWidgetFragment", $"Couldn't setup place cover: {ex.Message}", ex);
            }
        }

        private void SetDefaultPlaceCover()
        {
            var defaultPlaceCover = ContextCompat.GetDrawable(Activity, Resource.Drawable.bg_empty);

            _backgroundSwitcher.SetImageDrawable(defaultPlaceCover);
        }

        /// <summary>
        /// Called by the ImageSwitcher for each child it needs; every child fills the switcher and
        /// center-crops the cover so it covers the whole area.
        /// </summary>
        public View MakeView()
        {
            var imageView = new ImageView(Activity);
            imageView.SetScaleType(ImageView.ScaleType.CenterCrop);
            imageView.LayoutParameters = new FrameLayout.LayoutParams(
                FrameLayout.LayoutParams.MatchParent,
                FrameLayout.LayoutParams.MatchParent);

            return imageView;
        }

        private void InitBackgroundSwitcherOutAnimation(int duration)
        {
            // Fades the outgoing image from fully opaque to transparent over the given
            // milliseconds.
            var animation = new AlphaAnimation(1f, 0f);
            animation.Duration = duration;
            _backgroundSwitcher.OutAnimation = animation;
        }

        private void InitBackgroundSwitcherInAnimation(int duration)
        {
            // Fades the incoming image from transparent to fully opaque, the mirror of the out
            // animation.
            var animation = new AlphaAnimation(0f, 1f);
            animation.Duration = duration;
            _backgroundSwitcher.InAnimation = animation;
        }
    }

    /// <summary>
    /// Tab listener that changes the pager page without smooth scrolling; only OnTabSelected is
    /// overridden, other tab callbacks keep the base behaviour.
    /// </summary>
    public class NoAnimateViewPagerOnTabSelectedListener : TabLayout.ViewPagerOnTabSelectedListener
    {
        private ViewPager _viewPager;

        public NoAnimateViewPagerOnTabSelectedListener(ViewPager viewPager) : base(viewPager)
        {
            this._viewPager = viewPager;
        }

        /// <summary>
        /// Constructor the Xamarin runtime uses when it wraps an existing Java instance.
        /// </summary>
        protected NoAnimateViewPagerOnTabSelectedListener(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnTabSelected(TabLayout.Tab tab)
        {
            // false switches the page immediately, without the scroll animation.
            _viewPager.SetCurrentItem(tab.Position, false);
        }
    }
}
