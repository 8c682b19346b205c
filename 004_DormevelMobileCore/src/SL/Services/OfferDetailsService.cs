/*
 * Fetches details, reprices, proceeds with and reads fare rules for an itinerary identified by a
 * cache key plus an itinerary id or hash. It can also resume a reservation by external order id.
 * Each keyed call builds the same two-field request with GetRequest and posts it as JSON.
 * GetOfferDetails and RepriceItinerary map status codes in this class and return null for a
 * missing response or an unlisted status, unless a base helper leaves the method first. Proceed,
 * fare rules and continue reuse the base-class processors shared with ItineraryFavoritingService.
 */
using System.Net;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.Serialization.Enums;
using Dormevel.Mobile.Core.Utils.WebClient;
using Dormevel.Mobile.Core.Utils.WebClient.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient.Responses;

namespace Dormevel.Mobile.Core.SL.Services
{
    public class OfferDetailsService : BaseOfferDetailsService, IOfferDetailsService
    {
        public OfferDetailsService(IRestClient restClient, IAuthenticationManager authManager, ILogger logger)
            : base(restClient, authManager, logger)
        {
            Caller = nameof(OfferDetailsService);
        }

        /// <summary>
        /// On 200 the details are returned. A 500 or 400 prefers the server's error message,
        /// falling back to the generic app message or EmptyRequestError respectively.
        /// </summary>
        public async Task<AirItineraryDetailsNativeApiResponse> GetOfferDetails(
            string cacheKey, string itineraryId, RequestPriority priority)
        {
            var request = GetRequest(cacheKey, itineraryId);
            var response = await PostAsync<AirItineraryDetailsNativeApiResponse>(
                    GlobalConstants.Api.GetOfferDetails,
                    priority,
                    request,
                    TransferDataFormat.Json)
                .ConfigureAwait(false);

            // A null switch value means PostAsync returned no response; that case returns null
            // without logging anything.
            switch (response?.StatusCode)
            {
                case HttpStatusCode.OK:
                    {
                        return response.Value;
                    }
                case HttpStatusCode.InternalServerError:
                    {
                        LogAndThrow(response.Error?.Message ?? AppStrings.Error_SomethingWentWrong_Message);
                        break;
                    }
                case HttpStatusCode.BadRequest:
                    {
                        LogAndThrow(response.Error?.Message ?? EmptyRequestError);
                        break;
                    }
                case null:
                    break;
                default:
                    ProccessUnexpectedErrors(response?.Error);
                    break;
            }
            return null;
        }

        /// <summary>
        /// itineraryHash goes into the request's Id field, the same field GetOfferDetails fills
        /// with an itinerary id; the status handling below matches GetOfferDetails.
        /// </summary>
        public async Task<AirItineraryRepriceNativeApiResponse> RepriceItinerary(string cacheKey, string itineraryHash, RequestPriority priority)
        {
            var request = GetRequest(cacheKey, itineraryHash);
            var response = await PostAsync<AirItineraryRepriceNativeApiResponse>(GlobalConstants.Api.RepriceItny,
                    priority, request, TransferDataFormat.Json)
                .ConfigureAwait(false);

            switch (response?.StatusCode)
            {
                case HttpStatusCode.OK:
                    {
                        return response.Value;
                    }
                case HttpStatusCode.InternalServerError:
                    {
                        LogAndThrow(response.Error?.Message ?? AppStrings.Error_SomethingWentWrong_Message);
                        break;
                    }
                case HttpStatusCode.BadRequest:
                    {
                        LogAndThrow(response.Error?.Message ?? EmptyRequestError);
                        break;
                    }
                case null:
                    break;
                default:
                    ProccessUnexpectedErrors(response?.Error);
                    break;
            }
            return null;
        }

        /// <summary>
        /// Proceeding posts the same request shape as repricing, but to a different endpoint, and
        /// leaves status mapping to ProcessSelectItineraryResponse.
        /// </summary>
        public async Task<AirItinerarySelectNativeApiResponse> ProceedOffer(string cacheKey, string itineraryHash, RequestPriority priority)
        {
            var request = GetRequest(cacheKey, itineraryHash);
            var response = await PostAsync<AirItinerarySelectNativeApiResponse>(GlobalConstants.Api.ProceedOffer,
                    priority,
                    request,
                    TransferDataFormat.Json)
                .ConfigureAwait(false);

            return ProcessSelectItineraryResponse(response);
        }

        public async Task<AirItineraryFareRulesNativeApiResponse> GetFareRules(string cacheKey, string itineraryHash,
            RequestPriority priority)
        {
            var request = GetRequest(cacheKey, itineraryHash);
            var response = await PostAsync<AirItineraryFareRulesNativeApiResponse>(GlobalConstants.Api.FareRules,
                    priority,
                    request,
                    TransferDataFormat.Json)
                .ConfigureAwait(false);

            return ProcessFairRulesResponse(response);
        }

        /// <summary>
        /// This is the only GET here, and it has no request body. externalOrderId is placed into
        /// the URL template by string.Format as given. The result goes through the same
        /// select-response processing as ProceedOffer.
        /// </summary>
        public async Task<AirItinerarySelectNativeApiResponse> ContinueReservation(string externalOrderId, RequestPriority priority)
        {
            var url = string.Format(GlobalConstants.Api.ContinueReservation, externalOrderId);
            var response = await GetAsync<AirItinerarySelectNativeApiResponse>(url, priority).ConfigureAwait(false);
            return ProcessSelectItineraryResponse(response);
        }

        /// <summary>
        /// Shared by all four keyed calls, whether an itinerary id or a hash ends up in Id; for
        /// example, GetRequest("k1", "h9") gives CacheKey "k1" and Id "h9".
        /// </summary>
        private static AirItineraryDetailsNativeApiRequest GetRequest(string cacheKey, string itineraryId) =>
            new AirItineraryDetailsNativeApiRequest
            {
                CacheKey = cacheKey,
                Id = itineraryId
            };
    }
}
