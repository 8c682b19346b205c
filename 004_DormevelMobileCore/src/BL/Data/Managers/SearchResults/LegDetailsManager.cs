/*
 * Builds an OfferDetailsTranslator for the legs a user selected. GetLegDetails validates its
 * inputs and purges outdated cache entries, then GetSelectedLegsDto walks StepHolder.SelectedInfo
 * in order. Each leg is read from the cache, or fetched through ISearchService when missing.
 * ManageLegCache stores fetched legs unless their state or missing itinerary rules it out. If any
 * fetched leg reports a non-OK state, every returned leg is stamped with that state.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.DAL.Entities.Cache;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Data.Managers.SearchResults
{
    public class LegDetailsManager : ILegDetailsManager
    {
        private readonly ISearchService _searchService;
        private readonly ICacheRepository<LegDetailsCacheEntity, AirFlightLegDetailsNativeApiResponse> _cacheRepository;

        public LegDetailsManager(ISearchService searchService, ICacheRepository<LegDetailsCacheEntity, AirFlightLegDetailsNativeApiResponse> cacheRepository)
        {
            _searchService = searchService;
            _cacheRepository = cacheRepository;
        }

        /// <summary>
        /// Throws ArgumentException, with the parameter name as message, for an empty key, a null
        /// holder or null SelectedInfo; an empty SelectedInfo is accepted and yields a translator
        /// over no legs.
        /// </summary>
        public async Task<OfferDetailsTranslator> GetLegDetails(string cacheKey, StepHolder stepHolder, FlowType flowType)
        {
            if (string.IsNullOrEmpty(cacheKey))
            {
                throw new System.ArgumentException(nameof(cacheKey));
            }

            if (stepHolder == null)
            {
                throw new System.ArgumentException(nameof(stepHolder));
            }
            if (stepHolder.SelectedInfo == null)
            {
                throw new System.ArgumentException(nameof(stepHolder.SelectedInfo));
            }

            _cacheRepository.ClearOutdatedData();
            var legsDto = await GetSelectedLegsDto(cacheKey, stepHolder).ConfigureAwait(false);
            return new OfferDetailsTranslator(legsDto, flowType, GlobalConstants.AnalyticsEvents.ItineraryDetailsType.offer);
        }

        private async Task<List<AirFlightLegDetailsNativeApiResponse>> GetSelectedLegsDto(string cacheKey, StepHolder stepHolder)
        {
            var legs = new List<AirFlightLegDetailsNativeApiResponse>(stepHolder.SelectedInfo.Count);
            var possibleInvalidState = AirFlightLegState.OK;
            for (int i = 0; i < stepHolder.SelectedInfo.Count; i++)
            {
                var itnyId = stepHolder.SelectedInfo[i].ItnyId;
                var legId = stepHolder.SelectedInfo[i].LegId;
                // The cache id is the search cache key, itinerary id and leg id joined with no
                // separator.
                var cachedLegDto = _cacheRepository.GetCache(cacheKey + itnyId + legId);
                if (cachedLegDto == null)
                {
                    //INFO: Due to rework of selection logic there are only 2 steps with direction 2
                    var backIndex = stepHolder.SelectionDirection == Direction.Backward ? 1 : i;
                    cachedLegDto = await _searchService.GetLeg(cacheKey, itnyId, backIndex, RequestPriority.UserInitiated)
                        .ConfigureAwait(false);
                    // Only freshly fetched legs are checked; cached legs were stored only with
                    // cacheable states, and if several fetched legs fail, the last failing state
                    // wins.
                    if (cachedLegDto.State != AirFlightLegState.OK)
                    {
                        possibleInvalidState = cachedLegDto.State;
                    }
                    ManageLegCache(cacheKey + itnyId + legId, cachedLegDto);
                }
                legs.Add(cachedLegDto);
            }
            if (possibleInvalidState != AirFlightLegState.OK)
            {
                //INFO: We need to mark all legs as invalid for dispay purposes
                legs.ForEach(l => l.State = possibleInvalidState);
            }
            return legs;
        }

        private void ManageLegCache(string cacheId, AirFlightLegDetailsNativeApiResponse legDto)
        {
            if (string.IsNullOrEmpty(cacheId))
            {
                return;
            }
            if (CanCache(legDto.State))
            {
                // Legs without an itinerary are never cached, so they are fetched again on the
                // next request.
                if (legDto.AirItinerary == null)
                {
                    return;
                }
                // A zero Ttl from the service falls back to 30 minutes.
                var cacheTtl = legDto.Ttl == System.TimeSpan.Zero ? System.TimeSpan.FromMinutes(30.0) : legDto.Ttl;
                _cacheRepository.Cache(cacheId, legDto, cacheTtl);
            }
        }

        /// <summary>
        /// Responsible logic if multi api result should be cached.
        /// </summary>
        private bool CanCache(AirFlightLegState state)
        {
            return state != AirFlightLegState.CacheKeyExpired
                    && state != AirFlightLegState.ItnyNotAvailable;
        }
    }
}
