/*
 * Runs six flight filters over a search-result collection and publishes their options through the
 * event hub. Each filter's options are calculated from the collection narrowed by every other
 * filter, so a choice in one filter changes what the others offer. FilterCollection chains all six
 * to produce the shown results. Init must come before the other calls, because it builds the
 * filter array that most methods iterate. SetCollection then supplies the source items.
 * _lastCalculatedFilterType records which filter's options are already current, which lets
 * RequestFilters skip a recalculation.
 */
namespace Dormevel.Mobile.Core.BL.Data.Managers.SearchResults
{
    using System.Linq;
    using ABTesting.Enums;
    using AL.ViewModels.EventMessages.SearchResult.Filters;
    using Contracts;
    using Data.Enums;
    using EventsHub;
    using Models.Search.Filters.Models;
    using Models.Search.Filters.ViewModels;
    using Models.Search.FullResult;
    using SearchFlights.Contracts;
    using Utils.Logger.Contracts;

    internal sealed class SearchResultsFiltersManager : BaseManager, ISearchResultsFiltersManager
    {
        /// <summary>
        /// Filter type whose variants are known to be current. RequestFilters for that type
        /// publishes them without recalculating.
        /// </summary>
        private AirSearchFilterType _lastCalculatedFilterType;
        
        private IAuxiliarySearchResultDataManager _auxiliaryDataManager;
        
        private readonly ISearchWizard _searchWizard;

        private AirSearchFilterModel[] _filterModels;

        private BaseItineraryViewModel[] _sourceCollection;

        protected override string Caller => nameof(SearchResultsFiltersManager);

        public SearchResultsFiltersManager(ISearchWizard searchWizard, IEventAggregator eventHub, ILogger logger) 
            : base(eventHub, logger)
        {
            _searchWizard = searchWizard;
        }

        public void SetCollection(BaseItineraryViewModel[] itnies)
        {
            // A null collection becomes an empty array, so later filtering starts from a real
            // collection.
            _sourceCollection = itnies ?? new BaseItineraryViewModel[0];

            // Before Init the collection is only stored, and no variants are calculated.
            if (_filterModels == null)
            {
                return;
            }

            // Every filter's variants are reset in a first pass, before any filter is recalculated
            // against the new collection.
            foreach (var filter in _filterModels)
            {
                filter.ResetVariants();
            }
            foreach (var filter in _filterModels)
            {
                CalculateFilterVariants(filter);
            }

            // Time is marked current, so a following RequestFilters(Time) publishes without
            // recalculating.
            _lastCalculatedFilterType = AirSearchFilterType.Time;
        }

        public void RequestFilters()
        {
            EventHub.Publish(new FiltersListPrepared<AirSearchFilterModel[]>(_filterModels));
        }

        public void RequestFilters(AirSearchFilterType filterType)
        {
            var filter = GetFilterModel(filterType);
            // The type must match one of the six models. Otherwise GetFilterModel returns null and
            // this access throws.
            if (filter.FilterType == _lastCalculatedFilterType)
            {
                filter.PublishPrepared();
                return;
            }

            CalculateFilterVariants(filter);
            filter.PublishPrepared();
            _lastCalculatedFilterType = filter.FilterType;
        }

        public void ResetAllFilters()
        {
            if (_filterModels == null)
            {
                return;
            }

            // Checked rows are cleared along with variants. Recalculation waits until every filter
            // is cleared, because each recalculation filters by all the other models.
            foreach (var filter in _filterModels)
            {
                filter.ResetVariants();
                filter.ResetChecked();
            }
            foreach (var filter in _filterModels)
            {
                CalculateFilterVariants(filter);
            }

            // This marks None instead of the Time that SetCollection marks, so
            // RequestFilters(Time) recalculates after a full reset.
            _lastCalculatedFilterType = AirSearchFilterType.None;
        }

        public void ResetFilter(AirSearchFilterType filterType)
        {
            var filter = GetFilterModel(filterType);
            // Inactive filters are left untouched, and no change processing runs for them.
            if (!filter.IsFilterActive)
            {
                return;
            }

            filter.ResetChecked();
            // A null row tells FilterChanged that no clicked row triggered this change.
            ProcessFilterChangeIfNeeded(filter, null);
            _lastCalculatedFilterType = filter.FilterType;
        }

        public void Init(SearchResultsType resultsType, IAuxiliarySearchResultDataManager auxiliaryDataManager)
        {
            _auxiliaryDataManager = auxiliaryDataManager;
            InitFilters(resultsType);
        }

        public BaseItineraryViewModel[] FilterCollection(BaseItineraryViewModel[] itnies)
        {
            var resultCollection = itnies;
            // Models apply in array order, each working on the previous model's output.
            foreach (var filterModel in _filterModels)
            {
                resultCollection = filterModel.FilterCollection(resultCollection);
            }

            return resultCollection;
        }

        public int ActiveFiltersCount()
        {
            // Counts models whose IsFilterActive is true, from 0 to the six created in
            // InitFilters.
            return _filterModels.Count(x => x.IsFilterActive);
        }

        private void CalculateFilterVariants(AirSearchFilterModel currentFilterModel)
        {
            // The filter's own selection is left out, so its options reflect only the choices made
            // in the other filters.
            var collection = FilterByOthers(currentFilterModel);
            currentFilterModel.CalculateFilterVariants(collection);
        }

        private AirSearchFilterModel GetFilterModel(AirSearchFilterType filterType)
        {
            return _filterModels.FirstOrDefault(x => x.FilterType == filterType);
        }

        public void HandleEvent(FilterRowChecked message)
        {
            RowClicked(message.ViewModel);
        }

        private void RowClicked(FilterRowViewModel filterRow)
        {
            var filterModel = GetFilterModel(filterRow.FilterType);

            // The check is saved first, so the change processing and the published result below
            // use the new selection.
            filterModel.SaveChecked();
            ProcessFilterChangeIfNeeded(filterModel, filterRow);
            // Marking this filter current lets a RequestFilters for it right after the click
            // republish without recalculating.
            _lastCalculatedFilterType = filterModel.FilterType;
            filterModel.PublishPrepared();
        }

        private void ProcessFilterChangeIfNeeded(AirSearchFilterModel currentFilterModel, FilterRowViewModel filterRow)
        {
            // Filters that don't react to changes skip the FilterByOthers pass entirely.
            if (!currentFilterModel.ShouldProcessOnFilterChange)
            {
                return;
            }

            var collection = FilterByOthers(currentFilterModel);
            currentFilterModel.FilterChanged(collection, filterRow);
        }

        private BaseItineraryViewModel[] FilterByOthers(AirSearchFilterModel currentFilterModel)
        {
            var resultCollection = _sourceCollection;
            foreach (var filterModel in _filterModels)
            {
                // The model is matched by type. Every other model narrows _sourceCollection in
                // array order.
                if (filterModel.FilterType == currentFilterModel.FilterType)
                {
                    continue;
                }
                resultCollection = filterModel.FilterCollection(resultCollection);
            }

            return resultCollection;
        }

        private void InitFilters(SearchResultsType resultsType)
        {
            // Array order sets the order in which FilterCollection and FilterByOthers apply the
            // filters. Calling Init again replaces every model along with its checked state.
            _filterModels = new AirSearchFilterModel[]
            {
                new AirlineFilterModel(_auxiliaryDataManager, EventHub),
                new AirportFilterModel(_auxiliaryDataManager, EventHub),
                new StopFilterModel(EventHub),
                new ComfortsAndValueFilterModel(EventHub),
                new ConnectionFilterModel(_auxiliaryDataManager, EventHub),
                new TimeFilterModel(GetLegsCount(resultsType, _searchWizard), _searchWizard, EventHub)
            };
        }

        private static int GetLegsCount(SearchResultsType resultsType, ISearchWizard searchWizard)
        {
            // Any trip type other than round trip gives 1. A round trip shown per leg also gives
            // 1, since each leg is its own step. Only a round-trip package gives 2.
            if (searchWizard.GetSearchModel().Flights.TripType != TripType.RoundTrip)
            {
                return 1;
            }
            if (resultsType != SearchResultsType.Package)
            {
                return 1;
            }
            
            return 2;
        }

    }
}
