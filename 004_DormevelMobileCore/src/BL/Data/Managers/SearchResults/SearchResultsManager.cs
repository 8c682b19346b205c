/*
 * Runs an air search and turns its results into sorted, filtered lists for the search results
 * screens. LoadSearchWizardResults cancels any running search and starts one in the background.
 * PerformSearch picks a starter for the flow type, then ContinueSearchProgress polls the search
 * service until the search completes. It then builds a SearchResultHolder, which the public
 * getters read to produce package lists or per-leg step lists; each getter wraps its list with
 * change flags that are cleared once read. Event subscriptions are added only after results exist
 * and are removed when a new search starts, so the handlers only ever touch the current holder.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Core.AL.Device.Enums;
using Dormevel.Mobile.Core.AL.Notifications;
using Dormevel.Mobile.Core.AL.Notifications.Contracts;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.CommonComponents.ListItems;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchFlights;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchResult;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Mappers;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.Models.Deals;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.DAL.Entities.Deals;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Extentions;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.Threading;
using Dormevel.Mobile.Core.Utils.WebClient;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

#endregion

namespace Dormevel.Mobile.Core.BL.Data.Managers.SearchResults
{
    internal sealed class SearchResultsManager : BaseItineraryManager,
                                                 ISearchResultsManager,
                                                 ISearchResultsLoader,
                                                 ILastKnownPriceLoader,
                                                 ISubscriber<OfferDetailsBaggageUpdated>,
                                                 ISubscriber<RequestSearchResultUpdate>,
                                                 ISubscriber<AlternativeDatesLoaded>,
                                                 ISubscriber<FavoriteStateChanged>
    {
        #region private members

        /// <summary>
        /// Source of the default results view type, used for trip types that are neither one-way
        /// nor multi-city.
        /// </summary>
        private readonly IAppSettingsManager _settingsManager;
        private readonly IFavoriteItineraryRepository _favoritesRepository;
        private readonly ISearchService _searchService;
        private readonly IPastSearchesManager _pastSearchesManager;
        private readonly IRemoteSynchronizer _remoteSynchronizer;
        private readonly ILocalNotificationManager _localNotificationManager;
        private readonly ISearchWizard _searchWizard;
        private readonly IAppState _appState;
        private readonly IBackgroundTask _backgroundTask;
        private readonly IAlternativeDatesManager _altDatesManager;
        private readonly ISearchResultsFiltersManager _filtersManager;

        /// <summary>
        /// Created lazily by ItinearyStateHandler and set back to null by ClearResults, so each new
        /// result set gets a fresh handler.
        /// </summary>
        private FlightItinearyStateHandler _itnyStateHandler;
        /// <summary>
        /// Holds the full mapped results of the last completed search. It is null before the first
        /// completion and after ClearResults, and the public getters throw when it is null.
        /// </summary>
        private SearchResultHolder _resultHolder;
        private SortKind _currentSortKind;
        /// <summary>
        /// Set by a sort change, a date change, a completed search or an itinerary state update.
        /// GetResultWrapper reports it once and then resets it.
        /// </summary>
        private bool _resultChanged;
        /// <summary>
        /// True when the dates being shown differ from the alternative-dates manager's target
        /// dates. GetResultWrapper reports it and then resets it.
        /// </summary>
        private bool _datesChanged;
        /// <summary>
        /// Flow of the last completed search. It is set before TranslateSearchResult runs because
        /// the holder construction and the penalty setup read it.
        /// </summary>
        private FlowType _flowType;
        /// <summary>
        /// Dates the results are currently filtered by. They are first set from the completed
        /// result and then replaced by SetAlternativeDate.
        /// </summary>
        private SearchDates _filterDates;
        private object _searchStarter;

        /// <summary>
        /// Tag passed to every Logger call from this class.
        /// </summary>
        protected override string Caller { get => "SearchResultsManager"; }

        /// <summary>
        /// Read on every access, so the wizard's current model is always used rather than a copy
        /// taken at search start.
        /// </summary>
        private SearchModel SearchModel => _searchWizard.GetSearchModel();

        private FlightItinearyStateHandler ItinearyStateHandler
        {
            get => _itnyStateHandler ?? (_itnyStateHandler = new FlightItinearyStateHandler());
        }

        #endregion

        #region public properties
        /// <summary>
        /// The setter goes through SetSort so that changing the sort marks the result as changed
        /// for the next wrapper.
        /// </summary>
        public SortKind SortKind { get => _currentSortKind; set => SetSort(value); }
        public string CacheKey { get; private set; }
        public global::Core.BL.Data.Models.PricePredict.DTO.PricePredictionNativeApiResponse PricePrediction => _resultHolder.PricePrediction;
        public CachedSearchResults CachedResults { get; private set; }
        public PastSearchItemViewModel LastKnownPrice { get; private set; }
        public SearchResultsType CurrentSearchResultsType { get; private set; }

        #endregion

        #region synchronization fields

        /// <summary>
        /// Last step served by GetPerLegForStep. ApplyFilters reads its StepIndex, and
        /// GetPerLegForStep compares against it to detect a move to a later step.
        /// </summary>
        private StepHolder _stepHolder = new StepHolder
        {
            SelectionDirection = Direction.Forward
        };
        /// <summary>
        /// Replaced on every StopCurrentSearch, so each search gets its own token and cancelling an
        /// old search leaves the next one untouched.
        /// </summary>
        private CancellationTokenSource _searchTaskCancellationSource = new CancellationTokenSource();
        /// <summary>
        /// Wait between search progress polls in ContinueSearchProgress.
        /// </summary>
        private readonly int _searchLoadingRequestsIntervalMsec = 2000;
        /// <summary>
        /// Delay passed to SyncPastSearchAndNotifyUser before it synchronizes past searches.
        /// </summary>
        private readonly int _waitForNewPastSearchMsec = 1000;
        #endregion

        public SearchResultsManager(IAppSettingsManager settingsManager,
                                    IFavoriteItineraryRepository favoritesRepository,
                                    ISearchService searchService,
                                    IPastSearchesManager pastSearchesManager,
                                    IRemoteSynchronizer remoteSynchronizer,
                                    ILocalNotificationManager localNotificationManager,
                                    ISearchWizard searchWizard,
                                    IAppState appState,
                                    IAuxiliarySearchResultDataManager auxiliaryDataManager,
                                    ISearchResultsFiltersManager searchResultsFiltersManager,
                                    IEventAggregator eventAggregator,
                                    ILogger logger,
                                    IBackgroundTask backgroundTask,
                                    IAlternativeDatesManager alternativeDatesManager)
            : base(auxiliaryDataManager, eventAggregator, logger)
        {
            _settingsManager = settingsManager;
            _favoritesRepository = favoritesRepository;
            _searchService = searchService;
            _pastSearchesManager = pastSearchesManager;
            _remoteSynchronizer = remoteSynchronizer;
            _localNotificationManager = localNotificationManager;
            _searchWizard = searchWizard;
            _appState = appState;
            _filtersManager = searchResultsFiltersManager;
            _backgroundTask = backgroundTask;
            _altDatesManager = alternativeDatesManager;
        }
        public async Task LoadSearchWizardResults(FlowType flowType)
        {
            // Cancels the previous search first, so its polling loop stops before this search
            // starts writing results.
            StopCurrentSearch();
            // Removes the result event handlers until this search completes;
            // ContinueSearchProgress subscribes them again.
            CancelSubsription();
            // Publishes a cleared cached result so the screen drops light results left over from
            // the previous search.
            ClearCachedResultIfNeeded();

            // Only the regular flow wipes results up front; other flows keep the old holder until
            // the new search completes, and ContinueSearchProgress clears it at that point.
            bool resultsRecreationRequired = flowType == FlowType.Regular;

            if (resultsRecreationRequired)
                ClearResults();

            // Runs the search through the background task wrapper together with the current
            // cancellation source, so the wrapper can cancel the same search that
            // StopCurrentSearch cancels.
            await _backgroundTask.Run(Task.Run(async () =>
            {
                await PerformSearch(_searchTaskCancellationSource.Token, flowType);
            }), _searchTaskCancellationSource);
        }


        public void StopCurrentSearch()
        {
            // Cancelling the old source makes the running PerformSearch throw
            // OperationCanceledException with its token flagged, which PerformSearch then
            // swallows.
            _searchTaskCancellationSource?.Cancel();
            _searchTaskCancellationSource = new CancellationTokenSource();
        }

        public Task LoadLastKnownPrice()
        {
            // Runs on the thread pool. Exceptions are logged here and not rethrown, so the
            // returned task always completes normally.
            return Task.Run(() =>
            {
                try
                {
                    // Without a signature there is nothing to look up the past search by.
                    if (SearchModel?.Signature == null)
                        return;

                    // The signature of the current search model is the key that links it to its
                    // stored past search.
                    AirPastSearchEntity pastSearch = _pastSearchesManager.GetAirPastSearchBySignature(SearchModel.Signature);

                    if (pastSearch == null)
                        return;

                    LastKnownPrice = AirPastSearchMapper.ToViewModel<PastSearchItemViewModel, IAirPastSearchEntity>(pastSearch);

                    // Tells listeners that LastKnownPrice has been set so they can read it.
                    EventHub.Publish(new PastSearchObtainedMessage());
                }
                catch (Exception ex)
                {
                    Logger.Error(Caller, "Exception during LoadLastKnownPrice() method work. Message : " + ex.Message, ex);
                }
            });
        }

        #region get data for select screens

        /// <summary>
        /// Used for 'Multi Leg' AS3 search results' view type only
        /// </summary>
        public SearchResultModel<PerLegItineraryViewModel> GetPerLegResults(StepHolder stepHolder)
        {
            if (stepHolder == null)
                throw new ArgumentNullException(nameof(stepHolder));
            if (_resultHolder == null)
                throw new NullReferenceException(nameof(_resultHolder));

            // In the change-dates flow, legs that the user cannot change are preselected
            // automatically before a list is returned.
            if (_flowType == FlowType.ChangeDates)
                return GetExchangePerLegResults(stepHolder);

            return GetPerLegForStep(stepHolder);
        }



        public List<ItineraryLegViewModel> GetSelectedLegs(StepHolder stepHolder)
        {
            if (stepHolder == null)
                throw new ArgumentNullException(nameof(stepHolder));
            if (_resultHolder == null)
                throw new NullReferenceException(nameof(_resultHolder));

            // With no selection yet there are no chosen legs to return.
            if (stepHolder.SelectedInfo == null || stepHolder.SelectedInfo.Count == 0)
                return null;

            List<PerLegItineraryViewModel> perLegResult = _resultHolder.GetFilteredPerLeg(stepHolder);
            if (perLegResult == null)
                return null;

            // Takes the itineraries whose Id matches the last selected ItnyId (case-insensitive),
            // flattens their legs, and keeps each leg whose Signature equals a selected LegId
            // (default, case-sensitive string equality in Join). For example, selections [A-leg1
            // of itny X, leg2 of itny X] return X's two matching legs in X's leg order.
            List<ItineraryLegViewModel> selectedLegs = perLegResult
                                              .Where(i => string.Equals(i.Id,
                                                                        stepHolder.SelectedInfo.LastOrDefault().ItnyId,
                                                                        StringComparison.OrdinalIgnoreCase))
                                              .SelectMany(itny => itny.LegsData,
                                                          (itny, allLegs) => new { itny, allLegs })
                                              .Join(stepHolder.SelectedInfo,
                                                    a => a.allLegs.Signature,
                                                    selectedLeg => selectedLeg.LegId,
                                                    (a, selectedLeg) => a.allLegs)
                                              .ToList();

            return selectedLegs;
        }

        /// <summary>
        /// Used for 'Package' AS3 search results' view type only
        /// </summary>
        public SearchResultModel<PackageItineraryViewModel> GetPackageResults()
        {
            if (_resultHolder == null)
                throw new NullReferenceException(nameof(_resultHolder));

            // Each call starts from the holder's filtered package list and rebuilds grouping,
            // best-total marking and sorting.
            List<PackageItineraryViewModel> allPackageItineries = _resultHolder.GetFilteredPackage();

            if (allPackageItineries == null)
                return null;

            // Collapses each group of similar itineraries to its first member, ordered by the
            // current sort.
            List<PackageItineraryViewModel> finalPackageResult = FilterOutSimilarItineraries(allPackageItineries);

            // Checked on the full list, because the best-total flag may sit on an itinerary that
            // the grouping hid.
            bool haveBestTotal = HaveBestTotal(allPackageItineries);

            // Moves the best-total flag onto the visible head of its group when both carry the
            // same prices.
            MoveBestTotalToTopItny(allPackageItineries, finalPackageResult, haveBestTotal);
            // Runs before the wrapper is built, so the wrapper reports the corrected sort kind.
            CorrectSortType(haveBestTotal);

            var wrapperModel = GetResultWrapper(finalPackageResult, haveBestTotal);

            // Sorting happens after the wrapper is built and is applied to the same list object
            // passed to it.
            ResultsSorting.SortBy(finalPackageResult, _currentSortKind);
            _altDatesManager.DefineAlternativeDatesSwitcher(wrapperModel, _resultHolder.Package);

            return wrapperModel;
        }
        #endregion
        #region configure/cleanup manager

        /// <summary>
        /// Resets every piece of per-search state, including the alternative-dates and filter
        /// managers, so nothing from an earlier result set leaks into the next one.
        /// </summary>
        public void ClearResults()
        {
            _resultHolder = null;
            _filterDates = null;
            CachedResults = null;
            LastKnownPrice = null;
            CacheKey = null;
            _itnyStateHandler = null;
            _resultChanged = false;
            _datesChanged = false;
            _altDatesManager.ResetAll();
            _filtersManager.ResetAllFilters();
        }

        #endregion

        #region user-made filters

        public void LoadAlternativeDaysCalendar(SearchDates forDates = null)
        {
            // With no argument, the calendar is built for the dates the results are currently
            // filtered by.
            SearchDates datesForCalendar = forDates ?? _filterDates;
            _altDatesManager.GetCalendar(_resultHolder, datesForCalendar);
        }

        public void SetAlternativeDate(SearchDates newDates)
        {
            // Requires _filterDates to be set, which happens once a search has completed.
            _datesChanged = !_filterDates.Equals(newDates);
            // Assigned rather than combined, so after this call the change flag only reflects
            // whether the dates moved.
            _resultChanged = _datesChanged;
            // A clone is stored so later changes to the caller's object do not change the filter
            // dates.
            _filterDates = newDates.Clone();
            _altDatesManager.SetSearchDates(newDates);

            // Re-filtering only on a real change avoids rebuilding the list when the same dates
            // are picked again.
            if (_datesChanged)
                FilterByDate();
        }

        public void ApplyFilters()
        {
            // Uses the step recorded by the last GetPerLegForStep call; later steps filter through
            // the filters manager inside GetPerLegForStep instead.
            if (_stepHolder.StepIndex >= 1) // the first step is only allowed to apply filters
                return;

            // Cached alternative-dates data was computed before the new filters, so it is dropped.
            _altDatesManager.ClearCache();
            _resultHolder.ApplyFilters();
        }

        public List<PackageItineraryViewModel> GetSimilarItineraries(int groupId)
        {
            // Returns every member of one group, including the itineraries that
            // FilterOutSimilarItineraries hid from the main list.
            List<PackageItineraryViewModel> groupedItinies =
                _resultHolder
                    .GetFilteredPackage()
                    .Where(x => x.GroupId == groupId)
                    .ToList();
            ResultsSorting.SortBy(groupedItinies, _currentSortKind);

            // Clears the FirstInGroup flag on the returned item that has it.
            var itnyWithLineMarker = groupedItinies.FirstOrDefault(x => x.FirstInGroup);
            if (itnyWithLineMarker != null)
                itnyWithLineMarker.FirstInGroup = false;

            return groupedItinies;
        }

        public List<PerLegItineraryViewModel> GetBaggageOptionsItineraries(string itnyId, StepHolder stepHolder)
        {
            // Works only within the itineraries that are valid for the current step.
            var itnies = ResultsFiltering.FilterByStep(_resultHolder.GetFilteredPerLeg(stepHolder), stepHolder);
            var selectedItny = itnies.FirstOrDefault(itny => string.Equals(itny.Id, itnyId, StringComparison.OrdinalIgnoreCase));
            if (selectedItny == null)
                return null;

            // The selected itinerary is shown at the top of the options, so it gets no options
            // button of its own.
            selectedItny.IsBaggageOptionsAvailable = false;

            // Matches other itineraries by the signature of the selected itinerary's first leg.
            // This expects the selected itinerary to have at least one leg.
            string legSignature = selectedItny.Legs.FirstOrDefault().Signature;

            // Collects the itineraries that have a leg with the same signature, whatever their
            // price or baggage.
            var itniesWithMoreBaggage =
                itnies
                    .SelectMany(itny => itny.LegsData,
                                (itny, leg) => new { itny, leg })
                    .Where(a => string.Equals(a.leg.Signature, legSignature, StringComparison.OrdinalIgnoreCase))
                    .Select(a => a.itny)
                    .ToList();
            // Sorting by lowest price first makes the later First() in each baggage group the
            // cheapest fare for that piece count.
            ResultsSorting.SortBy(itniesWithMoreBaggage, SortKind.LowestPrice);

            int selectedItnyBagsCount = selectedItny.Amenities.CheckedBaggage.Pieces;

            // Keeps one cheapest itinerary for each checked-bag count above the selected one's.
            // Example: selected has 0 pieces; 1-piece fares cost 120 and 110 and a 2-piece fare
            // costs 150, giving the 110 and 150 fares.
            var resultItnies =
                itniesWithMoreBaggage
                    .Where(itny => itny.Amenities.CheckedBaggage.Pieces > selectedItnyBagsCount)
                    .GroupBy(itny => itny.Amenities.CheckedBaggage.Pieces)
                    .Select(itnyBaggageGroup => itnyBaggageGroup.First())
                    .ToList();
            // After the cheapest per count is chosen, the options are shown in the user's sort
            // order.
            ResultsSorting.SortBy(resultItnies, _currentSortKind);
            // The selected itinerary always comes first, ahead of its baggage alternatives.
            resultItnies.Insert(0, selectedItny);

            return resultItnies;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// If no itinerary carries the best-total flag, a best-total sort falls back to lowest
        /// price. Going through the SortKind setter also marks the result as changed.
        /// </summary>
        private void CorrectSortType(bool haveBestTotal)
        {
            if (haveBestTotal)
                return;

            if (_currentSortKind == SortKind.BestTotal)
                SortKind = SortKind.LowestPrice;
        }

        private void SetSort(SortKind sortKind)
        {
            // Combined with OR so that an unreported change stays flagged even if the sort is
            // later set back.
            _resultChanged = _resultChanged || _currentSortKind != sortKind;

            _currentSortKind = sortKind;
        }
        /// <summary>
        /// The results type decides whether the search service and the mapper work in package or
        /// per-leg form, so it must be set before the search starts.
        /// </summary>
        private void RefreshModes(FlowType flowType)
        {
            if (flowType == FlowType.ChangeDates)
            {
                CurrentSearchResultsType = ResolveExchangesResultsType(SearchModel.Flights.TripType);
            }
            else
            {
                CurrentSearchResultsType = ResolveRegularResultsType(SearchModel.Flights.TripType);
            }
        }

        /// <summary>
        /// In change-dates flows only one-way trips use the package view; every other trip type
        /// uses the per-leg view.
        /// </summary>
        private SearchResultsType ResolveExchangesResultsType(TripType tripType)
        {
            return tripType == TripType.OneWay ? SearchResultsType.Package : SearchResultsType.PerLeg;
        }

        private SearchResultsType ResolveRegularResultsType(TripType tripType)
        {
            switch (tripType)
            {
                case TripType.OneWay:
                    return SearchResultsType.Package;
                case TripType.MultiCity:
                    return SearchResultsType.PerLeg;
                default:
                    // Trip types other than one-way and multi-city, such as a round trip, use the
                    // view type stored in app settings.
                    return _settingsManager.GetSettings().SearchResultsType;
            }
        }

        private async Task PerformSearch(CancellationToken cancellationToken, FlowType flowType)
        {
            try
            {
                // Recomputes the results type from the wizard's current trip type before the
                // search starts.
                RefreshModes(flowType);

                cancellationToken.ThrowIfCancellationRequested();

                // A new starter is created for every search and kept in _searchStarter.
                IAirSearchStarter searchStarter = GetSearchStarter(flowType);
                _searchStarter = searchStarter;
                // The token returned by the starter carries the cache key used for polling and any
                // cached light results.
                AirSearchStartedToken startSearchToken = await searchStarter.StartSearch(cancellationToken).ConfigureAwait(false);

                await ContinueSearchProgress(startSearchToken, flowType, cancellationToken).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                // A flagged token means this search was cancelled on purpose, so the exception is
                // swallowed. Any other OperationCanceledException, for example one from an inner
                // request, is rethrown to the background task.
                bool isNewModifiedSearch = cancellationToken.IsCancellationRequested;
                Logger.Debug(Caller, $"Previous search was cancelled. Is it new modified search : {isNewModifiedSearch}");
                if (!isNewModifiedSearch)
                {
                    throw;
                }
            }
        }

        private IAirSearchStarter GetSearchStarter(FlowType flowType)
        {
            IAirSearchStarter searchStarter;
            if (flowType == FlowType.ChangeDates)
            {
                searchStarter = new ExchangeAirSearchStarter(_searchService, _searchWizard);
            }
            else
            {
                searchStarter = new RegularAirSearchStarter(_searchService, SearchModel);
            }

            return searchStarter;
        }

        /// <summary>
        /// Polls the search progress until the state is Completed, throwing on Failed or when the
        /// token is cancelled.
        /// </summary>
        private async Task ContinueSearchProgress(AirSearchStartedToken startSearchToken,
                                                  FlowType flowType,
                                                  CancellationToken token)
        {
            AirItinerarySearchProgressNativeApiResponse searchProgress = null;
            // Counts the polls so that cached light results are shown only after the first
            // unfinished one.
            var i = 1;
            while (searchProgress == null || searchProgress.State != AirItinerarySearchState.Completed)
            {
                // The token is checked before and after each request so that a cancelled search
                // publishes no progress and builds no results.
                token.ThrowIfCancellationRequested();

                // Every poll uses the same cache key and the results type fixed when the search
                // started.
                searchProgress = await _searchService.AirItinerarySearchProgress(startSearchToken.CacheKey, CurrentSearchResultsType, RequestPriority.UserInitiated).ConfigureAwait(false);

                token.ThrowIfCancellationRequested();

                // Progress is published on every poll, including the final one.
                EventHub.Publish(new LoadingProgressChanged(searchProgress.Progress));

                if (searchProgress.State == AirItinerarySearchState.Failed)
                    throw new DormevelException(AppStrings.SearchResults_ErrorDialogEmptyStateText);

                if (searchProgress.State == AirItinerarySearchState.Completed)
                {
                    // Clears any previous results just before the new ones are installed, so the
                    // old holder stays usable during polling.
                    ClearResults();

                    CacheKey = startSearchToken.CacheKey;
                    // Handlers are attached only once results exist; they are removed again at the
                    // next search start.
                    Subscribe();
                    this._flowType = flowType;
                    await TranslateSearchResult(searchProgress);
                    break;
                }

                // Light results from the start token are published once, after the first poll that
                // did not complete. Example: if the search completes on the third poll, the cached
                // results appear after the first poll and the full results about four seconds
                // later.
                if (i == 1)
                {
                    TryObtainCachedResults(startSearchToken.CachedLightSearchResult);
                }

                // Waits a fixed two seconds between polls.
                await Task.Delay(_searchLoadingRequestsIntervalMsec);
                i++;
            }

            // A last cancellation check keeps a superseded search from announcing its results.
            token.ThrowIfCancellationRequested();
            EventHub.Publish(new SearchResultObtained((CurrentSearchResultsType)));
            // Not awaited: the past-search sync and notification run on their own after the
            // results are announced.
            SyncPastSearchAndNotifyUser(_waitForNewPastSearchMsec);
        }

        /// <summary>
        /// Does nothing when no cached results are shown; otherwise it nulls them and publishes the
        /// same message used when they arrive, so listeners read the null.
        /// </summary>
        private void ClearCachedResultIfNeeded()
        {
            if (CachedResults == null)
                return;

            try
            {
                CachedResults = null;

                EventHub.Publish(new CachedSearchResultObtained());
            }
            catch (Exception ex)
            {
                Logger.Error(Caller, "Error at ClearCachedResultIfNeeded " + ex.Message, ex);
            }
        }

        /// <summary>
        /// A null cached response is ignored. Mapping failures are logged and leave the screen
        /// waiting for the full results.
        /// </summary>
        private void TryObtainCachedResults(AirItineraryCachedSearchNativeApiResponse cachedResults)
        {
            if (cachedResults == null)
                return;

            try
            {
                CachedResults = CachedFullResultsMapper.Map(cachedResults);

                // Only a successful mapping is announced.
                if (CachedResults != null)
                    EventHub.Publish(new CachedSearchResultObtained());
            }
            catch (Exception ex)
            {
                Logger.Error(Caller, "Error at TryObtainCachedResults: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// use this method to refresh cached data to respond a new/cached search result
        /// because of all data has been cached somewhere in services, or databases
        /// </summary>
        private async Task TranslateSearchResult(AirItinerarySearchProgressNativeApiResponse result)
        {
            // The filter dates come from the result itself and are later compared with the
            // alternative-dates manager's target dates.
            _filterDates = _altDatesManager.InitSearchDates(result);

            // City locations and airline names are loaded before the itineraries are mapped.
            await LoadAdditionalData(result.Result).ConfigureAwait(false);

            // The mapper target follows the results type chosen before the search started.
            if (CurrentSearchResultsType == SearchResultsType.PerLeg)
            {
                _resultHolder = new SearchResultHolder(
                 FullResultsMapper.Map<PerLegItineraryViewModel>(result, SearchModel),
                 CurrentSearchResultsType,
                 _filtersManager,
                 _flowType
                 );
            }
            else
            {
                _resultHolder = new SearchResultHolder(
                    FullResultsMapper.Map<PackageItineraryViewModel>(result, SearchModel),
                    CurrentSearchResultsType,
                    _filtersManager,
                    _flowType
                    );
            }

            // In the change-dates flow, every itinerary gets its penalty set up.
            UpdateExchangeResultIfNeeded(_flowType, _resultHolder);

            _altDatesManager.SetSearchResultsType(CurrentSearchResultsType);
            // Hands the fresh holder to the alternative-dates manager, which loads other dates
            // only when it needs them.
            _altDatesManager.LoadAlternativeDatesIfNeeded(_resultHolder);
            // Only a FiltersManagerHelper needs initializing; other filter managers skip this
            // step.
            FiltersManagerHelper filtersHelper = _filtersManager as FiltersManagerHelper;
            filtersHelper?.Init(CurrentSearchResultsType, _searchWizard, _additionalDataManager);

            // Applies the date filter, and with it the best-total marking, before any getter reads
            // the holder.
            FilterByDate();

            // A completed search always counts as changed, so the next wrapper reports
            // ResultUpdated.
            _resultChanged = true;
            // Reported as changed when the result's dates are not the dates the alternative-dates
            // manager targets.
            _datesChanged = !_filterDates.Equals(_altDatesManager.TargetDates);
        }

        /// <summary>
        /// sync psat searches to get new prices.sync local notifications
        /// </summary>
        private async void SyncPastSearchAndNotifyUser(int delayMsec)
        {
            // Change-dates searches create no past search to sync and send no notification.
            if (_flowType == FlowType.ChangeDates)
            {
                return;
            }

            var cts = new CancellationTokenSource();
            Task task = Task.Run(async () =>
            {
                try
                {
                    // The app state is captured before the delay, so the notification decision
                    // reflects whether the user was in the app when results arrived.
                    bool startedInForeground = _appState.ApplicationState == ApplicationState.Foreground;

                    if (delayMsec > 0)
                    {
                        await Task.Delay(delayMsec).ConfigureAwait(false);
                    }

                    // Synchronizes past searches in the background so the stored entry for this
                    // search can be picked up.
                    await _remoteSynchronizer
                          .SynchronizeAsync(ItemSynchronizerType.PastSearches, RequestPriority.Background)
                          .ConfigureAwait(false);

                    // Loads the last known price only when none is set yet. Its result is not
                    // awaited.
                    if (LastKnownPrice == null)
                        LoadLastKnownPrice();

                    // A user who was in the foreground already sees the results, so only a search
                    // that finished in the background triggers a notification.
                    if (startedInForeground)
                        return;

                    SendResultObtainedNotification();
                }
                catch (Exception ex)
                {
                    Logger.Error(Caller, "Exception during SyncCurrentPastSearch() work : " + ex.Message, ex);
                }
            }, cts.Token);

            await _backgroundTask.Run(task, cts);
        }

        /// <summary>
        /// send local notifications about result availability
        /// </summary>
        private void SendResultObtainedNotification()
        {
            // Queues a local notification of the search-results-obtained type with the localized
            // title and message.
            _localNotificationManager.AddLocalNotification(new LocalNotificationModel
            {
                NotificationType = LocalNotificationTypeEnum.SearchResultsObtained,
                Title = AppStrings.Search_results_background_notification_title,
                Message = AppStrings.Search_results_background_notification_message
            });
        }

        /// <summary>
        /// The best-total marking depends on what survives the date filter, so both run together.
        /// </summary>
        private void FilterByDate()
        {
            _resultHolder.FilterByDate(_filterDates);
            TrySetBestTotal();
        }

        private void TrySetBestTotal()
        {
            // Best-total marking applies only to mixed-passenger searches.
            if (!SearchModel.IsMixedPax())
                return;

            BaseItineraryViewModel[] finalBestsItineries = _resultHolder.GetBaseFilteredByDate();

            // With one itinerary or none, there is nothing to compare.
            if (finalBestsItineries == null || finalBestsItineries.Length <= 1)
                return;

            List<BaseItineraryViewModel> finalBestsItiniesList = finalBestsItineries.ToList();

            // An itinerary that is already flagged keeps its flag and no new one is chosen.
            bool haveBestTotal = HaveBestTotal(finalBestsItiniesList);

            if (haveBestTotal)
                return;

            // After this sort, FirstOrDefault below picks the first itinerary in best-total order
            // among those tied at the minimum total.
            ResultsSorting.SortBy(finalBestsItiniesList, SortKind.BestTotal);

            // Lowest per-passenger fare in the list. A zero value stops the marking.
            decimal cheapestEvolvingItnyAmountVal = finalBestsItiniesList.Min(x => x.PassengerPrice.AmountValue);
            if (cheapestEvolvingItnyAmountVal == decimal.Zero)
                return;

            decimal minTotalPrice = finalBestsItiniesList.Min(x => x.TotalPriceAmount);
            if (minTotalPrice == decimal.Zero)
                return;

            // Example: A has a passenger price of 100 and a total of 320, B has 120 and 300. The
            // minimum fare is 100 and the minimum total is 300, so B is picked, and because 120 >
            // 100 B is flagged as best total.
            var bestTotalFirstItny = finalBestsItiniesList.FirstOrDefault(x => x.TotalPriceAmount == minTotalPrice);
            if (bestTotalFirstItny == null)
                return;

            // The flag is set only when the cheapest total does not also carry the cheapest fare;
            // otherwise the lowest-price sort already shows it first.
            if (bestTotalFirstItny.PassengerPrice.AmountValue > cheapestEvolvingItnyAmountVal)
            {
                bestTotalFirstItny.IsBestTotalPrice = true;
            }
        }

        private bool HaveBestTotal<T>(List<T> itnies) where T : BaseItineraryViewModel
        {
            // Returns false for searches that are not mixed-passenger, even if flags are set.
            if (!SearchModel.IsMixedPax())
                return false;

            return itnies.Any(itny => itny.IsBestTotalPrice);
        }

        /// <summary>
        /// The flag may sit on a group member that FilterOutSimilarItineraries hid. This moves it
        /// to the visible head of that group, but only when both share the same total and
        /// per-passenger price.
        /// </summary>
        private void MoveBestTotalToTopItny(IEnumerable<PackageItineraryViewModel> allItnies,
                                            IEnumerable<PackageItineraryViewModel> finalItnies,
                                            bool haveBestTotal)
        {
            string logKey = Caller + ".MoveBestTotalToTopItny()";

            if (!haveBestTotal)
            {
                Logger.Debug(logKey, "No best total tag. Return");
                return;
            }

            // Takes the first flagged itinerary from the full list.
            var bestTotalItny = allItnies.FirstOrDefault(itny => itny.IsBestTotalPrice);
            if (bestTotalItny == null)
            {
                Logger.Debug(logKey, "bestTotalItny is null");
                return;
            }

            // The visible head of the group is the first itinerary in the filtered list with the
            // same GroupId.
            int groupIdWithBestTotal = bestTotalItny.GroupId;
            var topItnyFromGroup = finalItnies.FirstOrDefault(itny => itny.GroupId == groupIdWithBestTotal);
            if (topItnyFromGroup == null)
            {
                Logger.Debug(logKey, "topItnyFromGroup is null");
                return;
            }

            if (topItnyFromGroup == bestTotalItny)
            {
                Logger.Debug(logKey, "Best total tag already moved to top itny from group. Return");
                return;
            }

            // Example: a hidden member has a total of 300 and a fare of 120, and the group head
            // has 300 and 120; the flag moves to the head. If the head's total were 310, the flag
            // would stay where it is and remain hidden.
            bool areSameTotalPrices = topItnyFromGroup.TotalPriceAmount == bestTotalItny.TotalPriceAmount;
            bool areSamePassengersPrices = topItnyFromGroup.PassengerPrice.AmountValue == bestTotalItny.PassengerPrice.AmountValue;
            if (areSameTotalPrices && areSamePassengersPrices)
            {
                bestTotalItny.IsBestTotalPrice = false;
                topItnyFromGroup.IsBestTotalPrice = true;
                Logger.Debug(logKey, "Reassigned best total tag to top itny from group");
            }
        }

        /// <summary>
        /// Used for 'Multi Leg' AS3 search results' view type only
        /// </summary>
        private void RemoveDuplicatesCalculateBaggageOptions(List<PerLegItineraryViewModel> itnies)
        {
            // After this sort, itineraries that share a first-leg signature must sit next to each
            // other, because the loop below only merges neighbours.
            ResultsSorting.SortBySignaturePopBest(itnies);

            // Walking state for the current run of equal signatures: its signature, its highest
            // checked-bag count, whether it had more than one member, and the lowest fare at that
            // highest count.
            string legSignature = null;
            int lastBagsCnt = int.MinValue;
            bool hasDuplicatedItnies = false;
            decimal moreBaggageMinPrice = decimal.MaxValue;

            // Walks backwards so that RemoveAt(i + 1) only shifts items already visited. Each run
            // keeps its lowest-index member, which is the first item from the sort.
            for (int i = itnies.Count - 1; i >= 0; i--)
            {
                var itny = itnies[i];

                itny.IsBaggageOptionsAvailable = false;

                // Runs are keyed by the first leg's signature, compared without regard to case.
                string itnyLegSignature = itny.Legs.FirstOrDefault()?.Signature;

                // A new signature closes the previous run, whose survivor now sits at i + 1.
                if (!string.Equals(itnyLegSignature, legSignature, StringComparison.OrdinalIgnoreCase))
                {
                    legSignature = itnyLegSignature;
                    // Only a run that had duplicates can offer options, and the bound check makes
                    // sure index i + 1 exists.
                    if (hasDuplicatedItnies && itnies.Count >= i + 2)
                    {
                        DefineBaggageOptionsForItny(itnies[i + 1], lastBagsCnt, moreBaggageMinPrice);
                    }
                    // The new run starts from this itinerary's baggage and fare.
                    hasDuplicatedItnies = false;
                    lastBagsCnt = itny.Amenities.CheckedBaggage.Pieces;
                    moreBaggageMinPrice = itny.PassengerPrice.AmountValue;
                }
                else
                {
                    // Same signature as the current run: merge it into the run.
                    hasDuplicatedItnies = true;
                    // lastBagsCnt holds the highest checked-bag count seen in the current run.
                    // When a higher count appears, moreBaggageMinPrice is reset, so the price
                    // always comes from an itinerary with the highest bag count.
                    if (itny.Amenities.CheckedBaggage.Pieces > lastBagsCnt)
                    {
                        lastBagsCnt = itny.Amenities.CheckedBaggage.Pieces;
                        moreBaggageMinPrice = itny.PassengerPrice.AmountValue;
                    }
                    // Tracks the lowest fare among itineraries that have the run's highest bag
                    // count.
                    if (itny.Amenities.CheckedBaggage.Pieces == lastBagsCnt)
                    {
                        moreBaggageMinPrice = Math.Min(moreBaggageMinPrice, itny.PassengerPrice.AmountValue);
                    }
                    // Removes the run member visited just before, so only the lowest-index member
                    // of each run is left.
                    itnies.RemoveAt(i + 1);

                    // At index 0 no later signature closes the run, so its survivor is finished
                    // here.
                    if (i == 0)
                    {
                        DefineBaggageOptionsForItny(itny, lastBagsCnt, moreBaggageMinPrice);
                    }
                }
            }
        }

        /// <summary>
        /// Offers options only when the survivor has fewer pieces than the run's highest count.
        /// Example: a survivor with 0 pieces at 100 and other members with 2 pieces at 150 and 145
        /// gives an available button priced from 145.
        /// </summary>
        private void DefineBaggageOptionsForItny(PerLegItineraryViewModel itny, int lastBagsCnt, decimal moreBaggageMinPrice)
        {
            itny.IsBaggageOptionsAvailable = itny.Amenities.CheckedBaggage.Pieces < lastBagsCnt;
            itny.BaggageOptionsButtonTitle = itny.IsBaggageOptionsAvailable
                                                 ? GetBaggageOptionsButtonTitle(itny, moreBaggageMinPrice)
                                                 : string.Empty;
        }

        private string GetBaggageOptionsButtonTitle(PerLegItineraryViewModel currentItny, decimal moreBaggageMinPrice)
        {
            // Rounds both amounts before subtracting. Example: 145.40 and 99.60 round to 145 and
            // 100, shown as a difference of 45 in the itinerary's currency.
            string diff = (Math.Round(moreBaggageMinPrice) - Math.Round(currentItny.PassengerPrice.AmountValue))
                              .ToMoneyString(currentItny.PassengerPrice.Currency, true, true);

            // Itineraries that already include a checked bag get the extra-baggage title; those
            // with none get the plain baggage-options title.
            string bottomButtonTitle = currentItny.Amenities.CheckedBaggage.Pieces > 0
                ? $"{AppStrings.SearchResults_ExtraBaggageOptionsButtonTitle} {diff}"
                : $"{AppStrings.SearchResults_BaggageOptionsButtonTitle} {diff}";

            return bottomButtonTitle;
        }

        /// <summary>
        /// Copies the pending change flags and the current dates and sort into the model, then
        /// resets the flags, so each change is reported to exactly one caller.
        /// </summary>
        private SearchResultModel<T> GetResultWrapper<T>(List<T> itineraries, bool haveCheaperTotalPrice) where T : BaseItineraryViewModel
        {
            var model = new SearchResultModel<T>
            {
                ItineraryViewModels = itineraries,
                DatesChanged = this._datesChanged,
                ResultUpdated = this._resultChanged,
                CurrentDates = _filterDates,
                HaveCheaperTotalPrice = haveCheaperTotalPrice,
                SortType = _currentSortKind,
                ShowCovidRestrictionsBanner = _resultHolder.ShowCovidRestrictionsBanner
            };

            // Resetting here means a second call without new changes reports DatesChanged and
            // ResultUpdated as false.
            _datesChanged = false;
            _resultChanged = false;
            return model;
        }

        /// <summary>
        /// Used for 'Package' AS3 search results' view type only
        /// </summary>
        private List<PackageItineraryViewModel> FilterOutSimilarItineraries(List<PackageItineraryViewModel> allItnies)
        {
            // Groups by GroupId; each group collects itineraries that are treated as similar.
            var groupedItineries = allItnies
                .GroupBy(arg => arg.GroupId);

            foreach (var groupOfItineries in groupedItineries)
            {
                var list = groupOfItineries.ToList();

                if (list.Count == 0)
                    continue;

                // A single itinerary has no similar flights and carries no group-head flag.
                if (list.Count == 1)
                {
                    list[0].SimilarFlightsCount = 0;
                    list[0].FirstInGroup = false;
                    continue;
                }

                // Sorting the group by the current sort decides which member becomes the visible
                // head.
                ResultsSorting.SortBy(list, _currentSortKind);

                // Example: a group of three marks its first member as head and gives each member a
                // SimilarFlightsCount of 2.
                for (int i = 0; i < list.Count; i++)
                {
                    list[i].FirstInGroup = i == 0;
                    list[i].SimilarFlightsCount = list.Count - 1;
                }
            }

            // Keeps an itinerary unless HasSimilarFlights is true and it is not the head of its
            // group.
            return allItnies
                   .Where(s => !s.HasSimilarFlights || s.FirstInGroup)
                   .ToList();
        }

        /// <summary>
        /// Starts city-location and airline-name loading together and completes when both finish.
        /// </summary>
        private Task LoadAdditionalData(AirItinerarySearchResultNativeApiModel result)
        {
            return Task.WhenAll(_additionalDataManager.GetCityLocations(GetCityNameIds(result?.Legs)),
                                _additionalDataManager.LoadAirlineNames(result));
        }

        #endregion
        #region event handling


        /// <summary>
        /// Ignored until a search has produced results, or when the message carries no response.
        /// </summary>
        public void HandleEvent(OfferDetailsBaggageUpdated message)
        {
            if (_resultHolder == null)
                return;

            if (message?.AirItineraryResponse == null)
                return;

            ItinearyStateHandler.UpdateBaggage(_resultHolder, message.AirItineraryResponse);
        }

        public void HandleEvent(RequestSearchResultUpdate message)
        {
            if (_resultHolder == null)
                return;

            try
            {
                // The state handler reports whether anything changed. The date filter is then
                // reapplied so the best-total marking follows the new state.
                _resultChanged = ItinearyStateHandler.HandleItitneraryState(_resultHolder, message, _flowType);
                FilterByDate();
            }
            catch (Exception ex)
            {
                Logger.Error("HandleItitneraryState", ex.Message, ex);
            }
        }

        /// <summary>
        /// Alternative-date results bring new itineraries, which need city and airline data and, in
        /// change-dates flows, penalty setup.
        /// </summary>
        public async void HandleEvent(AlternativeDatesLoaded message)
        {
            if (_resultHolder == null)
                return;

            try
            {
                await LoadAdditionalData(message.Result).ConfigureAwait(false);
                UpdateExchangeResultIfNeeded(_flowType, _resultHolder);
            }
            catch (Exception ex)
            {
                Logger.Error("HandleItitneraryState", ex.Message, ex);
            }
        }

        /// <summary>
        /// Ignored until results exist; otherwise the state handler updates favorite flags in the
        /// holder.
        /// </summary>
        public void HandleEvent(FavoriteStateChanged message)
        {
            if (_resultHolder == null)
                return;

            ItinearyStateHandler.HandleFavoriteState(_resultHolder, message);
        }


        /// <summary>
        /// Static and driven by its arguments. It runs after the holder is built and again after
        /// alternative dates load, and only in the change-dates flow.
        /// </summary>
        private static void UpdateExchangeResultIfNeeded(
            FlowType flowType,
            SearchResultHolder resultHolder)
        {
            if (flowType != FlowType.ChangeDates)
                return;

            BaseItineraryViewModel[] itineraries = resultHolder.GetBaseItineraries();

            foreach (BaseItineraryViewModel itny in itineraries)
            {
                itny.InitPenalty();
            }
        }
        #endregion

        /// <summary>
        /// Used for 'Multi Leg' AS3 search results' view type only
        /// </summary>
        private SearchResultModel<PerLegItineraryViewModel> GetPerLegForStep(StepHolder stepHolder)
        {
            // Points a FiltersManagerHelper at this step before any per-step filtering happens.
            FiltersManagerHelper filtersHelper = _filtersManager as FiltersManagerHelper;
            filtersHelper?.SetPerlegFilterManager(stepHolder);

            List<PerLegItineraryViewModel> itnies = _resultHolder.GetFilteredPerLeg(stepHolder);
            if (itnies == null)
                return null;

            // Narrows the holder's list to itineraries that fit the selections made in earlier
            // steps.
            itnies = ResultsFiltering.FilterByStep(itnies, stepHolder);

            // Moving to a later step resets the filter manager's collection to this step's
            // itineraries, so its filter options match the new leg.
            if (stepHolder.StepIndex > _stepHolder.StepIndex)
            {
                _filtersManager.SetCollection(itnies.ToArray());
            }
            // Steps after the first apply user filters here, because ApplyFilters works only on
            // the first step.
            if (stepHolder.StepIndex >= 1)
            {
                itnies = _filtersManager
                         .FilterCollection(itnies.ToArray())
                         .Cast<PerLegItineraryViewModel>()
                         .ToList();
            }

            // A copy is stored, so later changes to the caller's holder do not change the recorded
            // step.
            _stepHolder = new StepHolder(stepHolder);

            // Duplicates are merged on every step except the last leg. Example: with three legs,
            // steps 0 and 1 get baggage options and step 2 does not.
            if (stepHolder.StepIndex < SearchModel.Flights.Legs.Count - 1)
            {
                RemoveDuplicatesCalculateBaggageOptions(itnies);
            }

            // Best-total flags and the sort fallback are worked out from the list for this step.
            bool haveBestTotal = HaveBestTotal(itnies);
            CorrectSortType(haveBestTotal);

            SearchResultModel<PerLegItineraryViewModel> model = GetResultWrapper(itnies, haveBestTotal);

            // Sorted after the wrapper is built; the wrapper was given the same list object.
            ResultsSorting.SortBy(itnies, _currentSortKind);

            // The alternative-dates switcher belongs to the first step only.
            if (stepHolder.StepIndex == 0)
            {
                _altDatesManager.DefineAlternativeDatesSwitcher(model, _resultHolder.PerLeg);
            }

            return model;
        }

        /// <summary>
        /// Used for 'Multi Leg' AS3 search results' view type only. Only for changes screens!
        /// </summary>
        private SearchResultModel<PerLegItineraryViewModel> GetExchangePerLegResults(StepHolder stepHolder)
        {
            // Saved so the user's sort can be restored once a leg the user can change is reached.
            SortKind initSortKind = _currentSortKind;
            // Starts at the current step and preselects every leg the user cannot change, until it
            // finds one the user can.
            for (int i = stepHolder.StepIndex; i < SearchModel.Flights.Legs.Count; i++)
            {
                // A leg the user can change and that is not fixed stops the loop, and its list is
                // returned with the user's sort.
                if (_searchWizard.CanModifyLeg(i) && !_searchWizard.IsLegFixed(i))
                {
                    SortKind = initSortKind;

                    return GetPerLegForStep(stepHolder);
                }

                // A leg that cannot be changed gets the cheapest itinerary: with a lowest-price
                // sort, the first item of the computed list is the one chosen.
                SortKind = SortKind.LowestPrice;

                var computedResults = GetPerLegForStep(stepHolder);
                var preselectedItem = computedResults.ItineraryViewModels.FirstOrDefault();

                // When nothing is left to preselect, an empty wrapper is returned instead of a
                // partial selection.
                if (preselectedItem == null)
                {
                    var emptyResult = GetResultWrapper(new List<PerLegItineraryViewModel>(), false);
                    return emptyResult;
                }

                // The automatic choice is appended to the step's selections, so the next
                // GetPerLegForStep call filters by it.
                stepHolder.SelectedInfo.Add(
                        new ItnyInfo
                        {
                            LegId = preselectedItem.Legs.FirstOrDefault()?.Signature,
                            ItnyId = preselectedItem.Id
                        });
                // The preselected fare and currency are recorded on the step holder so they can be
                // shown with the selection.
                stepHolder.PreselectedPrice = preselectedItem.PassengerPrice.AmountValue;
                stepHolder.Currency = preselectedItem.PassengerPrice.Currency;

                if (preselectedItem.ShowTotalPrice)
                {
                    stepHolder.TotalPriceFormatted = preselectedItem.TotalPriceFormatted;
                }
            }

            // Reached only when no leg from the current step onward can be changed by the user.
            throw new DormevelException("No legs for user selection");
        }

        /// <summary>
        /// Marks the itineraries whose signatures are stored as favorites under the current search
        /// signature; an empty signature or an empty list skips the lookup.
        /// </summary>
        private void SetupFavoriteState(IItineraryViewModel[] itineraries)
        {
            string signature = SearchModel?.Signature;
            if (string.IsNullOrEmpty(signature))
                return;

            if (itineraries == null || itineraries.Length == 0)
                return;

            var favoriteSignatures = _favoritesRepository.GetSignatures(signature);
            if (favoriteSignatures == null || !favoriteSignatures.Any())
                return;

            // Join uses default string equality, so signatures must match exactly, including case.
            var favoriteItnies =
                favoriteSignatures
                    .Join(itineraries,
                          sign => sign,
                          itny => itny.Signature,
                          (sign, itny) => itny);

            if (favoriteItnies.Any())
            {
                foreach (IItineraryViewModel favoriteItny in favoriteItnies)
                {
                    favoriteItny.IsFavorite = true;
                }
            }
        }

        /// <summary>
        /// Paired with CancelSubsription; it is called only after a search completes, so the
        /// handlers never see a half-built holder.
        /// </summary>
        private void Subscribe()
        {
            EventHub.Subscribe<OfferDetailsBaggageUpdated>(this);
            EventHub.Subscribe<RequestSearchResultUpdate>(this);
            EventHub.Subscribe<AlternativeDatesLoaded>(this);
            EventHub.Subscribe<FavoriteStateChanged>(this);
        }

        /// <summary>
        /// Called at the start of every new search, before the old results are replaced.
        /// </summary>
        private void CancelSubsription()
        {
            EventHub.Unsubscribe<OfferDetailsBaggageUpdated>(this);
            EventHub.Unsubscribe<RequestSearchResultUpdate>(this);
            EventHub.Unsubscribe<AlternativeDatesLoaded>(this);
            EventHub.Unsubscribe<FavoriteStateChanged>(this);
        }
    }
}
