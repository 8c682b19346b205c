/*
 * Hosts the main tabbed screen: a non-swipeable view pager of tab pages, driven by a bottom
 * navigation bar that carries badges and a "more" popup menu. Bar taps go to the view model. Pager
 * page changes stop the page being left, start the new one and store its index in
 * ViewModel.SelectedPage. SelectPage keeps the checked bar item in step with the pager. Badge
 * counters are attached to bar items once the views are looked up, and badge updates are ignored
 * until InitView has set _uiInitialized. Event-hub subscriptions and the popup menu exist only
 * between OnResume and OnPause, and window insets reaching the pager are passed on to each page
 * child.
 */
using System;
using Android.OS;
using Android.Transitions;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Dormevel.Mobile.Core.AL.Services;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Droid.AL.Adapters;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Fragments.Contracts;
using Dormevel.Mobile.Droid.AL.Fragments.SearchWizard;
using Dormevel.Mobile.Droid.AL.Fragments.Utils;
using Dormevel.Mobile.Droid.AL.Navigation;
using Dormevel.Mobile.Droid.AL.Navigation.Activators;
using Dormevel.Mobile.Droid.AL.Navigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Menus;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Tutorial.Onboarding;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Tabs;
using Dormevel.Mobile.Core.Resources;
using static Android.Resource;
using IOnApplyWindowInsetsListener = AndroidX.Core.View.IOnApplyWindowInsetsListener;
using Menu = Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints.Menu;

namespace Dormevel.Mobile.Droid.AL.Fragments.Main
{
    public class MainFragment :
        BasePagedFragment<MainViewModel>,
        Google.Android.Material.Navigation.NavigationBarView.IOnItemSelectedListener,
        IActivityNewIntentHandler,
        IMenuActivator,
        IFragmentTransactionAnimationModifier,
        IOnApplyWindowInsetsListener
    {
        /// <summary>
        /// Resolved from the IoC container on first use through EventsHub, then cached.
        /// </summary>
        IEventAggregator _eventsHub;
        /// <summary>
        /// Resolved lazily through RateThisAppService, like _eventsHub.
        /// </summary>
        IRateThisAppService _rateThisAppService;

        /// <summary>
        /// Set by ShowMenu and cleared by HideMenu, so it is non-null only while a popup menu has
        /// been opened from this fragment.
        /// </summary>
        MenuActivator _menuActivator;
        /// <summary>
        /// Created once per fragment instance in OnCreate, so it outlives view destruction;
        /// OnDestroyView only detaches it from the pager, and the next view reuses it.
        /// </summary>
        MainPagerAdapter _mainPageAdapter;

        Google.Android.Material.BottomNavigation.BottomNavigationView _bottomNavigation;
        /// <summary>
        /// Badge counters inside bar items 3, 1 and 2 respectively; they are assigned in InitBadges
        /// and stay null until then.
        /// </summary>
        TextView _txtMyTripsTabBadge;
        TextView _txtMyFeedTabBadge;
        TextView _txtFavoritesTabBadge;
        /// <summary>
        /// Becomes true only at the end of InitView; UpdateBadgeOnTextView drops updates while it
        /// is false.
        /// </summary>
        bool _uiInitialized;

        public static MainFragment NewInstance()
        {
            return new MainFragment();
        }

        IEventAggregator EventsHub => _eventsHub ?? (_eventsHub = App.IoCContainer.Resolve<IEventAggregator>());

        IRateThisAppService RateThisAppService => _rateThisAppService ?? (_rateThisAppService = App.IoCContainer.Resolve<IRateThisAppService>());

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            (Activity as IActivityNewIntentRetranslator)?.SetActivityNewIntentHandler(this);
            // The Move transitions animate the shared elements that AnimateToLocationInput adds
            // when the location input screen opens and closes.
            SharedElementEnterTransition = TransitionInflater.From(Activity).InflateTransition(Android.Resource.Transition.Move);
            SharedElementReturnTransition = TransitionInflater.From(Activity).InflateTransition(Android.Resource.Transition.Move);
            // Uses ChildFragmentManager because the pages are child fragments of this one.
            _mainPageAdapter = new MainPagerAdapter(ChildFragmentManager);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // When the arguments carry the fake-navigation flag, the flag is copied into the
            // arguments of the nested fragment on the currently selected page. If that page is not
            // a HostFragment or has no nested fragment, nothing is copied.
            if (IsFakeNavigation(Arguments))
            {
                var nestedFragment = (_mainPageAdapter?.GetFragment(ViewModel.SelectedPage) as HostFragment)?.NestedFragment;
                if (nestedFragment != null)
                    nestedFragment.Arguments = PutFakeNavigationKeyValue(nestedFragment.Arguments);
            }
            return inflater.Inflate(Resource.Layout.fragment_main, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            ViewModel.Init();

            HasOptionsMenu = true;
            // InitView must run before InitBadges: the badges are attached to _bottomNavigation,
            // which RegisterElements looks up, and UpdateBadge does nothing until InitView sets
            // _uiInitialized.
            InitView();
            InitBadges();

            // Subscribed only after the first badge fill; OnDestroyView removes the handler, so a
            // recreated view never gets two.
            ViewModel.BadgeCountUpdated += OnBadgeCountUpdated;

            DispatchWindowInsetsToPages();

            // On recreation, the tab recorded in the saved bundle is applied again.
            if (savedInstanceState != null)
            {
                NavigateFromPushTabCode(savedInstanceState.GetNavigationTab());
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            // Subscriptions made here are dropped in OnPause, so update events reach this fragment
            // only while it is resumed.
            ViewModel.ViewAppeared();
                
            EventsHub.Subscribe<UpdateStartedEventArgs>(this);
            EventsHub.Subscribe<UpdateFinishedEventArgs>(this);

            RateApp();
            ShowOnboardingTutorial();
        }

        public void OnNewIntent(Bundle extras)
        {
            // Intents without extras carry no tab and are ignored.
            if (extras == null) return;
            NavigateFromPushTabCode(extras.GetNavigationTab());
        }

        public override void OnPause()
        {
            base.OnPause();
            EventsHub.Unsubscribe(this);
            // Closing the popup here keeps a menu from staying open once the fragment is no longer
            // in the foreground.
            HideMenu();
        }

        public override void OnDestroyView()
        {
            ViewModel.BadgeCountUpdated -= OnBadgeCountUpdated;
            // Detaching the adapter lets the destroyed pager release it, while _mainPageAdapter
            // keeps the same adapter for the next view.
            ViewPager.Adapter = null;
            base.OnDestroyView();
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.main_menu, menu);
            base.OnCreateOptionsMenu(menu, inflater);
        }

        private void InitView()
        {
            // RegisterElements must come first, since the other three steps use _bottomNavigation
            // and ViewPager.
            RegisterElements();
            RegisterEvents();
            InitBottomNavigation();
            InitViewPager();

            _uiInitialized = true;
        }

        private void InitViewPager()
        {
            // The base class and the pager are handed the same adapter instance.
            PagerAdapter = _mainPageAdapter;
            ViewPager.Adapter = _mainPageAdapter;
            ViewPager.PageSelected += ViewPagerPageSelected;
        }

        private void DispatchWindowInsetsToPages()
        {
            ViewCompat.SetOnApplyWindowInsetsListener(ViewPager, this);
        }

        /// <summary>
        /// ViewModel.SelectedPage still holds the old index when this runs, so it locates the page
        /// being left before being overwritten. For example, moving from 0 to 2 calls
        /// OnStopPageFragment on page 0 and OnStartPageFragment on page 2, then sets SelectedPage
        /// to 2; a missing fragment is skipped by the null checks.
        /// </summary>
        private void ViewPagerPageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            var position = e.Position;
            var currentFragment = (IPageFragmentLiFecycle)_mainPageAdapter.GetFragment(ViewModel.SelectedPage);
            currentFragment?.OnStopPageFragment();
            var desiredFragment = (IPageFragmentLiFecycle)_mainPageAdapter.GetFragment(position);
            desiredFragment?.OnStartPageFragment();
            ViewModel.SelectedPage = position;
        }

        private void InitBottomNavigation()
        {
            // Labels are shown on every item, not only on the selected one.
            _bottomNavigation.LabelVisibilityMode = Google.Android.Material.BottomNavigation.LabelVisibilityMode.LabelVisibilityLabeled;
        }

        private void RegisterElements()
        {
            _bottomNavigation = View.FindViewById<Google.Android.Material.BottomNavigation.BottomNavigationView>(Resource.Id.mainBottomNavigationView);
            ViewPager = View.FindViewById<CustomUI.NonSwipeableViewPager>(Resource.Id.pager_content);
        }

        private void RegisterEvents()
        {
            _bottomNavigation.SetOnItemSelectedListener(this);
        }

        /// <summary>
        /// Returning true lets the bar show a tab item as selected. "More" returns false, so the
        /// checked item stays on the current tab while the menu screen opens. An unknown id
        /// switches to search but also returns false.
        /// </summary>
        public bool OnNavigationItemSelected(IMenuItem item)
        {
            var id = item.ItemId;
            switch (id)
            {
                case Resource.Id.toolbarSearchIcon:
                    ViewModel.SwitchMainTabTo(MainNavigationTab.Search.GetMainTabIndex());
                    return true;
                case Resource.Id.toolbarFeedIcon:
                    ViewModel.SwitchMainTabTo(MainNavigationTab.Alerts.GetMainTabIndex());
                    return true;
                case Resource.Id.toolbarFavoritesIcon:
                    ViewModel.SwitchMainTabTo(MainNavigationTab.Favorites.GetMainTabIndex());
                    return true;
                case Resource.Id.toolbarMyTripsIcon:
                    ViewModel.SwitchMainTabTo(MainNavigationTab.MyTrips.GetMainTabIndex());
                    return true;
                case Resource.Id.toolbarMoreIcon:
                    ViewModel.Navigator.NavigateTo(new Menu(typeof(MainMenuViewModel)));
                    return false;
                default:
                    ViewModel.SwitchMainTabTo(MainNavigationTab.Search.GetMainTabIndex());
                    return false;
            }
        }

        public void ShowMenu(int menuResourceId)
        {
            // A new activator is built on each call. It anchors the popup to the bottom bar at the
            // top-end and routes item clicks to OnMoreMenuItemClicked.
            _menuActivator = new MenuActivator(Activity, _bottomNavigation, (int)(GravityFlags.Top | GravityFlags.End), OnMoreMenuItemClicked);
            _menuActivator.ShowMenu(menuResourceId);
        }

        public void HideMenu()
        {
            _menuActivator?.HideMenu();
            _menuActivator = null;
        }

        private async void OnMoreMenuItemClicked(object sender, AndroidX.AppCompat.Widget.PopupMenu.MenuItemClickEventArgs e)
        {
            // The login, account and unauthorized-account items all lead to the same login action;
            // unlisted ids do nothing.
            switch (e.Item.ItemId)
            {
                case Resource.Id.mainMoreMenuLoginOption:
                case Resource.Id.mainMoreMenuAccountOption:
                case Resource.Id.mainMoreMenuAccountOptionUnauthorized:
                    ViewModel.LoginViaMenuSelected();
                    break;
                case Resource.Id.mainMoreMenuSettingsOption:
                    ViewModel.OpenSettingsScreen();
                    break;
                case Resource.Id.mainMoreMenuSettingsOptionUnauthorized:
                    ViewModel.LoginViaSettingsMenuSelected();
                    break;
                case Resource.Id.mainMoreMenuSupportOption:
                    ViewModel.Navigator.NavigateTo(new SingleScreen(typeof(SupportScreenViewModel)));
                    break;
                case Resource.Id.mainMoreMenuExitOption:

                    // The loader is hidden on both the success and the failure path; a failed
                    // logout is logged and not rethrown, because an async void handler has no
                    // caller to receive it.
                    try
                    {
                        Loader.Show(AppStrings.Loader_Processing);
                        await AuthManager.Logout();
                        Loader.Hide();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(nameof(Screens.MainActivity) + "." + nameof(OnOptionsItemSelected), ex.Message, ex);
                        Loader.Hide();
                    }
                    break;
            }
        }

        /// <summary>
        /// Positions 1, 2 and 3 are feed, favorites and trips, matching BottomMenuItemsMapper;
        /// search and more get no badge. The three updates that follow fill each badge once, and
        /// _uiInitialized is already true here.
        /// </summary>
        private void InitBadges()
        {
            _txtMyFeedTabBadge = InitBadgeForTab(1);
            _txtFavoritesTabBadge = InitBadgeForTab(2);
            _txtMyTripsTabBadge = InitBadgeForTab(3);
            UpdateBadge(BadgeType.SharedTrip);
            UpdateBadge(BadgeType.AirPastSearch);
            UpdateBadge(BadgeType.FeedUpdate);
        }

        /// <summary>
        /// Assumes the bar's first child is its menu view and that the menu view's children are the
        /// item views in menu order. The badge layout is inflated without attaching, added to the
        /// item view, and its counter is then found inside that item view.
        /// </summary>
        private TextView InitBadgeForTab(int position)
        {
            var bottomNavigationMenuView =
                (Google.Android.Material.BottomNavigation.BottomNavigationMenuView)_bottomNavigation.GetChildAt(0);
            var bottomNavigationItemView =
                (Google.Android.Material.BottomNavigation.BottomNavigationItemView)bottomNavigationMenuView.GetChildAt(position);
            var badge = LayoutInflater.From(Activity)
                .Inflate(Resource.Layout.bottom_navigation_badge, bottomNavigationItemView, false);
            bottomNavigationItemView.AddView(badge);
            return bottomNavigationItemView.FindViewById<TextView>(Resource.Id.badgeCounter);
        }

        private void OnBadgeCountUpdated(object sender, BadgeEventArgs e)
        {
            UpdateBadge(e.Badge.BadgeType);
        }

        /// <summary>
        /// Several badge types share one tab. Past-search and favourite changes both update the
        /// favourites badge, and schedule changes and shared trips both update the trips badge.
        /// </summary>
        private void UpdateBadge(BadgeType badgeType)
        {
            // Badge types not listed here change nothing.
            switch (badgeType)
            {
                case BadgeType.AirPastSearch:
                case BadgeType.ItineraryFavorites:
                    UpdateBadgeOnTextView(_txtFavoritesTabBadge, ViewModel.FavoritesBadgeCountFormattedText);
                    break;
                case BadgeType.ScheduleChange:
                case BadgeType.SharedTrip:
                    UpdateBadgeOnTextView(_txtMyTripsTabBadge, ViewModel.TripsBadgeCountFormattedText);
                    break;
                case BadgeType.FeedUpdate:
                    UpdateBadgeOnTextView(_txtMyFeedTabBadge, ViewModel.FeedCountFormattedText);
                    break;
            }

        }
        /// <summary>
        /// Calls made before InitView completes are dropped; InitBadges then applies the current
        /// counts once the UI is ready.
        /// </summary>
        private void UpdateBadgeOnTextView(TextView textView, string badgeText)
        {
            if (!_uiInitialized) return;
            FragmentBadgeHelper.UpdateBadge(Activity, textView, badgeText);
        }

        protected override void UiUpdateHandler()
        {
            // The base handler runs first, then the schedule-change badge count is refreshed on
            // every UI update.
            base.UiUpdateHandler();
            ViewModel.RefreshScheduleChangeBadgeCount();
        }

        public void ModifyToNextScreenTransition(FragmentTransaction transaction, string nextFragmentTag, Action<FragmentTransaction> defaultAnimation)
        {
            // Only the move to the location input screen is customized; any other screen gets the
            // default animation, or none when no default is supplied.
            if (nextFragmentTag == nameof(LocationInputFragment))
                AnimateToLocationInput(transaction, nextFragmentTag, defaultAnimation);
            else
                defaultAnimation?.Invoke(transaction);
        }

        private void AnimateToLocationInput(FragmentTransaction transaction, string nextFragmentTag, Action<FragmentTransaction> defaultAnimation)
        {
            void SetDefault()
            {
                defaultAnimation?.Invoke(transaction);
            }

            // From the search tab on API levels above 23, five views become shared elements under
            // the Move transitions with a fade; shared-element fragment transitions need
            // reordering allowed. On API 23 and below, the default animation is used. From any
            // other tab, the four slide animations are used for enter, exit, pop-enter and
            // pop-exit.
            if (ViewModel.SelectedPage == MainNavigationTab.Search.GetMainTabIndex())
            {
                if ((int)Android.OS.Build.VERSION.SdkInt <= 23)
                    SetDefault();
                else
                {
                    var tranView = View.FindViewById(Resource.Id.transitionView);
                    var nextDateTransView = View.FindViewById(Resource.Id.dateSelectionFragment);
                    var nextTitleTransView = View.FindViewById(Resource.Id.txtViewTitle);
                    var fromDateTransView = View.FindViewById(Resource.Id.departureDateInputWrapper);
                    var fromCityTransView = View.FindViewById(Resource.Id.departureText);
                    transaction.SetReorderingAllowed(true);
                    transaction.AddSharedElement(tranView, ViewCompat.GetTransitionName(tranView));
                    transaction.AddSharedElement(nextDateTransView, ViewCompat.GetTransitionName(nextDateTransView));
                    transaction.AddSharedElement(nextTitleTransView, ViewCompat.GetTransitionName(nextTitleTransView));
                    transaction.AddSharedElement(fromDateTransView, ViewCompat.GetTransitionName(fromDateTransView));
                    transaction.AddSharedElement(fromCityTransView, ViewCompat.GetTransitionName(fromCityTransView));
                    transaction.SetCustomAnimations(Android.Resource.Animation.FadeIn,
                        Android.Resource.Animation.FadeOut);
                }
            }
            else
                transaction.SetCustomAnimations(Resource.Animation.abc_slide_in_right, Resource.Animation.abc_slide_out_right,
                    Resource.Animation.abc_slide_in_left, Resource.Animation.abc_slide_out_left);
        }

        private void RateApp()
        {
            RateThisAppService.RateAppIfNeeded(RateDialogTriggerType.LegLanded);
        }

        public override void SelectPage(int pageIndex, bool avoidQuickFingersCheck = false)
        {
            base.SelectPage(pageIndex, avoidQuickFingersCheck);
            // Checks the bar item with the same index, so the bar follows page changes that do not
            // come from a tap; this relies on page indexes matching menu positions.
            _bottomNavigation.Menu.GetItem(pageIndex).SetChecked(true);
        }

        /// <summary>
        /// NotSpecified means there is nothing to navigate to. A nested tab takes priority over the
        /// main tab, since switching to the nested tab selects its parent main tab as well.
        /// </summary>
        private void NavigateFromPushTabCode(NavigationTab navigationTab)
        {
            // The App instance records this fragment's activity before the tab switch.
            if (navigationTab.MainNavigationTab == MainNavigationTab.NotSpecified) return;
            ((App)Android.App.Application.Context).CurrentActivity = Activity;

            var mainNavigationTabPosition = navigationTab.MainNavigationTab.GetMainTabIndex();
            var nestedTabActivate = navigationTab.NestedNavigationTab;

            // A specified nested tab wins, and the main tab index is then not used.
            if (nestedTabActivate != NestedNavigationTab.NotSpecified)
                ViewModel.SwitchMainNestedTabTo(nestedTabActivate);
            else
                ViewModel.SwitchMainTabTo(mainNavigationTabPosition);
        }

        private void ShowOnboardingTutorial()
        {
            if (ViewModel.IsOnboardingTutorialViewed) return;

            ViewModel.Navigator.NavigateTo(new SingleScreen(typeof(OnboardingTutorialContainerViewModel)));
            // The flag is set right after navigating, so the next OnResume, such as the one after
            // the tutorial closes, does not show it again.
            ViewModel.IsOnboardingTutorialViewed = true;
        }
        public WindowInsetsCompat OnApplyWindowInsets(View v, WindowInsetsCompat insets)
        {
            // The pager first applies the insets itself; if it consumes them, the pages get
            // nothing. Otherwise each child present at this moment gets the same insets, and pages
            // added later receive them only on a later dispatch.
            insets = ViewCompat.OnApplyWindowInsets(v, insets);
            if (insets.IsConsumed)
            {
                return insets;
            }

            int count = ViewPager.ChildCount;
            for (int i = 0; i < count; i++)
            {
                ViewCompat.DispatchApplyWindowInsets(ViewPager.GetChildAt(i), insets);
            }

            return insets;
        }
    }
}
