/*
 * Adds sorting, filter application, similar and baggage-option itineraries, selected legs and
 * alternative-date handling on top of the results loader and the last-known-price loader. An
 * implementation therefore also exposes the cache key, cached results and last known price.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface ISearchResultsManager : ISearchResultsLoader, ILastKnownPriceLoader
    {
        SortKind SortKind { get; set; }

        void ApplyFilters();

        List<PackageItineraryViewModel> GetSimilarItineraries(int groupId);

        /// <summary>
        /// Baggage options are looked up by itinerary id together with the current step holder.
        /// </summary>
        List<PerLegItineraryViewModel> GetBaggageOptionsItineraries(string itnyId, StepHolder stepHolder);

        List<ItineraryLegViewModel> GetSelectedLegs(StepHolder stepHolder);

        /// <summary>
        /// forDates defaults to null, so the calendar can be requested without explicit dates.
        /// </summary>
        void LoadAlternativeDaysCalendar(SearchDates forDates = null);

        void SetAlternativeDate(SearchDates newDates);

        SearchResultsType CurrentSearchResultsType { get; }
    }
}
