/*
 * Contract for alternative travel dates around a search. It holds target dates, resets state and
 * clears its cache, and builds search dates from a search progress response. It loads the calendar
 * and alternative dates for a result holder, and sets new dates or the results type.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.BL.Data.Managers.SearchResults
{
    public interface IAlternativeDatesManager
    {
        SearchDates TargetDates { get; }

        void ResetAll();

        void ClearCache();

        /// <summary>
        /// Generic, with T constrained to BaseItineraryViewModel so that the result model and the
        /// full result share one itinerary type.
        /// </summary>
        void DefineAlternativeDatesSwitcher<T>(SearchResultModel<T> resultViewModel, FullResultModel<T> fullResult) where T : BaseItineraryViewModel;

        Task GetCalendar(SearchResultHolder resultHolder, SearchDates selectedDates);

        SearchDates InitSearchDates(AirItinerarySearchProgressNativeApiResponse result);

        Task LoadAlternativeDatesIfNeeded(SearchResultHolder resultHolder);

        void SetSearchDates(SearchDates newDates);

        void SetSearchResultsType(ABTesting.Enums.SearchResultsType resultsType);
    }
}
