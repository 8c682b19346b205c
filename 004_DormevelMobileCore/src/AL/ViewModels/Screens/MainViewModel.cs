/*
 * Drives the main tabbed screen: it keeps five badge counters, exposes them as formatted texts,
 * and switches tabs or starts login through the navigator and the IoC container. Init fills the
 * counters once from the badge manager. After that, a handler on the manager's BadgeCountUpdated
 * event keeps them current; it is attached in the constructor and detached on dispose. Every
 * handled change is re-raised through this class's own BadgeCountUpdated event. The login entry
 * points first register a one-shot navigation pattern on LoginPatternHolder and only then execute
 * the source authentication pattern.
 */
using System;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.PatternHolders;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Tabs;
using Dormevel.Mobile.Core.BL.Auth;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.AL.InternetReachability;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns.Login;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.Utils.Extentions;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    public class MainViewModel : BaseScreenViewModel
    {
        public event BadgeEventHandler BadgeCountUpdated;
        private bool _disposed;
        /// <summary>
        /// Logger source tag used when the background schedule-change refresh fails.
        /// </summary>
        private readonly string Caller = nameof(MainViewModel);

        private IOrderManager _orderManager;
        /// <summary>
        /// Resolved from the container on first use and cached in the backing field, so later reads
        /// reuse the same instance.
        /// </summary>
        private IOrderManager OrderManager => _orderManager ?? (_orderManager = IoCContainer.Resolve<IOrderManager>());

        private IOneShotActionManager _oneShotActionManager;
        private IOneShotActionManager OneShotActionManager => _oneShotActionManager ?? (_oneShotActionManager = IoCContainer.Resolve<IOneShotActionManager>());

        private readonly IBadgeManager _badgeManager;
        private readonly IAuthenticationManager _authenticationManager;

        /// <summary>
        /// Badge counts, written only by InitBadges and BadgeCountUpdatedHandler; the public texts
        /// below are computed from them on each read.
        /// </summary>
        private int _feedUpdatesCount;
        private int _mySearchBadgeCount;
        private int _itnyFavoritesBadgeCount;
        private int _sharedTripsBadgeCount;
        private int _scheduleChangeBadgeCount;

        public string FeedCountFormattedText => _feedUpdatesCount.BadgeCountToFormattedText();
        /// <summary>
        /// Two counters share one badge: with 2 past-search and 3 itinerary-favorites entries, the
        /// text is built from 5.
        /// </summary>
        public string FavoritesBadgeCountFormattedText => (_mySearchBadgeCount + _itnyFavoritesBadgeCount).BadgeCountToFormattedText();
        /// <summary>
        /// Shared-trip and schedule-change counts are summed the same way, e.g. 1 + 4 gives 5.
        /// </summary>
        private int TripsBadgeCount => _sharedTripsBadgeCount + _scheduleChangeBadgeCount;
        public string TripsBadgeCountFormattedText => TripsBadgeCount.BadgeCountToFormattedText();

        /// <summary>
        /// Public field not assigned anywhere in this class; SwitchMainTabTo and
        /// IsMyTripsPageIsSelected only read it.
        /// </summary>
        public int SelectedPage;

        public bool IsOnboardingTutorialViewed
        {
            get { return OneShotActionManager.GetIsDone(OneShotActionType.OnboardingTutorial); }
            // Only true is acted on; assigning false leaves the stored one-shot flag as it is, so
            // the tutorial cannot be marked unviewed through this setter.
            set
            {
                if (value)
                {
                    OneShotActionManager.SetActionAsDone(OneShotActionType.OnboardingTutorial);
                }
            }
        }

        public MainViewModel(ILogger logger,
            IBadgeManager badgeManger,
            IAuthenticationManager authenticationManager) : base(logger)
        {
            _authenticationManager = authenticationManager;
            _badgeManager = badgeManger;
            // Subscribes at construction, so badge updates are tracked even before Init is called.
            SubscribeEvents();
        }

        /// <summary>
        /// Each time the view appears, the connectivity tracker is started and an app update check
        /// is requested, both resolved from the container.
        /// </summary>
        public override void ViewAppeared()
        {
            base.ViewAppeared();
            App.IoCContainer.Resolve<ConnectivityTracker>().Start();
            App.IoCContainer.Resolve<IAppVersionChecker>().CheckForUpdate();
        }

        /// <summary>
        /// Must be called to load the starting counts; until then every counter stays zero unless a
        /// badge event arrives.
        /// </summary>
        public void Init()
        {
            InitBadges();
        }

        public void RefreshScheduleChangeBadgeCount()
        {
            // Runs on the thread pool so the order query does not block the caller, and any
            // exception is logged and swallowed. The count goes to the badge manager rather than
            // to the field here, so this view model only sees it through BadgeCountUpdatedHandler.
            Task.Run(() =>
            {
                try
                {
                    var count = OrderManager.GetScheduleChangesCountInUpcomingTrips();
                    _badgeManager.SetBadgeCount(BadgeType.ScheduleChange, count);
                }
                catch (Exception ex)
                {
                    Logger.Error(Caller, ex.Message, ex);
                }
            });
        }

        /// <summary>
        /// Declared async void, so callers cannot await the navigation or observe its exceptions.
        /// </summary>
        public async void SwitchMainTabTo(int index)
        {
            // Selecting the tab that SelectedPage already holds does nothing, so no navigation is
            // issued.
            if (SelectedPage == index)
            {
                return;
            }
            await Navigator.NavigateTo(new MainTab(index));
        }

        public async void SwitchMainNestedTabTo(NestedNavigationTab nestedTab)
        {
            await Navigator.NavigateTo(new NestedTab(nestedTab));
        }

        /// <summary>
        /// True only when SelectedPage equals 3; AddTripsNavigationIfNeeded uses it to decide
        /// whether to register a pattern.
        /// </summary>
        public bool IsMyTripsPageIsSelected => SelectedPage == 3;

        public async void OpenSettingsScreen()
        {
            await Navigator.NavigateTo(new SingleScreen(typeof(SettingsScreenViewModel)));
        }

        public void LoginViaMenuSelected()
        {
            // The pattern is registered before ExecuteAuthPattern runs, so the holder already
            // holds it when authentication starts; this entry point passes an empty rationale.
            AddTripsNavigationIfNeeded();
            ExecuteAuthPattern(string.Empty);
        }

        public void LoginViaSettingsMenuSelected()
        {
            AddSettingsNavigation();
            ExecuteAuthPattern(AppStrings.Menu_NotLoggedIn_SettingsRationale);
        }

        /// <summary>
        /// Tags the resolved pattern's navigation parameter with the menu analytics source and the
        /// given rationale, then runs it.
        /// </summary>
        void ExecuteAuthPattern(string rationale)
        {
            var source = App.IoCContainer.Resolve<SourceAuthenticationPattern>();
            source.NavigationParameter.AnalyticsScreenSourceCode = GlobalConstants.AnalyticsEvents.analytics_screen_source.menu.ToString();
            source.NavigationParameter.AuthScreenRationale = rationale;
            source.ExecutePattern();
        }

        void AddTripsNavigationIfNeeded()
        {
            // When another tab is selected, no one-shot pattern is set here.
            if (!IsMyTripsPageIsSelected)
            {
                return;
            }
            var login = App.IoCContainer.Resolve<LoginPatternHolder>();
            var pattern = new MyTripsNavigation();
            login.SetOneShotPattern(pattern);
        }

        /// <summary>
        /// Unlike the trips case, this is unconditional: the settings entry point always registers
        /// SettingsNavigation.
        /// </summary>
        void AddSettingsNavigation()
        {
            var login = App.IoCContainer.Resolve<LoginPatternHolder>();
            var pattern = new SettingsNavigation();
            login.SetOneShotPattern(pattern);
        }

        /// <summary>
        /// Base disposal runs on every call; the _disposed flag only guards the unsubscription,
        /// which happens just when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (_disposed)
                return;

            if (disposing)
            {
                UnsubscribeEvents();
            }

            _disposed = true;
        }

        private void InitBadges()
        {
            // Before onboarding is initiated the counters are left as they are, which is zero on a
            // fresh instance.
            if (_authenticationManager.OnboardingStatus.IsNotInitiated())
            {
                return;
            }
            _feedUpdatesCount =
                _badgeManager.GetBadgeEntity(BadgeType.FeedUpdate).BadgeCount;

            _mySearchBadgeCount =
                _badgeManager.GetBadgeEntity(BadgeType.AirPastSearch).BadgeCount;

            _itnyFavoritesBadgeCount =
                _badgeManager.GetBadgeEntity(BadgeType.ItineraryFavorites).BadgeCount;

            _sharedTripsBadgeCount =
                _badgeManager.GetBadgeEntity(BadgeType.SharedTrip).BadgeCount;

            _scheduleChangeBadgeCount =
                _badgeManager.GetBadgeEntity(BadgeType.ScheduleChange).BadgeCount;
        }

        /// <summary>
        /// Removing first keeps the handler from being attached twice if this is called again;
        /// removing a delegate that is not attached does nothing.
        /// </summary>
        private void SubscribeEvents()
        {
            UnsubscribeEvents();
            if (_badgeManager != null)
            {
                _badgeManager.BadgeCountUpdated += BadgeCountUpdatedHandler;
            }
        }

        private void UnsubscribeEvents()
        {
            if (_badgeManager != null)
            {
                _badgeManager.BadgeCountUpdated -= BadgeCountUpdatedHandler;
            }
        }

        /// <summary>
        /// Stores the count for the five known badge types and forwards the same event args to this
        /// class's own subscribers.
        /// </summary>
        private void BadgeCountUpdatedHandler(object sender, BadgeEventArgs e)
        {
            var count = e.Badge.BadgeCount;
            switch (e.Badge.BadgeType)
            {
                case BadgeType.FeedUpdate:
                    _feedUpdatesCount = count;
                    break;
                case BadgeType.AirPastSearch:
                    _mySearchBadgeCount = count;
                    break;
                case BadgeType.ItineraryFavorites:
                    _itnyFavoritesBadgeCount = count;
                    break;
                case BadgeType.ScheduleChange:
                    _scheduleChangeBadgeCount = count;
                    break;
                case BadgeType.SharedTrip:
                    _sharedTripsBadgeCount = count;
                    break;
                // Other badge types are ignored and not forwarded.
                default:
                    return;
            }
            BadgeCountUpdated?.Invoke(this, e);
        }
    }
}
