/*
 * Keeps one set of search-result filters per flight-selection step and routes every filter call
 * and FilterRowChecked event to whichever set is active. Init must run before the forwarding
 * methods, since all of them except ResetAllFilters dereference ActiveFilterManager without a
 * check. Package results use a single manager that is never cached. Per-leg results cache managers
 * in a dictionary keyed by an integer code built from the selection direction and the last
 * selected itinerary. SetPerlegFilterManager switches the active manager as the user moves between
 * steps, reuses a cached one so its checked filters survive, and prunes entries that are off the
 * current selection path.
 */
namespace Dormevel.Mobile.Core.BL.Data.Managers.SearchResults
{
    using System.Collections.Generic;
    using System.Linq;
    using ABTesting.Enums;
    using AL.ViewModels.EventMessages.SearchResult.Filters;
    using Contracts;
    using Data.Enums;
    using EventsHub;
    using Models.Search.Filters.Models;
    using Models.Search.FullResult;
    using SearchFlights.Contracts;
    using Utils.Logger.Contracts;

    public class FiltersManagerHelper : BaseManager, ISearchResultsFiltersManager, ISubscriber<FilterRowChecked>
    {
        /// <summary>
        /// Target of every forwarded call. Init and SetPerlegFilterManager replace it, so callers
        /// holding the helper reach the current step's filters.
        /// </summary>
        internal SearchResultsFiltersManager ActiveFilterManager { get; private set; }

        /// <summary>
        /// Cache of per-leg managers keyed by GetStepCode. Each Init creates it empty, which drops
        /// managers left from an earlier search.
        /// </summary>
        private Dictionary<int, SearchResultsFiltersManager> _filterManagers;

        private ISearchWizard _searchWizard;
        
        private IAuxiliarySearchResultDataManager _auxiliaryDataManager;

        protected override string Caller => nameof(FiltersManagerHelper);

        public FiltersManagerHelper(ILogger logger, IEventAggregator eventHub) 
            : base(eventHub, logger)
        {
            // Only the helper subscribes, so HandleEvent passes row-check events to the active
            // manager alone, not to every cached one.
            EventHub.Subscribe<FilterRowChecked>(this);
        }

        internal void Init(SearchResultsType resultType, ISearchWizard searchWizard, IAuxiliarySearchResultDataManager auxiliaryDataManager)
        {
            _searchWizard = searchWizard;
            _auxiliaryDataManager = auxiliaryDataManager;
            _filterManagers = new Dictionary<int, SearchResultsFiltersManager>();
            // The package manager is not added to _filterManagers, so SetPerlegFilterManager can
            // never switch back to it.
            if (resultType == SearchResultsType.Package)
            {
                ActiveFilterManager = new SearchResultsFiltersManager(_searchWizard, EventHub, Logger);
                ActiveFilterManager.Init(SearchResultsType.Package, _auxiliaryDataManager);
            }
            else
            {
                // For a round trip the Backward manager is created and cached first, then Forward.
                // Both steps then exist with no selection, and Forward ends up active.
                if (_searchWizard.GetSearchModel().Flights.TripType == TripType.RoundTrip)
                {
                    SetPerlegFilterManager(new StepHolder {SelectionDirection = Direction.Backward});
                }
                SetPerlegFilterManager(new StepHolder { SelectionDirection = Direction.Forward });
            }
        }

        internal void SetPerlegFilterManager(StepHolder stepHolder)
        {
            var key = GetStepCode(stepHolder);
            // A cache hit keeps the manager with its checked state and skips pruning.
            if (_filterManagers.TryGetValue(key, out SearchResultsFiltersManager manager))
            {
                ActiveFilterManager = manager;
                return;
            }
            
            ActiveFilterManager = new SearchResultsFiltersManager(_searchWizard, EventHub, Logger);
            ActiveFilterManager.Init(SearchResultsType.PerLeg, _auxiliaryDataManager);
            _filterManagers.Add(key, ActiveFilterManager);

            // Pruning runs only after a new manager has been added.
            RemoveUnusedManagersFromCache(stepHolder);
        }

        private void RemoveUnusedManagersFromCache(StepHolder stepHolder)
        {
            // With no selections there is no path to compare against, so nothing is removed.
            if (stepHolder.SelectedInfo == null || stepHolder.SelectedInfo.Count == 0)
            {
                return;
            }

            var managerHashCodes = new List<int>(5);
            var intialHash = GetStepHolderHashBase(stepHolder);
            managerHashCodes.Add(intialHash);

            if (_searchWizard.GetSearchModel().Flights.TripType == TripType.RoundTrip)
            {
                var otherStep = new StepHolder
                {
                    SelectionDirection = stepHolder.SelectionDirection == Direction.Forward ? Direction.Backward : Direction.Forward
                };
                managerHashCodes.Add(GetStepHolderHashBase(otherStep));
            }
            // A key is kept for every selected itinerary, not only the last one, so stepping back
            // to an earlier selection still finds its manager. The opposite direction survives
            // only under its no-selection code.
            foreach (var itny in stepHolder.SelectedInfo)
            {
                managerHashCodes.Add(AddLegHash(intialHash, itny));
            }

            var hashCodesToRemove = _filterManagers.Keys.Except(managerHashCodes).ToArray();
            foreach (var hash in hashCodesToRemove)
            {
                _filterManagers.Remove(hash);
            }
        }

        private int GetStepCode(StepHolder stepHolder)
        {
            var intialHash = GetStepHolderHashBase(stepHolder);
            if (stepHolder.SelectedInfo == null || stepHolder.SelectedInfo.Count == 0)
            {
                return intialHash;
            }

            // Only the last selected itinerary feeds the code, so two steps with the same
            // direction and the same last selection share one manager.
            var lastSelectedInfo = stepHolder.SelectedInfo[stepHolder.SelectedInfo.Count - 1];
            if (lastSelectedInfo == null)
            {
                return intialHash;
            }

            return AddLegHash(intialHash, lastSelectedInfo);
        }

        private static int AddLegHash(int code, ItnyInfo itnyInfo)
        {
            unchecked
            {
                // With base b, leg hash l and itinerary hash i, the result is (b*23 + l)*23 + i.
                // Unchecked lets the products wrap on overflow instead of throwing.
                code = code * 23 + itnyInfo.LegId.GetHashCode();
                return code * 23 + itnyInfo.ItnyId.GetHashCode();
            }
        }

        private static int GetStepHolderHashBase(StepHolder stepHolder)
        {
            // The base is 391 plus the integer value of the direction, so the two directions start
            // from different codes.
            return 391 + (int) stepHolder.SelectionDirection;
        }

        public void SetCollection(BaseItineraryViewModel[] itnies)
        {
            ActiveFilterManager.SetCollection(itnies);
        }

        public void Init(SearchResultsType resultsType, IAuxiliarySearchResultDataManager auxiliaryDataManager)
        {
            ActiveFilterManager.Init(resultsType, auxiliaryDataManager);
        }

        public void RequestFilters()
        {
            ActiveFilterManager.RequestFilters();
        }

        public void RequestFilters(AirSearchFilterType filterType)
        {
            ActiveFilterManager.RequestFilters(filterType);
        }

        public void ResetAllFilters()
        {
            if (ActiveFilterManager == null)
            {
                return;
            }
            
            ActiveFilterManager.ResetAllFilters();
        }

        public void ResetFilter(AirSearchFilterType filterType)
        {
            ActiveFilterManager.ResetFilter(filterType);
        }

        public BaseItineraryViewModel[] FilterCollection(BaseItineraryViewModel[] itnies)
        {
            return ActiveFilterManager.FilterCollection(itnies);
        }

        public int ActiveFiltersCount()
        {
            return ActiveFilterManager.ActiveFiltersCount();
        }

        public void HandleEvent(FilterRowChecked message)
        {
            ActiveFilterManager.HandleEvent(message);
        }
    }
}
