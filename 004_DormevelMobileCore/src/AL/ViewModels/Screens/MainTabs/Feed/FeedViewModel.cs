/*
 * Drives the feed screen: a paged list of feed item view models read from the feed manager,
 * refreshed from the API through the base syncable collection, and republished on a timer and when
 * past searches change. Paging state (pages loaded, page size, items deleted since the last
 * reload) is reset on each storage reload and advanced by RequestNextPage, which appends on a
 * background task. Track and delete actions run on background tasks. Each one first marks items
 * viewed, then calls the past-searches or feed manager, then patches the in-memory list. The timer
 * runs between appear and disappear, and Dispose releases it along with the event hub
 * subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.MySearches;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Deals;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.BL.Services.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.Feed
{
    public sealed class FeedViewModel : BaseSyncableCollection<
            MainTabNavigationParameter,
            FeedItemViewModel,
            FeedDataPrepared>,
        ISubscriber<PastSearchesChangedMessage>,
        IAnalyticsNextViewSource
    {
        bool _disposed;
        FeedDataPrepared _dataPreparedMessage;
        IFeedManager _feedManager;
        IPastSearchesManager _pastSearchesManager;
        ISearchWizard _searchWizard;
        IFeedScreenAanalytics _analyticsTracker;

        /// <summary>
        /// Counts only pages that came back non-empty; the next request asks for this value plus
        /// one.
        /// </summary>
        int _loadedPagesCount;
        int _pageCapacity;
        /// <summary>
        /// Number of items deleted since the last reload. It is passed to GetFeedPage with each
        /// page request and reset to zero on reload.
        /// </summary>
        int _removedItemsOffset;
        public bool IsIntroTutorialWasShown;
        /// <summary>
        /// Becomes true when a page returns fewer items than the page capacity, or after a paging
        /// error, and stops RequestNextPage from fetching more.
        /// </summary>
        public bool IsLastPageReached;
        

        protected override string Caller => "FeedViewModel";

        protected override UpdateType DataType => UpdateType.Feed;

        /// <summary>
        /// Created once and reused, so every publish sends the same message instance.
        /// </summary>
        protected override FeedDataPrepared LoadFinishedMessage => 
            _dataPreparedMessage ?? (_dataPreparedMessage = new FeedDataPrepared());

        ISearchWizard SearchWizard =>
            _searchWizard ?? (_searchWizard = App.IoCContainer.Resolve<ISearchWizard>());

        IFeedScreenAanalytics AnalyticsTracker =>
            _analyticsTracker ?? (_analyticsTracker = App.IoCContainer.Resolve<IFeedScreenAanalytics>());


        public string ScreenTitleLabelText => AppStrings.Alerts_ScreenTitle;

        public List<FeedItemViewModel> FeedItems => Items;
        
        public override string ScreenSourceCode => 
            GlobalConstants.AnalyticsEvents.source.my_feed.ToString();

        public FeedViewModel(IFeedManager feedManager, IPastSearchesManager pastSearchesManager)
        {
            _feedManager = feedManager;
            _pastSearchesManager = pastSearchesManager;

            _pageCapacity = GlobalConstants.Feed.itemsOnPage;

            // Subscribed for the lifetime of the object rather than per appearance; Dispose
            // removes it.
            EventHub.Subscribe<PastSearchesChangedMessage>(this);
        }

        #region Base overrides

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            TryLoadFromStorage();
            StartScreenUpdater();
            AnalyticsTracker.OnScreenOpened();
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            StopScreenUpdater();
            // SetItemsViewed is not awaited here, and it logs its own errors instead of throwing.
            SetItemsViewed();
        }

        /// <summary>
        /// Runs only when the navigation parameter asks for a forced update; a null parameter
        /// counts as no.
        /// </summary>
        protected override async void OnNavigationParameterHandled()
        {
            if (NavigationParameter?.ForceUpdateOnStart ?? false)
            {
                try
                {
                    Updating = true;
                    RaisePropertyChanged(() => Updating);
                    
                    // Past searches are forced to update before the feed sync starts.
                    await ForceUpdate(UpdateType.PastSearches, true);
                    await SyncDataFromApi();
                }
                catch (Exception ex)
                {
                    Logger.Error(Caller, ex.Message, ex);
                    Updating = false;
                    RaisePropertyChanged(() => Updating);
                    ShowSomethingWentWrong(() => { }, ex);
                }
            }
        }

        /// <summary>
        /// Items are marked viewed before the base sync. SetItemsViewed swallows its own errors, so
        /// a failure there does not stop the sync.
        /// </summary>
        public override async Task SyncDataFromApi()
        {
            Updating = true;
            await SetItemsViewed();
            await base.SyncDataFromApi();
            Updating = false;
        }
        #endregion

        #region Screen Updater

        private ITimerService _timerService;

        /// <summary>
        /// InitTimer adds the tick handler on every call, so each start must be paired with
        /// StopScreenUpdater, which removes it.
        /// </summary>
        void StartScreenUpdater()
        {
            InitTimer();
            _timerService.StartDefaultTimer();
        }

        void StopScreenUpdater ()
        {
            // Lets a stop run safely before any start has created the timer service.
            if (_timerService == null) return;
            _timerService.StopTimer();
            DeinitTimer();
        }
        #endregion

        #region Events Handling

        /// <summary>
        /// Reloading from storage also resets paging, so the list starts again from page one.
        /// </summary>
        public void HandleEvent(PastSearchesChangedMessage message)
        {
            TryLoadFromStorage();
        }
        #endregion

        /// <summary>
        /// Resets paging before reading, so the first request asks for page 1 with offset 0.
        /// </summary>
        protected override List<FeedItemViewModel> LoadDataFromStorage()
        {
            _loadedPagesCount = 0;
            _removedItemsOffset = 0;
            IsLastPageReached = false;

            return RetrieveNextPageItems();
        }

        /// <summary>
        /// Works on a background task and always publishes a completion message, including when the
        /// last page was already reached and nothing was fetched.
        /// </summary>
        public void RequestNextPage()
        {
            Task.Run(() =>
            {
                try
                {
                    if (!IsLastPageReached)
                    {
                        List<FeedItemViewModel> items = RetrieveNextPageItems();
                        if (items?.Count > 0)
                        {
                            // Builds a new list and replaces Items instead of adding to the old
                            // one, so a reader holding the old list still sees it unchanged.
                            Items = Items.Concat(items).ToList();
                        }
                    }

                    EventHub.Publish(new FeedNextPageRequestCompete());
                }
                catch (Exception ex)
                {
                    Logger.Error(Caller, ex.Message, ex);

                    // After an error the feed is treated as ended, so later calls stop fetching
                    // until a reload resets the flag.
                    IsLastPageReached = true;
                    EventHub.Publish(new FeedNextPageRequestCompete("Error during feed retrieving. Please try again."));
                }
            });
        }

        /// <summary>
        /// Ignores the tap when there is no item or no connection. Analytics are sent before the
        /// lookup, so a tap with no related search is still tracked.
        /// </summary>
        public void OnItemSelected(FeedItemViewModel item)
        {
            if (item == null) return;

            if (!ConnectionHelper.CheckIsDeviceConnectedWithAlarm()) return;

            AnalyticsTracker.OnItemSelected(item);

            MySearchItemViewModel relatedMySearchItem = _feedManager.GetRelatedMySearchItem(item);
            if (relatedMySearchItem == null) return;

            OpenMySearchItem(relatedMySearchItem);
        }

        /// <summary>
        /// The local trackable state changes only after the manager call succeeds. The finally
        /// block publishes the load-finished message on every path, including the early return.
        /// </summary>
        public Task OnTrackItemSelected(FeedItemViewModel item)
        {
            return Task.Run(async () =>
            {
                try
                {
                    if (item == null || !await ConnectionHelper.CheckIsApiReachableWithAlarm(LoaderOption.WithoutLoader)) return;

                    await SetItemsViewed();

                    // Toggles from the tapped item's state, so an item with IsTrackable true sends
                    // false.
                    bool newState = !item.IsTrackable;
                    string signature = item.Signature;
                    await _pastSearchesManager.SetItemAsTrackable(item.Signature, newState, RequestPriority.UserInitiated);
                    // Updates every loaded item with the same signature, not just the tapped one.
                    SetTrackableStateForItems(signature, newState);

                    AnalyticsTracker.OnTrackItem(newState);
                }
                catch (Exception ex)
                {
                    Logger.Error(Caller, ex.Message, ex);
                    ShowSomethingWentWrong(() => { });
                }
                finally
                {
                    EventHub.Publish(LoadFinishedMessage);
                }
            });
        }

        /// <summary>
        /// The reachability check runs on the caller's thread before the item is disabled. A false
        /// result means not deleted or cancelled.
        /// </summary>
        public async Task<bool> OnDeleteItemSelected(FeedItemViewModel item)
        {
            if (item == null || !await ConnectionHelper.CheckIsApiReachableWithAlarm(LoaderOption.WithoutLoader)) return false;

            item.InteractionEnabled = false;
            
            bool isDeleted = await Task.Run(async () =>
            {
                try
                {
                    await SetItemsViewed();

                    // Confirmation comes after marking items viewed, and the delete analytics
                    // event below is sent whether or not the user confirms.
                    bool isItemDeleted = await AlertHelper.IsActionConfirmed(
                        AppStrings.DeleteItemConfirmation_Title,
                        AppStrings.FeedItem_DeleteItemConfirmation_Message);

                    if (isItemDeleted)
                    {
                        await _feedManager.DeleteItem(item.FeedEntityId, RequestPriority.UserInitiated);
                        
                        // Removal works on a copy that then replaces Items. If the item is no
                        // longer in the list, the result is false even though the server delete
                        // already ran.
                        var remainingItems = Items.ToList();
                        isItemDeleted = remainingItems.Remove(item);
                        Items = remainingItems;
                        // Counted once per confirmed server delete. For example, after one delete
                        // the next page request passes offset 1 with its page number.
                        _removedItemsOffset++;
                    }

                    AnalyticsTracker.OnDeleteItem();
                    return isItemDeleted;
                }
                catch (Exception ex)
                {
                    Logger.Error(Caller, ex.Message, ex);
                    ShowSomethingWentWrong(() => { });

                    return false;
                }
                finally
                {
                    // Runs on every path, so a failed or declined delete does not leave the item
                    // disabled.
                    item.InteractionEnabled = true;
                }                
            });

            return isDeleted;
        }

        public void SetInteractionEnabledForAll(bool enabled)
        {
            // Iterates a copy so the loop is unaffected if Items is replaced meanwhile.
            var itemsCopy = FeedItems.ToList();
            foreach (FeedItemViewModel item in itemsCopy)
            {
                item.InteractionEnabled = enabled;
            }
        }

        #region EmptyState

        /// <summary>
        /// Runs from the empty-state bottom button and tags the sign-in flow with the my-feed
        /// screen source before starting it.
        /// </summary>
        private void OnSignInUp()
        {
            var logInUpNavigation = App.IoCContainer.Resolve<SourceAuthenticationPattern>();
            logInUpNavigation.NavigationParameter.AnalyticsScreenSourceCode = GlobalConstants.AnalyticsEvents.analytics_screen_source.my_feed.ToString();

            logInUpNavigation.ExecutePattern();
        }

        protected override EmptyStateViewModel GetEmptyState() => GetEmptyState(ScreenType.MyFeed);

        protected override string GetEmptyStateDataTypeFailedText() => AppStrings.Alerts_EmptyState_DataTypeFailed;

        protected override string GetEmptyStateDownloadingText() => AppStrings.Alerts_DownloadingLabel;

        protected override string GetEmptyStateNormalText() => AppStrings.Alerts_EmptyStateLabel;

        protected override void EmptyStateBottomButtonTap() => OnSignInUp();

        #endregion

        #region Local methods

        /// <summary>
        /// Every current item gets the same UTC timestamp. The list is copied first, so a
        /// concurrent replacement of Items does not affect the loop.
        /// </summary>
        private void SetLocalItemsViewed()
        {
            if(FeedItems == null) return;
            
            DateTime nowUtc = DateTime.UtcNow;
            var itemsCopy = FeedItems.ToArray();

            for (int i = 0; i < itemsCopy.Length; i++)
            {
                FeedItemViewModel item = itemsCopy[i];
                item.FeedViewDateUtc = nowUtc;
            }
        }

        #endregion

        /// <summary>
        /// The timer service is resolved only once and reused. The tick handler is added on every
        /// call.
        /// </summary>
        void InitTimer()
        {
            if (_timerService == null)
                _timerService = App.IoCContainer.Resolve<ITimerService>();

            _timerService.ScheduledEvent += TimerTick;
        }

        void DeinitTimer()
        {
            _timerService.ScheduledEvent -= TimerTick;
        }

        /// <summary>
        /// Each tick only republishes the shared load-finished message.
        /// </summary>
        void TimerTick(object sender, EventArgs e)
        {
            EventHub.Publish(LoadFinishedMessage);
        }

        /// <summary>
        /// Requests page loaded-plus-one. The counter moves only when items come back, so an empty
        /// page is asked for again next time.
        /// </summary>
        private List<FeedItemViewModel> RetrieveNextPageItems()
        {
            List<FeedItemViewModel> items =
                _feedManager.GetFeedPage(_loadedPagesCount + 1, _pageCapacity, _removedItemsOffset);

            if (items?.Count > 0)
            {
                _loadedPagesCount++;
            }

            // With capacity 20: 12 items gives true, 20 gives false, 0 gives true. When items is
            // null the lifted comparison is false, so the flag stays false.
            IsLastPageReached = (items?.Count) < _pageCapacity;

            return items;
        }

        /// <summary>
        /// Builds the results-loading step: go back to root on a failed search, use the my-feed
        /// analytics source, no open event tracked yet, summary flow. The search wizard then
        /// decides whether to open the item.
        /// </summary>
        private void OpenMySearchItem(MySearchItemViewModel pastSearch)
        {
            SearchResultsLoadingNavigationParameter navigationParameter = 
                new SearchResultsLoadingNavigationParameter
                {
                    FailedSearchNavigation = FailedSearchNavigation.BackToRoot,
                    AnalyticsScreenSource = GlobalConstants.AnalyticsEvents.source.my_feed.ToString(),
                    OpenEventTracked = false,
                    InputFlow = FlowType.Summary
                };

            SingleScreen resultsNavigation =
                new SingleScreen(typeof(SearchResultsLoadingViewModel), navigationParameter);
            
            SearchWizard.TryOpenMySearchItem(pastSearch, resultsNavigation);
        }

        private void SetTrackableStateForItems(string signature, bool state)
        {
            IEnumerable<FeedItemViewModel> itemsToUpdate = Items.Where(i => i.Signature == signature);
            foreach (FeedItemViewModel itemToUpdate in itemsToUpdate)
            {
                itemToUpdate.IsTrackable = state;
            }
        }

        /// <summary>
        /// The server call comes first. If it throws, the local timestamps are skipped and the
        /// error is only logged, never rethrown. After ConfigureAwait(false), the local stamping
        /// may run off the UI thread.
        /// </summary>
        private async Task SetItemsViewed()
        {
            try
            {
                Logger.Debug(Caller, "Set feed items viewed");
                
                await _feedManager.SetItemsViewed().ConfigureAwait(continueOnCapturedContext: false);
                SetLocalItemsViewed();
            }
            catch (Exception ex)
            {
                Logger.Error(Caller, ex.Message, ex);
            }
        }

        #region Dispose
        /// <summary>
        /// A repeat call returns at once, so base.Dispose runs only on the first call. Managed
        /// cleanup of the timer and event hub runs only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                if (_timerService != null)
                {
                    _timerService.StopTimer();
                    _timerService.ScheduledEvent -= TimerTick;
                    _timerService.Dispose();
                    _timerService = null;
                }

                EventHub.Unsubscribe(this);
            }
            _disposed = true;
            base.Dispose(disposing);
        }
        #endregion
    }
}
