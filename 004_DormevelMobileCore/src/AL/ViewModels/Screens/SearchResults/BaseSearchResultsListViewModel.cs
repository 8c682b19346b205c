/*
 * Drives a screen that lists flight search results. Each time the view appears it pulls a sorted,
 * filtered result model from the results manager and copies its itineraries, sort kind,
 * alternative-dates button and banners into bindable properties, then raises change notifications
 * so the view redraws and, when the list changed, scrolls to the top. Choosing a sort or clearing
 * filters runs the same refresh. The notify-me toggle writes the trackable flag through the
 * past-searches manager on a background task. Persisted one-shot flags decide when the sort
 * tutorial and the rate dialog appear. Subclasses supply the result type, the manager call that
 * builds the list and the reaction to a selected itinerary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.AlternativeDates;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.EmptyState;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters.Analytics;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters.FiltersList;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.PricePredict;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Extentions;
using Dormevel.Mobile.Core.Utils.Formatters;
using Dormevel.Mobile.Core.Utils.WebClient;
using Utilities.Extensions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults
{
    /// <summary>
    /// Shared base for result-list screens: T is the navigation parameter the screen is opened
    /// with, and TResults is the itinerary row type that the subclass's manager call returns.
    /// </summary>
    public abstract class BaseSearchResultsListViewModel<T, TResults> : BaseSearchResultsViewModel<T>,
        IFavoriteClickHandler
        where T : SearchResultsNavigationParameter
        where TResults : BaseItineraryViewModel
    {
        private readonly ISearchResultsFiltersManager _filtersManager;
        private readonly IFavoriteStateSwitcherFactory _favoriteStateSwitcherFactory;
        /// <summary>
        /// These four fields are filled lazily by the properties below on first access, so the
        /// constructor takes only the filters manager and the switcher factory.
        /// </summary>
        private IOneShotActionManager _oneShotActionManager;
        private IPastSearchesManager _pastSearchesManager;
        private Services.IRateThisAppService _rateThisAppService;
        private FiltersAnalytics _filtersAnalytics;

        /// <summary>
        /// Set after the first open event so that TrackSearchOpenEvent reports at most once for
        /// each instance.
        /// </summary>
        private bool _isOpenTracked;
        /// <summary>
        /// Copied from the result model on every refresh; it decides whether the BestTotal sort
        /// option and the sort tutorial are offered.
        /// </summary>
        private bool _resultsHaveCheaperTotal;
        private EntryRulesBannerViewModel _entryRulesBanner;
        /// <summary>
        /// Starts from the persisted one-shot flag on each appearance; the notify-me submit,
        /// dismiss and toggle handlers also set it to true.
        /// </summary>
        private bool _isSearchResultsWasShownBefore;
        /// <summary>
        /// Pushed to the manager before each fetch, then overwritten with the SortType the manager
        /// reports back.
        /// </summary>
        private SortKind _sortKind = SortKind.LowestPrice;
        /// <summary>
        /// Reread from the filters manager after each refresh; it feeds IsFiltersSet and the filter
        /// button title.
        /// </summary>
        private int _countOfAppliedFilters;

        internal abstract SearchResultsType SearchResultsType { get; }

        protected abstract SearchResultModel<TResults> GetResultsListFromManager();

        public abstract void OnSelectedSearch(IItineraryViewModel itinerary);

        /// <summary>
        /// Starts as true, is flipped by the notify-me button and is reset from the last known
        /// price when a past search arrives.
        /// </summary>
        public bool IsTrackableSearch { get; private set; } = true;

        /// <summary>
        /// The value never changes; only the property-changed notification for it matters, so
        /// raising it tells the view to scroll to the top.
        /// </summary>
        public object ScrollToTopRequest { get; } = new object();

        public string EditSearchButtonText = AppStrings.Edit.ToUpper();


        private IOneShotActionManager OneShotActionManager
            => _oneShotActionManager ?? (_oneShotActionManager = App.IoCContainer.Resolve<IOneShotActionManager>());

        protected IPastSearchesManager PastSearchesManager
            =>
                _pastSearchesManager ??
                (_pastSearchesManager = App.IoCContainer.Resolve<IPastSearchesManager>());

        private Services.IRateThisAppService RateThisAppService
            => _rateThisAppService ?? (_rateThisAppService = App.IoCContainer.Resolve<Services.IRateThisAppService>());

        private FiltersAnalytics FiltersAnalytics => _filtersAnalytics ?? (_filtersAnalytics = new FiltersAnalytics());

        /// <summary>
        /// An empty or not yet loaded list also counts as shown.
        /// </summary>
        public virtual bool IsSearchResultsWasShownBefore => _isSearchResultsWasShownBefore || IsEmptyState;

        public List<TResults> Results { get; private set; }
        public List<BaseScrollableItemViewModel> TopScrollableWidgets { get; private set; } = new List<BaseScrollableItemViewModel>();

        /// <summary>
        /// A new empty-state model is built on every read, using the current filter state.
        /// </summary>
        public SearchResultsEmptyStateViewModel EmptyStateScreen =>
            SearchResultsEmptyStateViewModel.CreateEmptyStateScreen<T, TResults>(this, IsFiltersSet);

        /// <summary>
        /// A null list before the first refresh counts as empty, just like an empty one.
        /// </summary>
        public bool IsEmptyState => Results == null || Results.Count == 0;
        public bool AllowHeaderBarCompression => !IsEmptyState;

        public PricePredictViewModel PredictWidget { get; private set; }

        protected bool IsMixedPaxSearch => SearchModel.IsMixedPax();

        public SortKind SortKind => _sortKind;

        public string ButtonFiltersTitle => GetButtonFiltersTitle().ToUpper();

        public bool IsFiltersSet => _countOfAppliedFilters > 0;

        public string NotifyMeButtonText => IsTrackableSearch
            ? AppStrings.SearchResult_DontNotifyMeButtonText.ToUpper()
            : AppStrings.SearchResult_NotifyMeButtonText.ToUpper();

        public string TutorialDescriptionText => AppStrings.SearchResults_TutorialText;

        /// <summary>
        /// The button is hidden before a navigation parameter exists and in the change-dates flow.
        /// </summary>
        public bool ShowNotifyMeButton => NavigationParameter != null &&
                                          NavigationParameter.InputFlow != FlowType.ChangeDates;

        public ChangeAlternativeDatesButtonViewModel ChangeAltDatesButton { get; private set; }

        public bool ShowChangeAltDatesButton => ChangeAltDatesButton != null;
        public virtual bool ShowPricePredictionChart => PredictWidget != null && PredictWidget.HasPrediction;

        public bool ShowSortTutorial { get; private set; }
        public BaseWaiverModel ConfidenceViewModel { get; private set; }

        /// <summary>
        /// Services not passed in here are resolved from the container only when first used.
        /// </summary>
        protected BaseSearchResultsListViewModel(
            ISearchResultsFiltersManager filtersManager,
            IFavoriteStateSwitcherFactory favoriteStateSwitcherFactory)
        {
            _filtersManager = filtersManager;
            _favoriteStateSwitcherFactory = favoriteStateSwitcherFactory;
            // GetConfidenceModel is virtual and reads the abstract SearchResultsType, so overrides
            // run here before the derived constructor body and must not depend on fields it sets.
            this.ConfidenceViewModel = GetConfidenceModel();
        }

        public override void ViewCreated()
        {
            base.ViewCreated();
            // The widget must exist before ViewAppeared, because ObtainResults updates it once
            // results are present.
            PredictWidget = new PricePredictViewModel();
            PredictWidget.SearchResultsType = SearchResultsType;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // The shown-once flag is loaded first so that ObtainResults, through
            // SetResultsWasShownOnce, sees the persisted value.
            InitIsSearchResultsWasShownBefore();
            ObtainResults();
            LoadLastKnownPriceIfNeeded(true);
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            // Leaving the screen marks the sort tutorial as seen for good, but only if it was
            // shown.
            SetSortTutorialAsShown();
        }

        /// <summary>
        /// Fetches a fresh result model and republishes every derived property. ObtainResults and
        /// ApplySortToResults rely on it, and the order of steps matters, as the comments below
        /// explain.
        /// </summary>
        protected virtual void RefreshResultsList()
        {
            // The manager sorts by this value, so it is set before the list is requested.
            SearchResultsManager.SortKind = _sortKind;
            var resultModel = GetResultsListFromManager();
            ConfidenceViewModel = GetConfidenceModel();
            // The confidence banner stays only if at least one itinerary has WaiverApplicable. For
            // example, with three rows and none applicable it is hidden even when its own model
            // was visible.
            if (ConfidenceViewModel.Visible)
            {
                if (!resultModel.ItineraryViewModels.Exists(v => v.WaiverApplicable))
                {
                    ConfidenceViewModel.Visible = false;
                }
            }
            // The change-dates flow always hides the banner, whatever the check above decided.
            ConfidenceViewModel.Visible &= (NavigationParameter.InputFlow != FlowType.ChangeDates);
            RaisePropertyChanged(() => ConfidenceViewModel);
            // The manager may settle on a different sort than the one asked for, so its reported
            // SortType wins.
            _sortKind = resultModel.SortType;
            RaisePropertyChanged(() => SortKind);
            // This must run before Results is replaced, because it compares the old list against
            // the new one.
            var shouldScrollToTop = ShouldScrollToTop(resultModel);
            Results = resultModel.ItineraryViewModels;
            ChangeAltDatesButton = resultModel.ChangeDatesButton;
            if (ShowChangeAltDatesButton)
            {
                // The button model comes from the manager, so its click handler is attached on
                // every refresh.
                ChangeAltDatesButton.ClickAction = OnAlternativeDatesButtonClick;
            }

            // Both the cheaper-total flag and the entry-rules banner must be set before
            // AddTopScrollableWidgets, which reads them.
            _resultsHaveCheaperTotal = resultModel.HaveCheaperTotalPrice;
            SetupEntryRulesBanner(resultModel);
            if (Results != null && Results.Any())
            {
                AddTopScrollableWidgets();
            }

            HandleDatesChanged(resultModel.CurrentDates, resultModel.DatesChanged);
            RaisePropertyChanged(() => Results);
            RaisePropertyChanged(() => HeaderBarViewModel);
            // The count is read after the fetch so that the title and IsFiltersSet match the
            // filters the manager applied.
            _countOfAppliedFilters = _filtersManager.ActiveFiltersCount();
            RaisePropertyChanged(() => IsFiltersSet);
            if (shouldScrollToTop)
            {
                RaisePropertyChanged(() => ScrollToTopRequest);
            }
        }

        protected virtual void HandleDatesChanged(SearchDates searchDates, bool changed)
        {
            // The header shows at most two departure dates for a flexible search and
            // DateDisplayLimit otherwise.
            HeaderBarViewModel.IsDatesChanged = changed;
            var isFlexibleSearch = SearchModel.IsFlexibleSearch();
            HeaderBarViewModel.DatesTitle =
                DateFormatter.GetDatesTitle(isFlexibleSearch, isFlexibleSearch ? 2 : DateDisplayLimit,
                    searchDates.DepartureDates);
        }

        protected void NavigateToOfferDetails(IItineraryViewModel itinerary)
        {
            Navigator.NavigateTo(new SingleScreen(OfferDetailsScreenType, GetOfferDetailsNavigationParameter(itinerary)));
        }

        /// <summary>
        /// By default the package offer-details screen opens; subclasses can override both this
        /// type and the parameter below.
        /// </summary>
        protected virtual Type OfferDetailsScreenType => typeof(OfferDetailsForPackageViewModel);

        /// <summary>
        /// The parameter carries the manager's cache key and the itinerary id, so the details
        /// screen can find the same itinerary in the cached results.
        /// </summary>
        protected virtual SearchResultDetailsNavigationParameters GetOfferDetailsNavigationParameter(
            IItineraryViewModel itinerary) =>
            new OfferDetailsForPackageNavigationParamter(SearchResultsManager.CurrentSearchResultsType)
            {
                CacheKey = SearchResultsManager.CacheKey,
                ItitneraryID = itinerary.Id,
                ItineraryType = itinerary.ItineraryType.Convert(),
                IsAlternativeDateItinerary = itinerary.IsAlternativeDate,
            };

        /// <summary>
        /// Builds the sort menu with the current kind checked. BestTotal is added only when the
        /// last result model reported a cheaper total price.
        /// </summary>
        public void OnClickSortButton()
        {
            var options = new List<CheckBoxDialogOption>()
            {
                GetDialogSortOption(SortKind.LowestPrice),
                GetDialogSortOption(SortKind.BestValue),
                GetDialogSortOption(SortKind.Duration)
            };
            if (_resultsHaveCheaperTotal)
            {
                options.Add(GetDialogSortOption(SortKind.BestTotal));
            }

            AlertHelper.ShowCheckMenuOptionsDialog(AppStrings.SortBy, options);
        }

        protected override SearchResultsHeaderBarViewModel GetHeaderBarViewModel()
        {
            var cleanModel = base.GetHeaderBarViewModel();
            cleanModel.EditButtonVisible = true;
            return cleanModel;
        }

        public void OnClickFilterButton()
        {
            Navigator.NavigateTo(new SingleScreen(typeof(FiltersListViewModel), GetFiltersNavigationParameter()));
        }

        /// <summary>
        /// Filters are reset, the manager reapplies them and only then is the list fetched again;
        /// fetching earlier would show stale rows.
        /// </summary>
        public void OnClickClearFiltersButton()
        {
            _filtersManager.ResetAllFilters();
            SearchResultsManager.ApplyFilters();
            ObtainResults();
            FiltersAnalytics.OnResetAllFilters(SearchResultsType, GlobalConstants.AnalyticsEvents.Filters.SearchResultsSource,
                NavigationParameter.InputFlow);
        }

        /// <summary>
        /// Checks reachability first and returns without any change if the API is unreachable. The
        /// flag is flipped before the request so that the new value is sent, and any failure
        /// restores the previous value.
        /// </summary>
        public async Task OnClickNotifyMeButton()
        {
            var connected = await ConnectionHelper.CheckIsApiReachableWithAlarm(LoaderOption.WithoutLoader);
            if (!connected)
            {
                return;
            }

            var prev = IsTrackableSearch;
            IsTrackableSearch = !IsTrackableSearch;

            await Task.Run(async () =>
            {
                try
                {
                    var signature = SearchModel.Signature;
                    await PastSearchesManager.SetItemAsTrackable(signature, IsTrackableSearch,
                        RequestPriority.UserInitiated);
                }
                catch (Exception ex)
                {
                    IsTrackableSearch = prev;
                    RaisePropertyChanged(() => IsTrackableSearch);
                    // Network failures get a dedicated dialog; every other exception shows the
                    // generic error.
                    if (ex as NetworkException != null)
                    {
                        AlertHelper.ShowOkDialog(AppStrings.Error_App_Api_IsNotReachable,
                            AppStrings.Error_Network_Issue_Title, AppStrings.Message_Ok);
                    }
                    else
                    {
                        ShowSomethingWentWrong(() => { });
                    }
                }
                finally
                {
                    // Runs on success and on failure, so analytics records the flag after any
                    // rollback, and the screen counts as shown either way.
                    SearchResultAnalytics.OnSetResultAsTrackable(IsTrackableSearch, SearchResultsType);
                    _isSearchResultsWasShownBefore = true;
                }
            });
        }

        public void OnAlternativeDatesButtonClick()
        {
            // The alternative-dates screen receives the current navigation parameter, the button
            // type computed for analytics and the result type.
            var param = new AlternativeCalendarNavigationParameter(NavigationParameter,
                SearchResultAnalytics.GetAltDatesButtonType<T, TResults>(this, SearchModel.IsFlexibleSearch()), SearchResultsType);
            Navigator.NavigateTo(new SingleScreen(typeof(AlternativeDatesViewModel), param));
        }

        public override void NavigateBack()
        {
            // Back from the results list always goes to the root rather than to the previous
            // screen.
            Navigator.BackToRoot();
        }

        public override void HandleEvent(Mobile.Core.AL.ViewModels.EventMessages.SearchFlights.PastSearchObtainedMessage message)
        {
            // A past search that has loaded resets the toggle to the trackable state stored with
            // the last known price.
            IsTrackableSearch = LastKnownPrice.IsTrackable;
            RaisePropertyChanged(() => IsTrackableSearch);
        }

        /// <summary>
        /// Marks the notice as handled and then re-sends the current trackable flag without
        /// waiting. An unreachable API skips the call, and errors are only logged, so the user sees
        /// nothing.
        /// </summary>
        public void OnDiscardNotification()
        {
            _isSearchResultsWasShownBefore = true;
            SearchResultAnalytics.OnTutorialNotifyMeDismiss<T, TResults>(this);

            Task.Run(async () =>
            {
                try
                {
                    var connected = await ConnectionHelper.CheckIsApiReachableWithAlarm(LoaderOption.WithoutLoader);
                    if (!connected)
                    {
                        return;
                    }

                    await PastSearchesManager.SetItemAsTrackable(SearchModel.Signature, IsTrackableSearch,
                        RequestPriority.UserInitiated);
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(OnDiscardNotification), ex.Message, ex);
                }
            });
        }

        public void OnSubmitNotification()
        {
            _isSearchResultsWasShownBefore = true;
            SearchResultAnalytics.OnTutorialNotifyMeSubmit<T, TResults>(this);
        }

        /// <summary>
        /// A new switcher is made for each click and given the manager's cache key, so the favorite
        /// refers to the cached result set.
        /// </summary>
        public Task OnFavoriteButtonClick(IItineraryViewModel itinerary)
        {
            var switcher = _favoriteStateSwitcherFactory.CreateSwitcher();
            return switcher.SwitchFavoriteState(itinerary, SearchResultsManager.CacheKey);
        }

        /// <summary>
        /// Matches the signature without regard to case, so that, for example, "ABC" and "abc" find
        /// the same itinerary.
        /// </summary>
        public int GetIndexBySignature(string signature)
        {
            return Results.IndexOf(itn =>
                string.Equals(itn.Signature, signature, StringComparison.OrdinalIgnoreCase));
        }

        internal override void OnHeaderBarEditSearchClicked()
        {
            base.OnHeaderBarEditSearchClicked();
            NavigateToEdit();
        }

        protected void NavigateToEdit()
        {
            // The wizard keeps its state, and the change-dates flow is kept, while any other flow
            // becomes Edit.
            var param =
                new SearchWizardNavigationParameter(NavigationParameter)
                {
                    ResetSearchWizard = false,
                    InputFlow = NavigationParameter.InputFlow == FlowType.ChangeDates
                        ? FlowType.ChangeDates
                        : FlowType.Edit,
                };

            Navigator.NavigateTo(new SingleScreen(typeof(SearchSummaryViewModel), param));
            // Analytics receives the flow of this screen, not the flow sent to the summary screen.
            SearchResultAnalytics.OnEditSearch(SearchResultsType, NavigationParameter.InputFlow);
        }

        protected void TrackSearchOpenEvent()
        {
            if (_isOpenTracked)
                return;

            TrackSearchOpenEventAction();
            _isOpenTracked = true;
        }

        protected virtual void TrackSearchOpenEventAction()
        {
            SearchResultAnalytics.OnResultOpened<T, TResults>(this, SearchWizard);
        }

        protected virtual FiltersListNavigationParameter GetFiltersNavigationParameter()
        {
            var param = new FiltersListNavigationParameter();
            param.SearchType = NavigationParameter.InputFlow;
            param.TripType = SearchModel.Flights.TripType;
            return param;
        }

        protected virtual BaseWaiverModel GetConfidenceModel()
        {
            // The base banner model is chosen by SearchResultsType; subclasses may override it.
            return Screens.ConfidenceViewModel.GetConfidenceBanner<Screens.ConfidenceViewModel>(SearchResultsType);
        }

        /// <summary>
        /// Refreshes the list and, only when rows exist, records the shown-once state and updates
        /// the price prediction. Argument-null and null-reference failures go back to the root; any
        /// other exception goes through NavigateBack, which subclasses may override.
        /// </summary>
        private void ObtainResults()
        {
            try
            {
                RefreshResultsList();
                if (IsEmptyState)
                {
                    return;
                }

                SetResultsWasShownOnce();
                PredictWidget.Update(SearchResultsManager.PricePrediction);
                RaisePropertyChanged(() => PredictWidget);
            }
            catch (ArgumentNullException ex)
            {
                Logger.Error(Caller, ex.Message, ex);
                ShowSomethingWentWrong(() => Navigator.BackToRoot(), ex);
            }
            catch (NullReferenceException ex)
            {
                Logger.Error(Caller, ex.Message, ex);
                ShowSomethingWentWrong(() => Navigator.BackToRoot(), ex);
            }
            catch (Exception ex)
            {
                Logger.Error(Caller, ex.Message, ex);
                ShowSomethingWentWrong(NavigateBack, ex);
            }
        }

        /// <summary>
        /// Each option captures its own sort kind, so choosing it calls ApplySortToResults with
        /// that kind.
        /// </summary>
        private CheckBoxDialogOption GetDialogSortOption(SortKind sortKind)
        {
            return new CheckBoxDialogOption
            {
                Title = sortKind.GetTitle(),
                Checked = _sortKind == sortKind,
                OptionAction = () => ApplySortToResults(sortKind),
            };
        }

        /// <summary>
        /// Choosing the current sort again does nothing; any other choice refreshes and always asks
        /// the view to scroll to the top.
        /// </summary>
        private void ApplySortToResults(SortKind sortKind)
        {
            if (sortKind == _sortKind)
            {
                return;
            }

            _sortKind = sortKind;
            RefreshResultsList();
            RaisePropertyChanged(() => ScrollToTopRequest);
        }

        /// <summary>
        /// Builds the count, a space, the filter word and a plural ending; with two filters it
        /// gives "2 " plus AppStrings.Filter and its ending, which ButtonFiltersTitle then makes
        /// upper case. With no filters the plain AppStrings.Filters is used.
        /// </summary>
        private string GetButtonFiltersTitle()
        {
            if (_countOfAppliedFilters > 0)
            {
                var filters = new StringBuilder();
                filters.Append(_countOfAppliedFilters);
                filters.Append(" ");
                filters.Append(AppStrings.Filter);
                filters.Append(_countOfAppliedFilters.GetPluralEnding(false));
                return filters.ToString();
            }

            return AppStrings.Filters;
        }

        private void InitIsSearchResultsWasShownBefore()
        {
            _isSearchResultsWasShownBefore =
                OneShotActionManager.GetIsDone(OneShotActionType.SearchResultsWasShownOnce);
        }

        /// <summary>
        /// The first time results show, the one-shot is stored and no rating is asked for; on every
        /// later appearance with results the rate dialog may be requested.
        /// </summary>
        private void SetResultsWasShownOnce()
        {
            if (IsSearchResultsWasShownBefore)
            {
                RateAppIfNeeded();
                return;
            }

            OneShotActionManager.SetActionAsDone(OneShotActionType.SearchResultsWasShownOnce);
            _isSearchResultsWasShownBefore = true;
        }

        /// <summary>
        /// The list is rebuilt from scratch. The sort tutorial comes first, only when cheaper
        /// totals exist and its one-shot is not done; the entry-rules banner follows when visible.
        /// </summary>
        protected virtual void AddTopScrollableWidgets()
        {
            TopScrollableWidgets.Clear();

            if (_resultsHaveCheaperTotal)
            {
                ShowSortTutorial = !OneShotActionManager.GetIsDone(OneShotActionType.SearchResultsSortTutorialShown);
                if (ShowSortTutorial)
                {
                    TopScrollableWidgets.Add(new SortTotalTutorialViewModel
                    {
                        NewText = AppStrings.SortTotalTutorial_New,
                        DescriptionText = AppStrings.SortTotalTutorial_Description,
                        DescriptionBoldText = AppStrings.SortTotalTutorial_DescriptionBoldPart,
                    });
                }
            }

            if (_entryRulesBanner.Visible)
            {
                TopScrollableWidgets.Add(_entryRulesBanner);
            }
        }

        private void SetupEntryRulesBanner(SearchResultModel<TResults> resultModel)
        {
            // The banner's own visibility is combined with the result model's flag, and the cache
            // key is attached only when that flag is set.
            var showBanner = resultModel.ShowCovidRestrictionsBanner;
            var bannerModel = EntryRulesBannerViewModel.GetResultsBannerModel();
            bannerModel.Visible &= showBanner;
            if (showBanner)
            {
                bannerModel.CacheKey = SearchResultsManager.CacheKey;
            }

            _entryRulesBanner = bannerModel;
        }

        private void SetSortTutorialAsShown()
        {
            if (!ShowSortTutorial)
                return;

            OneShotActionManager.SetActionAsDone(OneShotActionType.SearchResultsSortTutorialShown);
            ShowSortTutorial = false;
        }

        private void RateAppIfNeeded()
        {
            try
            {
                // Both an empty list and a screen not yet marked as shown skip the request.
                if (IsEmptyState || !_isSearchResultsWasShownBefore)
                    return;

                // Requests the rate dialog; any error
                // is logged and never reaches ObtainResults.
                RateThisAppService.RateAppIfNeeded(RateDialogTriggerType.Performed2ndSearch);
            }
            catch (Exception ex)
            {
                Logger.Error(Caller + "+." + nameof(RateAppIfNeeded) + "()", ex.Message, ex);
            }
        }

        /// <summary>
        /// The result is true when the manager reports an update or the new rows differ from the
        /// old ones as a set. For example, old rows {A, B} and new {B, A} keep the position, while
        /// {A, B} against {A, C} scrolls. With no previous list it returns false unless the manager
        /// reported an update.
        /// </summary>
        private bool ShouldScrollToTop(SearchResultModel<TResults> resultModel)
        {
            if (resultModel.ResultUpdated)
            {
                return true;
            }

            if (Results == null || resultModel.ItineraryViewModels == null)
            {
                return false;
            }

            if (Results.Count != resultModel.ItineraryViewModels.Count)
            {
                return true;
            }

            return !new HashSet<TResults>(Results).SetEquals(resultModel.ItineraryViewModels);
        }
    }
}
