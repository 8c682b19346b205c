/*
 * Fetches offer details, repricing results, itinerary selection and fare rules through the offer
 * details service. Itinerary responses are kept in a cache repository keyed by the cache key
 * joined with an itinerary id. Offer details are served from the cache when present, and the
 * service is called only on a miss, after an API reachability check. Reprice and select responses
 * replace cache entries when their state calls for it. Otherwise a reprice only merges baggage
 * data into the cached entry and publishes a baggage event. Selecting an itinerary that is sold
 * out or no longer available removes its favorite mark in the background.
 */
using System;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchFlights;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.DAL.Entities.Cache;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils.WebClient;
using System.Linq;
using Dormevel.Mobile.Core.BL.Data.Enums;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    public class OfferDetailsManager : BaseOfferDetailsManager, IOfferDetailsManager
    {
        /// <summary>
        /// Keys are the cache key followed directly by an itinerary id, e.g. "abc" + "42" gives
        /// "abc42".
        /// </summary>
        private readonly ICacheRepository<OfferDetailsCacheEntity, AirItineraryResponseBase> _cacheRepository;
        private readonly IOfferDetailsService _offerDetailsService;
        private readonly IItineraryFavoritesManager _favoritesManager;
        private readonly IConnectionCheckUtil _reachability;

        protected override string Caller => "OfferDetailsManager";

        public OfferDetailsManager(
            ICacheRepository<OfferDetailsCacheEntity, AirItineraryResponseBase> cacheRepository,
            ICacheRepository<OfferShownWarningsEntity, string> shownWarningsRepository,
            IOfferDetailsService offerDetailsService,
            IConnectionCheckUtil connectionCheckUtil,
            IItineraryFavoritesManager favoritesManager) : base(shownWarningsRepository)
        {
            _cacheRepository = cacheRepository;
            _offerDetailsService = offerDetailsService;
            _favoritesManager = favoritesManager;
            _reachability = connectionCheckUtil;
        }

        public async Task<OfferDetailsTranslator> GetOfferDetails(string cacheKey, string itineraryId, FlowType flowType, RequestPriority priority = RequestPriority.UserInitiated)
        {
            if (string.IsNullOrEmpty(cacheKey))
            {
                throw new ArgumentException(nameof(cacheKey));
            }

            if (string.IsNullOrEmpty(itineraryId))
            {
                throw new ArgumentException(nameof(itineraryId));
            }

            // Clean-up runs before the lookup, so any entry it removes counts as a miss below.
            ClearAllOutdatedCaches();
            var cacheDtoObj = _cacheRepository.GetCache(cacheKey + itineraryId);
            bool isRepriced = false;

            if (cacheDtoObj == null)
            {
                // Throws with the given message when the API is unreachable, so no service call is
                // attempted.
                await _reachability.CheckIsApiReachableWithException(AppStrings.Error_App_Api_IsNotReachable).ConfigureAwait(false);

                cacheDtoObj = await _offerDetailsService.GetOfferDetails(cacheKey, itineraryId, priority).ConfigureAwait(false);
                if (cacheDtoObj == null)
                {
                    // A null response is thrown as an error rather than cached or returned.
                    throw new DormevelException("Get offer details response is empty");
                }
                
                this.ManageAirItnyCache(_cacheRepository, cacheKey + itineraryId, cacheDtoObj);
            }
            else
            {
                // isRepriced is true only for a cache hit; freshly fetched details pass false.
                isRepriced = true;
            }

            return new OfferDetailsTranslator(cacheDtoObj, isRepriced, flowType, GlobalConstants.AnalyticsEvents.ItineraryDetailsType.offer);
        }

        /// <summary>
        /// itineraryId is not validated here; it is used only to build the key for the baggage
        /// merge.
        /// </summary>
        public async Task<AirItineraryRepriceNativeApiResponse> GetRepricingResult(string cacheKey, string itineraryId, string itineraryHash, RequestPriority priority = RequestPriority.UserInitiated)
        {
            if (string.IsNullOrEmpty(cacheKey)) 
            {
                throw new ArgumentException(nameof(cacheKey));
            }

            if (string.IsNullOrEmpty(itineraryHash))
            {
                throw new ArgumentException(nameof(itineraryHash));
            }

            var repriceResult = await _offerDetailsService.RepriceItinerary(cacheKey, itineraryHash, priority).ConfigureAwait(false);

            if (repriceResult == null)
            {
                // Unlike the other lookups, a null result is logged and returned as null, so
                // callers must check for it.
                Logger.Error(Caller, "Repricing response is null");
                return repriceResult;
            }

            if (ShouldUpdateCacheOnReprice(repriceResult.State))
            {
                // The whole response replaces the entry under the itinerary id the response
                // carries, which may differ from the caller's itineraryId.
                this.ManageAirItnyCache(_cacheRepository, cacheKey + repriceResult.ItineraryId, repriceResult);
            } 
            else 
            {
                // Otherwise only baggage is merged into the entry stored under the caller's
                // itineraryId.
                UpdateBaggageInCache(cacheKey + itineraryId, repriceResult);
            }

            return repriceResult;
        }

        public async Task<AirItinerarySelectNativeApiResponse> ContinueWithOffer(string cacheKey, string itineraryHash, string itinerarySignature, RequestPriority priority = RequestPriority.UserInitiated)
        {
            if (string.IsNullOrEmpty(cacheKey))
            {
                throw new ArgumentException(nameof(cacheKey));
            }

            if (string.IsNullOrEmpty(itineraryHash)) 
            {
                throw new ArgumentException(nameof(itineraryHash));
            }
            
            var itinyResult = await _offerDetailsService.ProceedOffer(cacheKey, itineraryHash, priority).ConfigureAwait(false);

            if (itinyResult == null)
            {
                throw new DormevelException("Select Itinerary request returned empty result.");
            }

            if (ShouldUpdateCacheOnSelectItny(itinyResult.State))
            {
                // The cache write and the favorite check happen only for states the base class
                // accepts; other states are returned without touching cache or favorites.
                this.ManageAirItnyCache(_cacheRepository, cacheKey + itinyResult.ItineraryId, itinyResult);
                RemoveFromFavoriteListIfNeeded(itinerarySignature, itinyResult);
            } 

            return itinyResult;
        }

        public async Task<AirItineraryFareRulesNativeApiResponse> GetFareRules(string cacheKey, string itineraryHash, RequestPriority priority = RequestPriority.UserInitiated)
        {
            if (string.IsNullOrEmpty(cacheKey))
            {
                throw new ArgumentException(nameof(cacheKey));
            }

            if (string.IsNullOrEmpty(itineraryHash))
            {
                throw new ArgumentException(nameof(itineraryHash));
            }

            var fareRulesResponse = await _offerDetailsService.GetFareRules(cacheKey, itineraryHash, priority).ConfigureAwait(false);

            if (fareRulesResponse == null)
            {
                throw new DormevelException("Get Fare Rules request returned empty result");
            }

            return fareRulesResponse;
        }

        protected override void ClearAllOutdatedCaches()
        {
            base.ClearAllOutdatedCaches();
            _cacheRepository.ClearOutdatedData();
        }

        /// <summary>
        /// Publishes exactly one OfferDetailsBaggageUpdated per call with a non-empty cacheId. The
        /// event carries the cached itinerary only when its baggage was actually copied in.
        /// </summary>
        private void UpdateBaggageInCache(string cacheId, AirItineraryResponseBase repricedItny)
        {
            if (string.IsNullOrEmpty(cacheId))
                return;

            var cachedItny = _cacheRepository.GetCache(cacheId);

            // Baggage can be copied only when the state allows it, both responses have booking
            // info for the first passenger, and both hold the same non-zero number of entries,
            // e.g. 2 and 2 but not 2 and 3 or 0 and 0.
            bool priceHasDropped = ShouldUpdateBaggageOnReprice(repricedItny.State)
                                   && HasValidBookingInfo(cachedItny)
                                   && HasValidBookingInfo(repricedItny)
                                   && cachedItny.AirItinerary.Passengers[0].BookingInfo.Length == repricedItny.AirItinerary.Passengers[0].BookingInfo.Length
                                   && cachedItny.AirItinerary.Passengers[0].BookingInfo.Length != 0;

            // Counts as loaded when every first-passenger booking entry has baggage with a piece
            // count of 0 or more; an empty array also counts.
            bool baggageAlreadyIsLoaded = HasValidBookingInfo(cachedItny)
                                          && cachedItny.AirItinerary.Passengers[0].BookingInfo.All(b => b.BaggageInfo != null && b.BaggageInfo.Pcs >= 0);
                
            // Checked first, so baggage already in the cache is never overwritten by the reprice.
            if (baggageAlreadyIsLoaded)
            {
                EventHub.Publish(new OfferDetailsBaggageUpdated());
                return;
            }

            if (priceHasDropped)
            {
                // Entries are paired by index, which the equal-length check above makes safe; only
                // the first passenger's entries are copied.
                for (int i = 0; i < repricedItny.AirItinerary.Passengers[0].BookingInfo.Length; i++)
                {
                    cachedItny.AirItinerary.Passengers[0].BookingInfo[i].BaggageInfo = repricedItny.AirItinerary.Passengers[0].BookingInfo[i].BaggageInfo;
                }
                // Stored again with the cached entry's own Ttl.
                _cacheRepository.Cache(cacheId, cachedItny, cachedItny.Ttl);
                EventHub.Publish(new OfferDetailsBaggageUpdated(cachedItny));
                return;
            }
            // Reached when the cache is missing or the counts do not match; the event is sent
            // without an itinerary.
            EventHub.Publish(new OfferDetailsBaggageUpdated());
        }

        private static bool HasValidBookingInfo(AirItineraryResponseBase airInty)
        {
            // Only the first passenger is checked, since baggage is read and copied for that
            // passenger alone.
            return airInty?.AirItinerary?.Passengers != null
                && airInty.AirItinerary.Passengers.Length > 0
                && airInty.AirItinerary.Passengers[0].BookingInfo != null;
        }

        private bool ShouldUpdateCacheOnReprice(AirItineraryState state)
        {
            // True for a price drop or for any state ItnyIsValid rejects.
            return state == AirItineraryState.PriceDrop || !ItnyIsValid(state);
        }
        
        private void RemoveFromFavoriteListIfNeeded(string itinerarySignature, AirItineraryResponseBase offerDto)
        {
            // Only the ItnyNotAvailable and SoldOut states lead to removal.
            if (offerDto.State != AirItineraryState.ItnyNotAvailable && offerDto.State != AirItineraryState.SoldOut)
                return;

            if (!_favoritesManager.GetIsFavorite(itinerarySignature))
                return;

            // Fire-and-forget: ContinueWithOffer returns without waiting, and a failed unfavorite
            // is only logged.
            Task.Run(async () =>
            {
                try
                {
                    await _favoritesManager.MarkAsUnfavorite(itinerarySignature).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(RemoveFromFavoriteListIfNeeded), ex.Message, ex);
                }
            });
        }
    }
}
