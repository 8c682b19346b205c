/*
 * Holds filter state for search results. It takes an itinerary collection and an Init with the
 * results type and an auxiliary data manager. Filters can be requested or reset for one
 * AirSearchFilterType or for all of them. FilterCollection returns a filtered array.
 */
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.Models;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface ISearchResultsFiltersManager
    {
        void SetCollection(BaseItineraryViewModel[] itnies);

        void Init(SearchResultsType resultsType, IAuxiliarySearchResultDataManager auxiliaryDataManager);

        void RequestFilters();

        void RequestFilters(AirSearchFilterType filterType);

        void ResetAllFilters();

        void ResetFilter(AirSearchFilterType filterType);

        BaseItineraryViewModel[] FilterCollection(BaseItineraryViewModel[] itnies);

        /// <summary>
        /// Returns a count of active filters rather than the filters themselves.
        /// </summary>
        int ActiveFiltersCount();
    }
}
