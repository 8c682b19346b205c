/*
 * Serves favorite-itinerary details cache-first, and only calls the favoriting service after a
 * reachability check when the cache has no entry. Both network responses, from details and from
 * select, are written to the cache through the base class, and they can delete the local favorite
 * when the itinerary is invalid, sold out, an alternative, or repriced. Selecting always reprices
 * through the service with the given passenger counts, and it then asks the favorites manager to
 * re-download the entry when its data changed. Fare rules go straight to the service and are not
 * cached.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using BRIRIBEX.Web.NativeApi.Models.Messages;
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FavoriteItineraryDetails;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Entities.Cache;
using Dormevel.Mobile.Core.DAL.Entities.FavoriteItinerary;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
	public sealed class FavoriteOfferDetailsManager : BaseOfferDetailsManager, IFavoriteOfferDetailsManager
	{
		private readonly ICacheRepository<FavoriteItineraryDetailsCacheEntity, FavoriteAirItineraryResponseBase> _cacheRepository;
		private readonly IFavoriteItineraryRepository _favItnyrepository;
		private readonly IItineraryFavoritingService _favoritingService;
		private readonly IConnectionCheckUtil _reachability;
		private readonly IItineraryFavoritesManager _favoritesManager;

		protected override string Caller => "FavoriteOfferDetailsManager";

		public FavoriteOfferDetailsManager(ICacheRepository<FavoriteItineraryDetailsCacheEntity, FavoriteAirItineraryResponseBase> cachefavoriteItnyRepository,
										   IFavoriteItineraryRepository favItnyRepository,
										   IItineraryFavoritingService favoritingService, 
										   IConnectionCheckUtil connectionCheckUtil, 
										   IItineraryFavoritesManager favoritesManager, 
										   ICacheRepository<OfferShownWarningsEntity, string> shownWarningsRepository) 
																												: base(shownWarningsRepository)
		{
			_cacheRepository = cachefavoriteItnyRepository;
			_favItnyrepository = favItnyRepository;
			_favoritingService = favoritingService;
			_reachability = connectionCheckUtil;
			_favoritesManager = favoritesManager;
		}

		public async Task<FavoriteOfferDetailsTranslator> GetItineraryDetails(string itinerarySignature,
																							RequestPriority priority)
		{
			if (string.IsNullOrEmpty(itinerarySignature)) throw new ArgumentException(nameof(itinerarySignature));

			// Outdated entries are purged before the lookup, so an expired entry is not returned
			// as a cache hit.
			ClearAllOutdatedCaches();

			// A cache hit returns immediately, without checking reachability and without running
			// the favorite-list cleanup.
			FavoriteAirItineraryResponseBase dto = _cacheRepository.GetCache(itinerarySignature);
			if (dto == null)
			{
				await _reachability.CheckIsApiReachableWithException(AppStrings.Error_App_Api_IsNotReachable).ConfigureAwait(false);
				dto = await _favoritingService.GetFavoriteItinerary(new FavoriteItineraryDetailsNativeApiRequest
				{
					ItinerarySignature = itinerarySignature
				}, priority).ConfigureAwait(false);
				if (dto == null)
					throw new DormevelException("Get favorite itinerary details: response is empty");

				// The response is cached before the cleanup, so its details remain readable even
				// if the favorite entry is deleted next.
				ManageAirItnyCache(_cacheRepository, itinerarySignature, dto);

				RemoveFromFavoriteListIfNeeded(itinerarySignature, dto);
			}

			return new FavoriteOfferDetailsTranslator(dto, false, FlowType.Regular, GlobalConstants.AnalyticsEvents.ItineraryDetailsType.favorite);
		}
		

		public async Task<FavoriteItinerarySelectNativeApiResponse> SelectFavoriteItinerary(string itinerarySignature,
																							byte adults, 
																							byte children, 
																							byte infants,
																							RequestPriority priority)
		{
			if (string.IsNullOrEmpty(itinerarySignature)) throw new ArgumentException(nameof(itinerarySignature));

			FavoriteItineraryRepriceNativeApiRequest request = new FavoriteItineraryRepriceNativeApiRequest()
			{
				ItinerarySignature = itinerarySignature,
				Adults = adults,
				Children = children,
				Infants = infants,
			};

			// Select never reads the cache; each call reprices remotely and overwrites the cached
			// entry for this signature.
			FavoriteItinerarySelectNativeApiResponse favoriteItinerarySelectResponse =
				await _favoritingService.SelectFavoriteItinerary(request, priority).ConfigureAwait(false);
			if (favoriteItinerarySelectResponse == null)
				throw new DormevelException("Select favorite itinerary request returned empty result.");

			ManageAirItnyCache(_cacheRepository, itinerarySignature, favoriteItinerarySelectResponse);

			// For a price change or alternative itinerary, the local favorite is deleted here and
			// then re-downloaded by LoadFavoriteItemIfNeeded, so the stored copy reflects the new
			// data.
			RemoveFromFavoriteListIfNeeded(itinerarySignature, favoriteItinerarySelectResponse);

			LoadFavoriteItemIfNeeded(itinerarySignature, favoriteItinerarySelectResponse);

			return favoriteItinerarySelectResponse;
		}

		public async Task<AirItineraryFareRulesNativeApiResponse> GetFareRules(string signature, RequestPriority priority = RequestPriority.UserInitiated)
		{
			if (string.IsNullOrEmpty(signature))
				throw new ArgumentException("signature");

			var request = new FavoriteItineraryDetailsNativeApiRequest {ItinerarySignature = signature};

			var fareRules = await _favoritingService.GetFavoriteItineraryFareRulesInformation(request, priority).ConfigureAwait(false);
			if (fareRules == null)
				throw new DormevelException("Get Fare Rules request returned empty result");

			return fareRules;
		}

		private void RemoveFromFavoriteListIfNeeded(string itinerarySignature, AirItineraryResponseBase offerDto)
		{
			if (offerDto.State.ItnyIsInvalid() || offerDto.State.IsSoldOut() || FavoriteWithNewData(offerDto))
			{
				// Delete failures are logged and swallowed, so the caller still receives the
				// response it already obtained.
				try
				{
					_favItnyrepository.DeleteWhere(x => x.Signature == itinerarySignature);
				}
				catch (Exception ex)
				{
					Logger.Error("RemoveFromFavoriteListIfNeeded", ex.Message, ex);
				}
			}
		}

		private void LoadFavoriteItemIfNeeded(string itinerarySignature, AirItineraryResponseBase offerDto)
		{
			if (FavoriteWithNewData(offerDto))
			{
                // Downloads only this one signature, not the whole favorites list.
                _favoritesManager.DownloadFavorites(new List<string>{itinerarySignature});
			}
		}

		/// <summary>
		/// Covers alternative itineraries and both price directions; a sold-out or invalid state is
		/// handled separately by the caller.
		/// </summary>
		private static bool FavoriteWithNewData(AirItineraryResponseBase offerDto)
		{
			return offerDto.State.IsAltItny() || offerDto.State == AirItineraryState.PriceDrop || offerDto.State == AirItineraryState.PriceRise;
		}
	}
}
