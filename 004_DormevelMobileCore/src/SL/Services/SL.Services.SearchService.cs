/*
 * Wraps the air search API: location suggestions, starting a regular or exchange itinerary search,
 * polling progress, fetching one leg, alternative dates, and city and airline name lookups. Calls
 * after the start name the search by a cacheKey. Every method except the location lookup maps the
 * HTTP status to a return or an exception. OK with a Value returns it, while OK with a null Value,
 * error statuses and unexpected statuses all throw, so callers get a value or an exception, never
 * null.
 */
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using Dormevel.Mobile.Core.Utils.WebClient.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient.Responses;
using BRIRIBEX.Web.Models.Deals;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.SL.Services
{
	public class SearchService : BaseService, ISearchService
	{
		public SearchService(IRestClient restClient, IAuthenticationManager authManager, ILogger logger) : base(restClient, authManager, logger)
			=> Caller = nameof(SearchService);

		public async Task<GeoLocationSearchNode[]> GetLocationsSuggestions(string searchTerm, RequestPriority priority)
		{
			// The search term fills placeholder {0} and an empty string fills {1} of the
			// SearchLocations format. The term is inserted as given, with no escaping here.
			var url = string.Format(GlobalConstants.Api.SearchLocations, searchTerm, string.Empty);
			// The response's Value is returned without looking at StatusCode, unlike the other
			// methods in this class.
			ResultResponse<GeoLocationSearchNode[]> result = await GetAsync<GeoLocationSearchNode[]>(url, priority).ConfigureAwait(false);
			return result.Value;
		}

		public async Task<AirItinerarySearchStartNativeApiResponse> StartAirItinerarySearch(AirItinerarySearchNativeApiRequest request, RequestPriority priority, CancellationToken token)
		{
			// The token is passed on to PostAsync; only the two start methods in this class take
			// one.
			ResultResponse<AirItinerarySearchStartNativeApiResponse> result = await PostAsync<AirItinerarySearchStartNativeApiResponse>(GlobalConstants.Api.StartAirItinerarySearch, priority, request, token).ConfigureAwait(false);

			switch (result.StatusCode)
			{
				case HttpStatusCode.OK:
					if (result?.Value is null)
						throw new System.NullReferenceException(AppStrings.Error_SomethingWentWrong_Message);
					return result.Value;

				// Server failures (500, 503) carry the server's message when present, else the
				// generic one. A 400 instead raises AirSearchValidationException, a separate
				// exception type from DormevelException.
				case HttpStatusCode.InternalServerError:
				case HttpStatusCode.ServiceUnavailable:
					throw new DormevelException(result?.Error?.Message ?? AppStrings.Error_SomethingWentWrong_Message);

				case HttpStatusCode.BadRequest:
					throw new AirSearchValidationException(result?.Error?.Message ?? AppStrings.Error_SomethingWentWrong_Message);
				// Any other status, such as 401 or 404, throws with the generic message and drops
				// the server's error text.
				default:
					throw new DormevelException(AppStrings.Error_SomethingWentWrong_Message);
			}
		}

		public async Task<AirItinerarySearchProgressNativeApiResponse> AirItinerarySearchProgress(string cacheKey, SearchResultsType abMode, RequestPriority priority)
		{
			// abMode is sent as the request's SearchResultsType alongside the cacheKey of the
			// running search.
			var request = new AirItinerarySearchProgressNativeApiRequest
			{
				CacheKey = cacheKey,
				SearchResultsType = abMode
			};

			ResultResponse<AirItinerarySearchProgressNativeApiResponse> result = await PostAsync<AirItinerarySearchProgressNativeApiResponse>(GlobalConstants.Api.AirItinerarySearchProgress, priority, request)
				.ConfigureAwait(false);

			switch (result.StatusCode)
			{
				case HttpStatusCode.OK:
					if (result?.Value is null)
						throw new System.NullReferenceException(AppStrings.Error_SomethingWentWrong_Message);
					return result.Value;

				// Unlike the start call, a 400 here is a plain DormevelException rather than
				// AirSearchValidationException, and a 503 falls to the generic default.
				case HttpStatusCode.BadRequest:
				case HttpStatusCode.InternalServerError:
					throw new DormevelException(result?.Error?.Message ?? AppStrings.Error_SomethingWentWrong_Message);
				default:
					throw new DormevelException(AppStrings.Error_SomethingWentWrong_Message);
			}
		}

		public async Task<AirFlightLegDetailsNativeApiResponse> GetLeg(string cacheKey, string itineraryId, int legIndex, RequestPriority priority)
		{
			// LegIndex selects one leg of the itinerary named by ItineraryId within the cached
			// search; no range check is made here.
			var request = new AirFlightLegDetailsNativeApiRequest
			{
				CacheKey = cacheKey,
				ItineraryId = itineraryId,
				LegIndex = legIndex
			};

			ResultResponse<AirFlightLegDetailsNativeApiResponse> result = await PostAsync<AirFlightLegDetailsNativeApiResponse>(GlobalConstants.Api.GetLeg, priority, request)
				.ConfigureAwait(false);

			switch (result.StatusCode)
			{
				case HttpStatusCode.OK:
					// A null Value throws DormevelException here, where most other methods throw
					// NullReferenceException with the same message.
					if (result?.Value is null)
						throw new DormevelException(AppStrings.Error_SomethingWentWrong_Message);
					return result.Value;

				case HttpStatusCode.BadRequest:
				case HttpStatusCode.InternalServerError:
					throw new DormevelException(result?.Error?.Message ?? AppStrings.Error_SomethingWentWrong_Message);
				default:
					throw new DormevelException(AppStrings.Error_SomethingWentWrong_Message);
			}
		}

		public async Task<AirItinerarySearchAltDatesNativeApiResponse> GetAirItineraryAlternativeDatesSearch(string cacheKey, SearchResultsType abMode, RequestPriority priority)
		{
			// The progress request type is reused, since the alternative-dates call sends the same
			// cacheKey and mode.
			var request = new AirItinerarySearchProgressNativeApiRequest
			{
				CacheKey = cacheKey,
				SearchResultsType = abMode
			};

			ResultResponse<AirItinerarySearchAltDatesNativeApiResponse> result = await PostAsync<AirItinerarySearchAltDatesNativeApiResponse>(
				GlobalConstants.Api.GetAirItineraryAlternativeDatesSearch, priority, request).ConfigureAwait(false);

			switch (result.StatusCode)
			{
				case HttpStatusCode.OK:
					if (result?.Value is null)
						throw new DormevelException(AppStrings.Error_SomethingWentWrong_Message);

					// An OK response whose State is Failed becomes DormevelSearchExpiredException,
					// so a failed search surfaces as expired rather than as returned data.
					if (result.Value.State == AirItinerarySearchState.Failed)
						throw new DormevelSearchExpiredException();

					return result.Value;

				case HttpStatusCode.BadRequest:
				case HttpStatusCode.InternalServerError:
					throw new DormevelException(result?.Error?.Message ?? AppStrings.Error_SomethingWentWrong_Message);
				default:
					throw new DormevelException(AppStrings.Error_SomethingWentWrong_Message);
			}
		}

		public async Task<CityNameNativeApiResponse> GetCityNames(IList<string> locationIds, RequestPriority priority)
		{
			// All location ids go in one request. The list is sent as given, with no duplicate or
			// empty check.
			var request = new CityNameNativeApiRequest
			{
				LocationIds = locationIds
			};

			ResultResponse<CityNameNativeApiResponse> result = await PostAsync<CityNameNativeApiResponse>(
				GlobalConstants.Api.CityNames, priority, request).ConfigureAwait(false);

			switch (result.StatusCode)
			{
				case HttpStatusCode.OK:
					if (result?.Value is null)
						throw new System.NullReferenceException(AppStrings.Error_SomethingWentWrong_Message);
					return result.Value;

				case HttpStatusCode.BadRequest:
				case HttpStatusCode.InternalServerError:
					throw new DormevelException(result?.Error?.Message ?? AppStrings.Error_SomethingWentWrong_Message);
				default:
					throw new DormevelException(AppStrings.Error_SomethingWentWrong_Message);
			}
		}

		public async Task<AirlineNameNativeApiResponse> GetAirlineNames(IList<string> airlineIds, RequestPriority priority)
		{
			var request = new AirlineNameNativeApiRequest
			{
				AirlineIds = airlineIds
			};
			ResultResponse<AirlineNameNativeApiResponse> result = await PostAsync<AirlineNameNativeApiResponse>(
				GlobalConstants.Api.AirlineNames, priority, request).ConfigureAwait(false);

			switch (result.StatusCode)
			{
				case HttpStatusCode.OK:
					if (result?.Value is null)
						throw new System.NullReferenceException(AppStrings.Error_SomethingWentWrong_Message);
					return result.Value;



				// There is no BadRequest case here, so a 400 falls to the default branch and
				// throws the generic message without the server's text.
				case HttpStatusCode.InternalServerError:
					throw new DormevelException(result?.Error?.Message ?? AppStrings.Error_SomethingWentWrong_Message);
				default:
					throw new DormevelException(AppStrings.Error_SomethingWentWrong_Message);
			}
		}

		public async Task<AirItineraryExchangeSearchStartNativeApiResponse> StartAirItineraryExchangeSearch(AirItineraryExchangeSearchStartNativeApiRequest request, RequestPriority priority, CancellationToken token)
		{
			// Mirrors StartAirItinerarySearch: the token is passed the same way and the status
			// mapping is the same, including AirSearchValidationException on 400.
			ResultResponse<AirItineraryExchangeSearchStartNativeApiResponse> result = await PostAsync<AirItineraryExchangeSearchStartNativeApiResponse>
				(GlobalConstants.Api.StartAirItineraryExchangeSearch, priority, request, token).ConfigureAwait(false);

			switch (result.StatusCode)
			{
				case HttpStatusCode.OK:
					if (result?.Value is null)
						throw new System.NullReferenceException(AppStrings.Error_SomethingWentWrong_Message);
					return result.Value;

				case HttpStatusCode.InternalServerError:
				case HttpStatusCode.ServiceUnavailable:
					throw new DormevelException(result?.Error?.Message ?? AppStrings.Error_SomethingWentWrong_Message);

				case HttpStatusCode.BadRequest:
					throw new AirSearchValidationException(result?.Error?.Message ?? AppStrings.Error_SomethingWentWrong_Message);
				default:
					throw new DormevelException(AppStrings.Error_SomethingWentWrong_Message);
			}
		}
	}
}
