using System;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.DAL.Entities.Cache;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    /// <summary>
    /// Caches itinerary responses and remembers which warnings were already shown for an offer.
    /// </summary>
    public abstract class BaseOfferDetailsManager : BaseManager
    {
        private readonly ICacheRepository<OfferShownWarningsEntity, string> _shownWarningsRepository;

        public BaseOfferDetailsManager(ICacheRepository<OfferShownWarningsEntity, string> shownWarningsRepository)
        {
            _shownWarningsRepository = shownWarningsRepository;
        }

        /// <summary>
        /// Запоминает, что для определенного кэша и определенного предложения уже показаны предупреждения.
        /// </summary>
        /// <param name="cacheKey">Идентификатор кэша</param>
        /// <param name="itineraryHash">Хэш предложения</param>
        /// <returns></returns>
        public Task SetWarningsShown (string cacheKey, string itineraryHash)
        {
            return Task.Run(() =>
            {
                // Only the key matters; the presence of an entry until its time to live ends is
                // what marks warnings as shown.
                _shownWarningsRepository.Cache(cacheKey + itineraryHash, null,
                    GlobalConstants.OfferDetails.ShownWarningsTimeToLive);
            });
        }

        /// <summary>
        /// Проверяет, показывались ли уже предупреждения.
        /// </summary>
        /// <param name="cacheKey">Идентификатор кэша</param>
        /// <param name="itineraryHash">Хэш предложения</param>
        /// <returns></returns>
        public Task<bool> IsWarningsShown (string cacheKey, string itineraryHash)
        {
            // Uses the same concatenated key as SetWarningsShown; both must build it the same way.
            return Task.Run(() =>
                _shownWarningsRepository.Any(shown => shown.CacheId == cacheKey + itineraryHash));
        }

        /// <summary>
        /// Управляет кэшем при непустом идентификаторе.
        /// </summary>
        protected void ManageAirItnyCache<TEntity, TModel>(ICacheRepository<TEntity, TModel> repository, string cacheId,
            TModel airItny)
            where TEntity : BaseCacheEntity, new()
            where TModel : AirItineraryResponseBase, new()
        {
            if (string.IsNullOrEmpty(cacheId))
            {
                return;
            }

            // Invalid, expired or sold-out states remove any cached response instead of keeping
            // stale data.
            if (CanUpdateCache(airItny.State))
            {
                // A valid state without an itinerary leaves the existing cache as it is.
                if (airItny.AirItinerary == null)
                {
                    return;
                }

                // The stored copy always has State OK, so later reads are not taken for a failed
                // response.
                repository.Cache(cacheId, CloneResponseIfNotOk(airItny), airItny.Ttl);
            }
            else
            {
                repository.RemoveByCacheId(cacheId);
            }
        }

        /// <summary>
        /// Проверяет, следует ли обновить кэш, взходя из статуса предложения.
        /// </summary>
        protected bool CanUpdateCache(AirItineraryState state)
        {
            return ItnyIsValid(state) && state != AirItineraryState.SoldOut;
        }

        /// <summary>
        /// Проверяет валидность предложения в связи с его статусом.
        /// </summary>
        protected bool ItnyIsValid(AirItineraryState state)
        {
            return state != AirItineraryState.CacheKeyExpired && state != AirItineraryState.ItnyNotAvailable;
        }

        /// <summary>
        /// Проверяет, следует ли обновить кэш при SelectItnyIfPresent.
        /// </summary>
        protected bool ShouldUpdateCacheOnSelectItny (AirItineraryState state)
        {
            // Any state other than OK calls for a cache update.
            return state != AirItineraryState.OK;
        }

        /// <summary>
        /// Проверяет, следует ли обновить информацию о багаже при RepriceItnyIfPresent.
        /// </summary>
        protected bool ShouldUpdateBaggageOnReprice(AirItineraryState state)
        {
            return ItnyIsValid(state) && state != AirItineraryState.PriceDrop && state != AirItineraryState.SoldOut;
        }

        /// <summary>
        /// Вовзращает клон, если State != 0.
        /// Хак. Сервер, при успешном BookItny, возвращает State = 15, в то время как даже по его документации он должен быть 0.
        /// </summary>
        protected TResponse CloneResponseIfNotOk<TResponse>(TResponse response)
            where TResponse : AirItineraryResponseBase, ICloneable
        {
            if (response.State == AirItineraryState.OK)
            {
                return response;
            }

            // Cloned so the caller's response keeps the state the server returned.
            var clone = (TResponse)response.Clone();
            clone.State = AirItineraryState.OK;
            return clone;
        }

        protected virtual void ClearAllOutdatedCaches()
        {
            _shownWarningsRepository.ClearOutdatedData();
        }
    }
}
