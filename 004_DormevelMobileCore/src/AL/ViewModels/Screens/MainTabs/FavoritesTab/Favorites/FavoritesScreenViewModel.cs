/*
 * Shows the user's favorite itineraries as cards, loaded from the favorites manager in the chosen
 * sort order through the base syncable collection. Each sync marks items as viewed before the base
 * sync runs, and the items are marked again whenever the view disappears. Removing one item or a
 * whole search group asks for confirmation, runs the removal, then reloads from storage whatever
 * the outcome. Tapping an expired itinerary opens an alert instead of the details screen; from
 * there a new search is built from freshly fetched offer details. The sort kind is read from the
 * manager on the first storage load and then changed only through the sorting menu.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Common;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FavoriteItineraryDetails;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.WebClient;
using Newtonsoft.Json;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites
{
    public sealed class FavoritesScreenViewModel : BaseSyncableCollection<object, ItineraryFavoriteCardViewModel, ItineraryFavoritesDataPrepared>
    {
        /// <summary>
        /// Set after the first storage load has taken the saved sort kind from the manager, so
        /// later loads keep the kind chosen in the menu.
        /// </summary>
        private bool _lastSortingKindRetrieved;
        private readonly IItineraryFavoritesManager _itineraryFavoritesManager;
        private readonly IFavoriteOfferDetailsManager _favoriteOfferManager;
        private readonly ISearchWizard _searchWizard;
        private IFavoritesAnalytics _analyticsTracker;
        private FavoritesSortingKind _sortingKind;

        private IFavoritesAnalytics AnalyticsTracker => _analyticsTracker ?? (_analyticsTracker = App.IoCContainer.Resolve<IFavoritesAnalytics>());

        protected override string Caller => nameof(FavoritesScreenViewModel);

        /// <summary>
        /// Created once in the constructor; the same instance is returned every time.
        /// </summary>
        protected override ItineraryFavoritesDataPrepared LoadFinishedMessage { get; }

        protected override UpdateType DataType => UpdateType.ItineraryFavorites;

        public override string ScreenSourceCode => GlobalConstants.AnalyticsEvents.source.favorite_itny.ToString();

        /// <summary>
        /// The sorting button is hidden while the list is empty.
        /// </summary>
        public bool SortingButtonVisible => !IsEmptyList;

        public FavoritesSortingKind SortingKind
        {
            get => _sortingKind;
            // Every assignment reloads the list from storage so the new order shows at once. This
            // includes the first assignment inside LoadDataFromStorage.
            set
            {
                _sortingKind = value;
                TryLoadFromStorage();
            }
        }

        public FavoritesScreenViewModel(IItineraryFavoritesManager itineraryFavoritesManager,
            IFavoriteOfferDetailsManager favoriteOfferManager,
            ISearchWizard searchWizard)
        {
            _itineraryFavoritesManager = itineraryFavoritesManager;
            _favoriteOfferManager = favoriteOfferManager;
            _searchWizard = searchWizard;
            LoadFinishedMessage = new ItineraryFavoritesDataPrepared();
        }

        // We want to update the tab independently of Base tab Syncing since we want to 
        // set all the synced items as Viewed every time this tab/screen is opened/refreshed.
        public override async Task SyncDataFromApi()
        {
            // Updating stays true across both awaits. SetItemsViewed logs and swallows its own
            // errors, so the base sync still runs if marking fails.
            Updating = true;
            await SetItemsViewed();
            await base.SyncDataFromApi();
            Updating = false;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // The list is reloaded from storage each time the view appears, so removals and
            // updates made elsewhere show up. The first load also picks up the saved sort kind.
            TryLoadFromStorage();
            AnalyticsTracker.OnFavoritesTabScreenOpened();
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            // Not awaited, so the view can disappear at once. Failures are logged inside
            // SetItemsViewed.
            SetItemsViewed().ConfigureAwait(false);
        }

        public void OnItemSelected(ItineraryFavoriteCardViewModel item)
        {
            // A null card, a null itinerary or an empty signature is ignored.
            if (string.IsNullOrEmpty(item?.ItineraryViewModel?.Signature))
            {
                return;
            }
            var itinerary = item.ItineraryViewModel;
            // An expired itinerary never opens the details screen; the alert offers a new search
            // instead.
            if (itinerary.IsExpired)
            {
                DisplayExpiredItineraryAlert(itinerary);
                return;
            }
            Navigator.NavigateTo(new SingleScreen(typeof(FavoriteItineraryDetailsViewModel), 
                new FavoriteItineraryDetailsNavigationParameter
                {
                    ItineraryType = itinerary.ItineraryType.Convert(),
                    ItinerarySignature = itinerary.Signature,
                    SearchSignature = itinerary.SearchSignature
                }));
        }

        public async Task OnItemUntrack(ItineraryFavoriteViewModel item)
        {
            // After the user confirms, the single-item action runs; the list is reloaded in every
            // case by AskToDoAndReload.
            await AskToDoAndReload(OnItemUntrackAction, item,
                AppStrings.FavoriteItnyDetails_MarkAsUnfavorite_AlertTitle,
                AppStrings.FavoriteItnyDetails_MarkAsUnfavorite_AlertMessage)
                    .ConfigureAwait(false);
        }

        public async Task OnGroupUntrack(ItineraryFavoriteViewModel item)
        {
            // The confirmation message includes the route text of the tapped item.
            await AskToDoAndReload(OnGroupUntrackAction, item,
                AppStrings.FavoriteItnyDetails_MarkAsUnfavorite_AlertTitle,
                string.Format(AppStrings.FavoriteItnyDetails_MarkGroupAsUnfavorite_AlertMessage, item.RouteText))
                    .ConfigureAwait(false);
        }

        public string GetSortingIconName()
        {
            // Any sort kind without an icon gives an empty name.
            switch (_sortingKind)
            {
                case FavoritesSortingKind.LastSearch:
                    return "ic_sort_last_search";
                case FavoritesSortingKind.Departure:
                    return "ic_sort_departure";
                default:
                   return string.Empty;

            }
        }

        public void OnSortingButtonClick()
        {
            // The current kind is shown checked. Picking an option assigns SortingKind, and its
            // setter reloads the list.
            AlertHelper.ShowCheckMenuOptionsDialog(AppStrings.SortBy, new List<CheckBoxDialogOption>{
                new CheckBoxDialogOption
                {
                    Title = AppStrings.Favorites_Sorting_LastSearch,
                    Checked = SortingKind == FavoritesSortingKind.LastSearch,
                    OptionAction = () =>SortingKind = FavoritesSortingKind.LastSearch
                },
                new CheckBoxDialogOption
                {
                    Title = AppStrings.Favorites_Sorting_Departure,
                    Checked = SortingKind == FavoritesSortingKind.Departure,
                    OptionAction = () =>SortingKind = FavoritesSortingKind.Departure
                }
            });
        }

        protected override EmptyStateViewModel GetEmptyState()
        {
            return GetEmptyState(ScreenType.Favorites);
        }

        protected override string GetEmptyStateDataTypeFailedText()
        {
            return AppStrings.Favorites_EmptyState_DataTypeFailed;
        }

        protected override string GetEmptyStateDownloadingText()
        {
            return AppStrings.Favorites_DownloadingLabel;
        }

        protected override string GetEmptyStateNormalText()
        {
            return AppStrings.Favorites_EmptyStateLabel;
        }

        protected override List<ItineraryFavoriteCardViewModel> LoadDataFromStorage()
        {
            // Only the first load reads the last-used sort kind from the manager.
            if (!_lastSortingKindRetrieved)
            {
                SortingKind = _itineraryFavoritesManager.GetLastSortingKind();
                _lastSortingKindRetrieved = true;
            }
            return _itineraryFavoritesManager.GetAll(SortingKind);
        }

        protected override void EmptyStateBottomButtonTap()
        {
            var navPattern = App.IoCContainer.Resolve<SourceAuthenticationPattern>();
            // The analytics source code is set on the pattern's parameter before the pattern runs.
            navPattern.NavigationParameter.AnalyticsScreenSourceCode = ScreenSourceCode;
            navPattern.ExecutePattern();
        }

        private async Task SetItemsViewed()
        {
            // Errors are logged and not rethrown, so callers such as the sync and the
            // view-disappear path carry on.
            try
            {
                Logger.Debug(Caller, $"Set itny favorites as viewed");
                await _itineraryFavoritesManager.SetItemsViewed().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Logger.Error(Caller, e.Message, e);
            }
        }

        private async Task OnItemUntrackAction(ItineraryFavoriteViewModel item)
        {
            if(item == null)
            {
                return;
            }
            try
            {
                // The analytics event is tracked only after the unfavorite call succeeds. A
                // NetworkException shows a network-issue dialog with its own message; any other
                // exception shows the generic error.
                await _itineraryFavoritesManager.MarkAsUnfavorite(item.Signature).ConfigureAwait(false);
                AnalyticsTracker.OnFavoriteButtonClicked(false,
                    GlobalConstants.AnalyticsEvents.Favorites.source.favorites_tab);
            }
            catch (NetworkException networkException)
            {
                Logger.Error(nameof(OnItemUntrackAction), networkException.Message, networkException);
                AlertHelper.ShowOkDialog(networkException.Message,
                    AppStrings.Error_Network_Issue_Title,
                    AppStrings.Message_Ok,
                    null);
            }
            catch (Exception e)
            {
                Logger.Error(Caller, e.Message, e);
                ShowSomethingWentWrong(null, e);
            }
        }

        private async Task OnGroupUntrackAction(ItineraryFavoriteViewModel item)
        {
            if (item == null)
            {
                return;
            }
            // The group action stops before calling the manager when the API is not reachable.
            var hasInternet = await ConnectionHelper.CheckIsApiReachableWithAlarm();
            if (!hasInternet)
            {
                return;
            }
            try
            {
                // The whole group is removed by its search signature, not by the item signature.
                await _itineraryFavoritesManager.MarkGroupAsUnfavorite(item.SearchSignature)
                .ConfigureAwait(false);
                AnalyticsTracker.OnDeleteFavoriteGroup();
            }
            catch (Exception e)
            {
                Logger.Error(Caller, e.Message, e);
                ShowSomethingWentWrong(null, e);
            }
        }

        /// <summary>
        /// The loader is shown only after the user confirms. The finally block reloads from storage
        /// and hides the loader in every case: when the user declines, when the action succeeds and
        /// when it throws.
        /// </summary>
        private async Task AskToDoAndReload(Func<ItineraryFavoriteViewModel, Task> funcTask, ItineraryFavoriteViewModel item, string title, string message)
        {
            try
            {
                if (await AlertHelper.IsActionConfirmed(title, message).ConfigureAwait(false))
                {
                    AlertHelper.Loader.Show(AppStrings.Loader_Processing);
                    await funcTask.Invoke(item).ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                Logger.Error(Caller, e.Message, e);
                ShowSomethingWentWrong(null, e);
            }
            finally
            {
                TryLoadFromStorage();
                AlertHelper.Loader.Hide();
            }
        }

        private void DisplayExpiredItineraryAlert(ItineraryFavoriteViewModel itinerary)
        {
            // Cancel carries no action. The positive option starts a new search, and its title is
            // lowercased and then given a capital first letter.
            var options = new List<DialogOption>
            {
                new DialogOption
                {
                    Kind = DialogOptionKind.Neutral,
                    OptionAction = null,
                    Title = AppStrings.Cancel
                },
                new DialogOption
                {
                    Kind = DialogOptionKind.Positive,
                    OptionAction = async () => await StartNewSearch(itinerary),
                    Title = AppStrings.FavoriteItinerary_SoldOutError_NewSearch.ToLower().FirstLetterToUpperCase()
                }
            };
            AlertHelper.ShowOptionsDialog(
                AppStrings.Favorite_ItineraryExpiredAlertBody,
                 AppStrings.Favorite_ItineraryExpiredAlertHeader,
                 options);
        }

        /// <summary>
        /// Fetches the favorite's offer details with user-initiated priority. It hands the DTO to
        /// the navigation pattern only when an air itinerary is present and its state is OK, and
        /// otherwise shows the generic error. Other exceptions are only logged. The finally block
        /// hides the loader on every path, including the early return.
        /// </summary>
        private async Task StartNewSearch(ItineraryFavoriteViewModel itinerary)
        {
            try
            {
                AlertHelper.Loader.Show();
                var requestData = await _favoriteOfferManager
                    .GetItineraryDetails(itinerary.Signature, RequestPriority.UserInitiated)
                    .ConfigureAwait(false);
                var dto = requestData.OfferDetailsDTO;
                if (dto.AirItinerary == null || dto.State != AirItineraryState.OK)
                {
                    ShowSomethingWentWrong(null, null);
                    return;
                }
                FavoriteItineraryNavigationPattern.StartNewSearch(dto, _searchWizard, Navigator);
            }
            catch (Exception e)
            {
                Logger.Error(nameof(StartNewSearch), e.Message, e);
            }
            finally
            {
                AlertHelper.Loader.Hide();
            }
        }
    }
}
