/*
 * Drives the saved-searches screen. It loads past searches from IPastSearchesManager into two
 * lists, starred at index 0 and unstarred at index 1, each sorted in descending order by
 * MySearchItemViewModel.Sort and mapped to item view models. The base collection class calls
 * LoadDataFromStorage and uses LoadFinishedMessage, DataType and Caller for loading and syncing.
 * Opening, deleting and toggling tracking on items go to the search wizard or the manager and are
 * reported to the screen analytics tracker. Past searches are marked viewed when the screen
 * disappears, before an API sync, and before each delete or track change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.MySearches;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Models.Deals;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.DAL.Entities.Deals;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Extentions;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs
{
    public class MySearchesViewModel : BaseSyncableCollection<object, List<MySearchItemViewModel>, MySearchesDataPrepared>, IAnalyticsNextViewSource
    {
        public bool IsIntroTutorialWasShown;

        private MySearchesDataPrepared _dataPreparedMessage;
        private readonly IPastSearchesManager _pastSearchesManager;
        private ISearchWizard _searchWizard;
        private IMySearchesScreenAnalytics _analyticsTracker;

        protected override string Caller => nameof(MySearchesViewModel);
        protected override UpdateType DataType => UpdateType.PastSearches;
        /// <summary>
        /// Created on first access and then reused for every load-finished notification.
        /// </summary>
        protected override MySearchesDataPrepared LoadFinishedMessage => _dataPreparedMessage ?? (_dataPreparedMessage = new MySearchesDataPrepared());
        private ISearchWizard SearchWizard => _searchWizard ?? (_searchWizard = App.IoCContainer.Resolve<ISearchWizard>());
        private IMySearchesScreenAnalytics AnalyticsTracker => _analyticsTracker ?? (_analyticsTracker = App.IoCContainer.Resolve<IMySearchesScreenAnalytics>());
        public string ScreenTitleLabelText => AppStrings.MySearches_ScreenTitle;
        public string StarredSearchesLabelText => AppStrings.MySearches_StarredSearches;
        public string OtherSearchesLabelText => AppStrings.MySearches_OtherSearches;
        public string OtherSearchesDetailsText => AppStrings.MySearches_OtherSearchesDetails;

        /// <summary>
        /// Before the first load Items is null, so the list is not reported as empty; a null
        /// sublist counts as zero items.
        /// </summary>
        public override bool IsEmptyList => Items != null && (StarredItems?.Count ?? 0) == 0 && (UnstarredItems?.Count ?? 0) == 0;

        /// <summary>
        /// These index positions depend on LoadDataFromStorage returning the starred list first and
        /// the unstarred list second.
        /// </summary>
        public List<MySearches.MySearchItemViewModel> StarredItems => Items?[0];
        public List<MySearches.MySearchItemViewModel> UnstarredItems => Items?[1];

        /// <summary>
        /// Follows IsEmptyList, so the sign-in flow started from the empty state carries
        /// empty_searches as its source.
        /// </summary>
        public override string ScreenSourceCode => IsEmptyList ? GlobalConstants.AnalyticsEvents.analytics_screen_source.empty_searches.ToString()
            : GlobalConstants.AnalyticsEvents.analytics_screen_source.my_searches.ToString();

        public MySearchesViewModel(IPastSearchesManager pastSearchesManager)
        {
            _pastSearchesManager = pastSearchesManager;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            TryLoadFromStorage();
            AnalyticsTracker.OnScreenOpened();
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();

            // The returned task is not awaited. SetItemsViewed catches and logs its own errors, so
            // leaving the screen neither waits on it nor fails because of it.
            SetItemsViewed();
        }

        protected override List<List<MySearches.MySearchItemViewModel>> LoadDataFromStorage()
        {
            var items = _pastSearchesManager.GetStarredUnstarredSearches();

            var starredList = items.Item1.OrderByDescending(MySearchItemViewModel.Sort).Select(p => AirPastSearchMapper.ToViewModel<MySearchItemViewModel, AirPastSearchEntity>(p)).ToList();
            var unstarredList = items.Item2.OrderByDescending(MySearchItemViewModel.Sort).Select(p => AirPastSearchMapper.ToViewModel<MySearchItemViewModel, AirPastSearchEntity>(p)).ToList();

            return new List<List<MySearches.MySearchItemViewModel>>() { starredList, unstarredList };
        }

        public override async Task SyncDataFromApi()
        {
            Updating = true;
            // Items are marked viewed before the base sync starts, and Updating stays set for the
            // whole sequence.
            await SetItemsViewed();
            await base.SyncDataFromApi();
            Updating = false;
        }

        public void OnItemSelected(MySearchItemViewModel item)
        {
            if (item == null)
                return;

            OpenMySearchItem(item);
        }

        public async Task<bool> OnDeleteItemSelected(MySearchItemViewModel item)
        {
            // If the API is not reachable, the helper shows its alert and the method returns false
            // without prompting or deleting.
            var connectionIsOk = await ConnectionHelper.CheckIsApiReachableWithAlarm(LoaderOption.WithoutLoader);
            if (!connectionIsOk)
                return false;

            var isSucceed = await Task.Run(async () =>
            {
                try
                {
                    // A null item returns false before any prompt, analytics event or server call.
                    if (item == null)
                        return false;

                    await SetItemsViewed();
                    var deleteConfirmed = await AlertHelper.IsActionConfirmed(AppStrings.DeleteItemConfirmation_Title, AppStrings.MySearches_DeleteItemConfirmation_Message, true);
                    if (deleteConfirmed)
                    {
                        // The server-side delete runs only after confirmation. If it throws, the
                        // catch below runs and the local lists keep the item.
                        await _pastSearchesManager.DeleteItem(item, RequestPriority.UserInitiated);
                    }

                    if (deleteConfirmed)
                    {
                        // Local removal checks the starred list first, then the unstarred list; an
                        // item found in neither list is left alone.
                        if (StarredItems.Contains(item))
                        {
                            StarredItems.Remove(item);
                        }
                        else if (UnstarredItems.Contains(item))
                        {
                            UnstarredItems.Remove(item);
                        }
                    }

                    // Sent whether or not the user confirmed the delete.
                    AnalyticsTracker.OnDeleteItem();

                    // Callers get false both for a cancelled prompt and for a failure.
                    return deleteConfirmed;
                }
                catch (Exception ex)
                {
                    Logger.Error($"{Caller}.{nameof(this.OnDeleteItemSelected)}()", ex.Message, ex);

                    // The error is swallowed after the alert, so the returned task completes with
                    // false instead of faulting.
                    ShowSomethingWentWrong(() => { });

                    return false;
                }
            });

            return isSucceed;
        }

        public async Task OnTrackItemSelected(MySearchItemViewModel item)
        {
            var connectionIsOk = await ConnectionHelper.CheckIsApiReachableWithAlarm(LoaderOption.WithoutLoader);
            if (!connectionIsOk || item == null)
                return;

            await Task.Run(async () =>
            {
                try
                {
                    // Blocks further interaction with this item while the request runs; the
                    // finally block turns it back on even after an error.
                    item.InteractionEnabled = false;

                    await SetItemsViewed();

                    // The item's local flag changes only after the manager call completes, so a
                    // failed request leaves the old state shown.
                    var newState = !item.IsTrackable;

                    await _pastSearchesManager.SetItemAsTrackable(item.Signature, newState, RequestPriority.UserInitiated);

                    item.IsTrackable = newState;
                    
                    AnalyticsTracker.OnTrackItem(newState);

                    // Reloads both lists from storage after the tracking change.
                    await LoadFromStorage();
                }
                catch (Exception ex)
                {
                    Logger.Error($"{Caller}.{nameof(this.OnTrackItemSelected)}()", ex.Message, ex);

                    ShowSomethingWentWrong(() => { });

                    // Unlike delete, the exception is rethrown after the alert, so the caller's
                    // awaited task faults.
                    throw;
                }
                finally
                {
                    if (item != null)
                    {
                        item.InteractionEnabled = true;
                    }
                }
            });
        }

        /// <summary>
        /// Runs as the empty-state button action and opens the sign-in flow tagged with the current
        /// screen source.
        /// </summary>
        private void OnSignInUp()
        {
            var navigationPattern = App.IoCContainer.Resolve<SourceAuthenticationPattern>();
            navigationPattern.NavigationParameter.AnalyticsScreenSourceCode = ScreenSourceCode;
            navigationPattern.ExecutePattern();
        }

        protected override void EmptyStateBottomButtonTap()
        {
            OnSignInUp();
        }

        protected override EmptyStateViewModel GetEmptyState()
        {
            return GetEmptyState(ScreenType.MySearches);
        }

        protected override string GetEmptyStateDataTypeFailedText()
        {
            return AppStrings.MySearches_EmptyState_DataTypeFailed;
        }

        protected override string GetEmptyStateDownloadingText()
        {
            return AppStrings.MySearches_DownloadingLabel;
        }

        protected override string GetEmptyStateNormalText()
        {
            return AppStrings.MySearches_EmptyStateLabel;
        }

        private void OpenMySearchItem(MySearchItemViewModel item)
        {
            AnalyticsTracker.OnItemSelected(item);

            // The trip-dates screen and its parameters are handed to the search wizard together
            // with the item; a failed search is set to navigate back to the root.
            var navigationPoint = new SingleScreen(typeof(TripDatesInputViewModel), new SearchWizardNavigationParameter
            {
                FailedSearchNavigation = FailedSearchNavigation.BackToRoot,
                AnalyticsScreenSource = GlobalConstants.AnalyticsEvents.source.my_searches.ToString(),
                PassengersCabinHelperType = PassengersCabinHelperType.SearchWizard
            });
            
            SearchWizard.TryOpenMySearchItem(item, navigationPoint);
        }

        private async Task SetItemsViewed()
        {
            try
            {
                Logger.Debug(Caller, "Set past searches viewed");
                // ConfigureAwait(false) lets the continuation run off the caller's context. Any
                // exception is logged and swallowed, so every caller proceeds even when marking
                // fails.
                await _pastSearchesManager.SetPastSearchesViewed().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Logger.Error(Caller, ex.Message, ex);
            }
        }
    }
}
