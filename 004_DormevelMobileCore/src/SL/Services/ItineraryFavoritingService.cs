/*
 * Sends the user's favorite-itinerary operations to the native API through the inherited PostAsync
 * and DeleteAsync helpers, always as JSON and with the caller's priority. Most methods follow one
 * pattern. They switch on the response's status code and return the deserialized Value on 200.
 * Statuses the method knows get a message passed to LogAndThrow, and any other status goes to
 * ProccessUnexpectedErrors. If none of these leaves the method, it falls back to false or null.
 * Selection and fare rules instead pass the raw response to base-class processors that
 * OfferDetailsService also calls, so both services handle those responses the same way.
 */
using System.Net;
using System.Threading.Tasks;
using BRIRIBEX.Web.NativeApi.Models.Messages;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.ItineraryFavoriting;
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
    public sealed class ItineraryFavoritingService : BaseOfferDetailsService, IItineraryFavoritingService
    {
        /// <summary>
        /// Fallback text for a 500 when adding a favorite, used only when the response carries no
        /// error message of its own.
        /// </summary>
        private const string CantAddItnyError = "Unable to add favorite itinerary";
        /// <summary>
        /// Fixed text for a 410 Gone when adding; in that case any error message the server sent is
        /// not used.
        /// </summary>
        private const string ExpiredError = "Cache key is expired, Itinerary is no longer available.";

        /// <summary>
        /// The base constructor runs before this body, so Caller still holds its default value
        /// while the base constructor executes and is set to this class's name only afterwards.
        /// </summary>
        public ItineraryFavoritingService(IRestClient restClient, IAuthenticationManager authManager, ILogger logger)
            : base(restClient, authManager, logger)
        {
            Caller = nameof(ItineraryFavoritingService);
        }

        /// <summary>
        /// Returns the API's boolean on 200. Every other path reaches the final return false unless
        /// LogAndThrow or ProccessUnexpectedErrors leaves the method first. For example, a 500 with
        /// no Error object passes CantAddItnyError, while a 400 whose Error.Message is set passes
        /// that message.
        /// </summary>
        public async Task<bool> FavoriteItinerary(FavoriteItineraryAddNativeApiRequest request, RequestPriority priority)
        {
            var response = await PostAsync<bool>(
                    GlobalConstants.Api.FavoriteItinerary,
                    priority,
                    request,
                    TransferDataFormat.Json)
                .ConfigureAwait(false);

            // The switch value is null when PostAsync gave back no response object; the null case
            // below then returns false with nothing logged.
            switch (response?.StatusCode)
            {
                case HttpStatusCode.OK:
                    {
                        return response.Value;
                    }
                case HttpStatusCode.InternalServerError:
                    {
                        LogAndThrow(response.Error?.Message ?? CantAddItnyError);
                        // This break, like each one after a LogAndThrow call in this file, is
                        // reached only if that call returns, and then the method answers false.
                        break;
                    }
                case HttpStatusCode.BadRequest:
                    {
                        LogAndThrow(response.Error?.Message ?? EmptyRequestError);
                        break;
                    }
                case HttpStatusCode.Gone:
                    {
                        // A 410 Gone is always reported with the fixed expiry text, whatever the
                        // server put in its error.
                        LogAndThrow(ExpiredError);
                        break;
                    }
                case null:
                    break;
                default:
                    // Any status not listed above ends up here; response is non-null in this
                    // branch because its status code was non-null.
                    ProccessUnexpectedErrors(response?.Error);
                    break;
            }

            return false;
        }

        /// <summary>
        /// Unlike adding, a 400 here always reports EmptyRequestError and a 500 the app's generic
        /// message, ignoring any server error text. There is also no 410 case, so a Gone falls to
        /// the default branch.
        /// </summary>
        public async Task<bool> DeleteFavoriteItinerary(FavoriteItineraryDeleteNativeApiRequest request, RequestPriority priority)
        {
            var response = await DeleteAsync<bool>(
                    GlobalConstants.Api.DeleteFavoriteItinerary,
                    priority,
                    request,
                    TransferDataFormat.Json)
                .ConfigureAwait(false);

            switch (response?.StatusCode)
            {
                case HttpStatusCode.OK:
                    {
                        return response.Value;
                    }
                case HttpStatusCode.BadRequest:
                    {
                        LogAndThrow(EmptyRequestError);
                        break;
                    }
                case HttpStatusCode.InternalServerError:
                    {
                        LogAndThrow(AppStrings.Error_SomethingWentWrong_Message);
                        break;
                    }
                case null:
                    break;
                default:
                    ProccessUnexpectedErrors(response?.Error);
                    break;
            }
            return false;
        }

        /// <summary>
        /// Status handling is the same as in DeleteFavoriteItinerary, but the list request is sent
        /// to the bulk-delete endpoint.
        /// </summary>
        public async Task<bool> DeleteFavoriteItineraries(FavoriteItineraryListDeleteNativeApiRequest request,
            RequestPriority priority)
        {
            var response = await DeleteAsync<bool>(
                    GlobalConstants.Api.DeleteFavoriteItineries,
                    priority,
                    request,
                    TransferDataFormat.Json)
                .ConfigureAwait(false);

            switch (response?.StatusCode)
            {
                case HttpStatusCode.OK:
                    {
                        return response.Value;
                    }
                case HttpStatusCode.BadRequest:
                    {
                        LogAndThrow(EmptyRequestError);
                        break;
                    }
                case HttpStatusCode.InternalServerError:
                    {
                        LogAndThrow(AppStrings.Error_SomethingWentWrong_Message);
                        break;
                    }
                case null:
                    break;
                default:
                    ProccessUnexpectedErrors(response?.Error);
                    break;
            }
            return false;
        }

        /// <summary>
        /// There is no BadRequest case here, so a 400 goes to ProccessUnexpectedErrors rather than
        /// to LogAndThrow.
        /// </summary>
        public async Task<FavoriteItineraryHeadersNativeApiResponse> GetFavoriteItineraries(FavoriteItineraryListNativeApiRequest request,
            RequestPriority priority)
        {
            var response = await PostAsync<FavoriteItineraryHeadersNativeApiResponse>(
                    GlobalConstants.Api.GetFavoriteItineraries,
                    priority,
                    request,
                    TransferDataFormat.Json)
                .ConfigureAwait(false);

            switch (response?.StatusCode)
            {
                case HttpStatusCode.OK:
                {
                    return response.Value;
                }
                case HttpStatusCode.InternalServerError:
                    {
                        LogAndThrow(AppStrings.Error_SomethingWentWrong_Message);
                        break;
                    }
                case null:
                    break;
                default:
                    ProccessUnexpectedErrors(response?.Error);
                    break;
            }

            // Callers get null both for a missing response and for any handled error that does not
            // throw, so a null result alone does not say which of these happened.
            return null;
        }

        /// <summary>
        /// When loading one favorite's details, a 400 prefers the server's message over
        /// EmptyRequestError, while a 500 always uses the generic app message.
        /// </summary>
        public async Task<FavoriteItineraryDetailsNativeApiResponse> GetFavoriteItinerary(
            FavoriteItineraryDetailsNativeApiRequest request,
            RequestPriority priority)
        {
            var response = await PostAsync<FavoriteItineraryDetailsNativeApiResponse>(
                    GlobalConstants.Api.GetFavoriteItinerary,
                    priority,
                    request,
                    TransferDataFormat.Json)
                .ConfigureAwait(false);

            switch (response?.StatusCode)
            {
                case HttpStatusCode.OK:
                    {
                        return response.Value;
                    }
                case HttpStatusCode.BadRequest:
                    {
                        LogAndThrow(response.Error?.Message ?? EmptyRequestError);
                        break;
                    }
                case HttpStatusCode.InternalServerError:
                    {
                        LogAndThrow(AppStrings.Error_SomethingWentWrong_Message);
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

        public async Task<FavoriteItinerarySelectNativeApiResponse> SelectFavoriteItinerary(
            FavoriteItineraryRepriceNativeApiRequest request, RequestPriority priority)
        {
            var response = await PostAsync<FavoriteItinerarySelectNativeApiResponse>(
                    GlobalConstants.Api.SelectFavoriteItinerary,
                    priority,
                    request,
                    TransferDataFormat.Json)
                .ConfigureAwait(false);

            // Status handling for selection lives in the shared base method, the same one
            // OfferDetailsService uses for ProceedOffer and ContinueReservation.
            return ProcessSelectItineraryResponse(response);
        }

        public async Task<AirItineraryFareRulesNativeApiResponse> GetFavoriteItineraryFareRulesInformation(
            FavoriteItineraryDetailsNativeApiRequest request, RequestPriority priority)
        {
            var response = await PostAsync<AirItineraryFareRulesNativeApiResponse>(
                    GlobalConstants.Api.GetFavoriteItineraryFareRulesInformation,
                    priority,
                    request,
                    TransferDataFormat.Json)
                .ConfigureAwait(false);

            // Fare rules are mapped by the shared base method that
            // OfferDetailsService.GetFareRules also uses, so both entry points hand back the same
            // response type handled the same way.
            return ProcessFairRulesResponse(response);
        }
    }
}
