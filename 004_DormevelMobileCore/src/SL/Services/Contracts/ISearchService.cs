/*
 * Flight-search calls: location suggestions for a term, starting a regular or exchange search,
 * polling progress and alternative dates by cache key, reading one leg, and resolving airline and
 * city names from id lists.
 */
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.Utils.WebClient;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.SL.Services.Contracts
{
    public interface ISearchService
    {
        Task<GeoLocationSearchNode[]> GetLocationsSuggestions(string searchTerm, RequestPriority priority);

        /// <summary>
        /// Only the two start calls take a CancellationToken; the calls keyed by cacheKey do not.
        /// </summary>
        Task<AirItinerarySearchStartNativeApiResponse> StartAirItinerarySearch(AirItinerarySearchNativeApiRequest request, RequestPriority priority, CancellationToken token);

        /// <summary>
        /// abMode passes a SearchResultsType, which the alternative-dates call also takes.
        /// </summary>
        Task<AirItinerarySearchProgressNativeApiResponse> AirItinerarySearchProgress(string cacheKey, SearchResultsType abMode, RequestPriority priority);

        /// <summary>
        /// legIndex picks one leg within the itinerary named by itineraryId.
        /// </summary>
        Task<AirFlightLegDetailsNativeApiResponse> GetLeg(string cacheKey, string itineraryId, int legIndex, RequestPriority priority);

        Task<AirItinerarySearchAltDatesNativeApiResponse> GetAirItineraryAlternativeDatesSearch(string cacheKey, SearchResultsType abMode, RequestPriority priority);

        Task<AirlineNameNativeApiResponse> GetAirlineNames(IList<string> airlineIds, RequestPriority priority);

        Task<CityNameNativeApiResponse> GetCityNames(IList<string> cityNameIds, RequestPriority priority);

        Task<AirItineraryExchangeSearchStartNativeApiResponse> StartAirItineraryExchangeSearch(AirItineraryExchangeSearchStartNativeApiRequest request, RequestPriority priority, CancellationToken token);
    }
}
