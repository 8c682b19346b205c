/*
 * Base for offer-detail services that turns itinerary-select and fare-rules API responses into
 * their values or into errors. Both helpers return the value on HTTP 200 and pass known failure
 * codes to the inherited LogAndThrow. The message passed is the response's Error message or, when
 * that is null, a fixed fallback text. Any other status goes to the inherited
 * ProccessUnexpectedErrors, and a null response or a returning helper ends in a default value.
 */
using System.Net;

using BRIRIBEX.Web.ApiMessaging.Messages;

using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient.Responses;

namespace Dormevel.Mobile.Core.SL.Services
{
    public abstract class BaseOfferDetailsService : BaseService
    {
        /// <summary>
        /// Fallback texts used only when response.Error is null; each pairs with one status code
        /// below: 400, 405 and 403.
        /// </summary>
        protected const string EmptyRequestError = "Empty request, CacheKey or ItineraryId is empty in the request.";
        protected const string SearchTypeNotSupported = "CurrentSearchType is not supported";
        protected const string NotOrderOwner = "Unauthorized exchange order request, you aren't the order owner";

        protected BaseOfferDetailsService(IRestClient restClient, IAuthenticationManager authManager, ILogger logger) : base(restClient, authManager, logger)
        {
        }

        /// <summary>
        /// Works for any response type implementing IAirItinerarySelectNativeApiResponse and maps
        /// 500, 400, 405 and 403; for example, a 405 without an Error passes SearchTypeNotSupported
        /// to LogAndThrow.
        /// </summary>
        protected TResponse ProcessSelectItineraryResponse<TResponse>(ResultResponse<TResponse> response)
            where TResponse : IAirItinerarySelectNativeApiResponse
        {
            if (response != null)
            {
                switch (response.StatusCode)
                {
                    case HttpStatusCode.OK:
                        return response.Value;
                    case HttpStatusCode.InternalServerError:
                        LogAndThrow(response.Error?.Message ?? AppStrings.Error_SomethingWentWrong_Message);
                        break;
                    case HttpStatusCode.BadRequest:
                        LogAndThrow(response.Error?.Message ?? EmptyRequestError);
                        break;
                    case HttpStatusCode.MethodNotAllowed:
                        LogAndThrow(response.Error?.Message ?? SearchTypeNotSupported);
                        break;
                    case HttpStatusCode.Forbidden:
                        LogAndThrow(response.Error?.Message ?? NotOrderOwner);
                        break;
                    default:
                        ProccessUnexpectedErrors(response.Error);
                        break;
                }
            }

            // default(TResponse) is null for a reference type and the zero value for a value type
            // implementing the interface.
            return default(TResponse);
        }

        /// <summary>
        /// Same pattern for fare rules, but only 500 and 400 are mapped; 405 and 403 fall through
        /// to ProccessUnexpectedErrors here.
        /// </summary>
        protected AirItineraryFareRulesNativeApiResponse ProcessFairRulesResponse(ResultResponse<AirItineraryFareRulesNativeApiResponse> response)
        {
            if (response != null)
            {
                switch (response.StatusCode)
                {
                    case HttpStatusCode.OK:
                        return response.Value;
                    case HttpStatusCode.InternalServerError:
                        LogAndThrow(response.Error?.Message ?? AppStrings.Error_SomethingWentWrong_Message);
                        break;
                    case HttpStatusCode.BadRequest:
                        LogAndThrow(response.Error?.Message ?? EmptyRequestError);
                        break;
                    default:
                        ProccessUnexpectedErrors(response.Error);
                        break;
                }
            }

            return null;
        }
    }
}
