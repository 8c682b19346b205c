/*
 * Starts a regular air itinerary search. The SearchModel given at construction is mapped into a
 * request on each call and sent through ISearchService as a user-initiated request that honours
 * the caller's cancellation token. The returned cache key and any cached light result are wrapped
 * in an AirSearchStartedToken.
 */
using System.Threading;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Mappers;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Data.Managers.SearchResults
{
    internal sealed class RegularAirSearchStarter : IAirSearchStarter
    {
        private readonly ISearchService _searchService;
        private readonly SearchModel _searchModel;

        public RegularAirSearchStarter(ISearchService searchService, SearchModel searchModel)
        {
            this._searchService = searchService;
            this._searchModel = searchModel;
        }

        public async Task<AirSearchStartedToken> StartSearch(CancellationToken token)
        {
            var models = SearchRequestMapper.GetRequestModel(_searchModel);
            var startDto = await _searchService.StartAirItinerarySearch(models, RequestPriority.UserInitiated, token).ConfigureAwait(false);
            // Only these two fields of the start response are passed on to the caller.
            return new AirSearchStartedToken
            {
                CacheKey = startDto.CacheKey,
                CachedLightSearchResult = startDto.CachedLightSearchResult,
            };
        }
    }
}
