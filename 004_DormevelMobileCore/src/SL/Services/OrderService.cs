/*
 * Wraps the order-related server endpoints for the mobile client: listing orders, fetching one
 * order, summary counts, cancelling or voiding trips, schedule-change handling, exchange
 * pre-checks and fare rules. Each method builds a URL from GlobalConstants.Api, sometimes with an
 * order ID formatted in, and sends it through the inherited GetAsync or PostAsync helpers with the
 * caller's RequestPriority. It then maps the HTTP status of the wrapped response either to a
 * return value or to a typed Dormevel exception. The two list methods return empty collections
 * rather than throwing, and GetOrder and GetUpcomingsCount return null when no response comes
 * back. Statuses without their own case are passed, with the response's Error, to
 * ProccessUnexpectedErrors. The two cancel methods take the credentials for their request body
 * from AuthManager.User.
 */
using BRIRIBEX.Web.ApiMessaging;
using BRIRIBEX.Web.ApiMessaging.Messages;
using BRIRIBEX.Web.Models.Orders;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.ScheduleChangeRebooking;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.SL.Exceptions.Auth;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.Serialization.Enums;
using Dormevel.Mobile.Core.Utils.WebClient;
using Dormevel.Mobile.Core.Utils.WebClient.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient.Responses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.SL.Services
{
    /// <seealso cref="Dormevel.Mobile.Core.SL.Services.BaseService" />
    /// <seealso cref="Dormevel.Mobile.Core.SL.Services.Contracts.IOrderService" />
    public sealed class OrderService : BaseService, IOrderService
    {
        /// <summary>
        /// Takes the REST client, authentication manager and logger that the base class uses for
        /// sending requests and logging.
        /// </summary>
        public OrderService(IRestClient restClient, IAuthenticationManager authManager, ILogger logger) 
            : base(restClient, authManager, logger)
        {
            // Caller is the tag prefix for every log line written here; the methods append their
            // own name to it, for example "OrderService.GetOrder()".
            Caller = nameof(OrderService);
        }

        /// <summary>
        /// Fetches the list of order IDs. The result is never null: it is an empty list when the
        /// response is null, and also when a non-OK status goes to ProccessUnexpectedErrors and
        /// that call returns.
        /// </summary>
        public async Task<IEnumerable<string>> GetOrderIds(RequestPriority priority)
        {
            // Collected into a local list so callers get a concrete, possibly empty, sequence
            // rather than the response's own value.
            var ids = new List<string>();

            var response = await GetAsync<IEnumerable<string>>(GlobalConstants.Api.OrderList, priority)
                .ConfigureAwait(false);

            if (response != null)
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    ids.AddRange(response.Value);

                    Logger.Info(Caller, $"Received {ids.Count} IDs.");
                }
                else
                {
                    // No specific status is handled here, so every non-OK status goes through the
                    // shared error handler.
                    ProccessUnexpectedErrors(response.Error);
                }
            }

            return ids;
        }
        
        /// <summary>
        /// Posts an optional BatchRequest and returns the orders that have an air itinerary. OK and
        /// PartialContent both yield data; only the log line differs. Every other status goes to
        /// ProccessUnexpectedErrors, and the method returns an empty list if that call returns.
        /// </summary>
        public async Task<IEnumerable<OrderModel>> GetOrderModels(RequestPriority priority, BatchRequest request = null)
        {
            var models = new List<OrderModel>();

            var response = await this.PostAsync<IEnumerable<OrderModel>>(
                GlobalConstants.Api.OrderModelList,
                priority,
                request,
                TransferDataFormat.Json).ConfigureAwait(false);

            if (response != null)
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // Null orders and orders without an AirItinerary are dropped, so the logged
                    // count is after filtering. For example, 5 returned with one lacking an
                    // itinerary logs "Received 4 Models."
                    models.AddRange(response.Value.Where(o => o?.AirItinerary != null).ToArray());

                    Logger.Info(Caller + ".GetOrderModels()", $"Received {models.Count} Models.");
                }
                else if (response.StatusCode == HttpStatusCode.PartialContent)
                {
                    // A partial result is treated the same as a full one, so callers cannot tell
                    // from the return value that some requested orders are missing.
                    models.AddRange(response.Value.Where(o => o?.AirItinerary != null).ToArray());

                    Logger.Info(Caller + ".GetOrderModels()", "Not All Requested Orders have been Retrieved.");
                }
                else
                {
                    ProccessUnexpectedErrors(response.Error);
                }
            }

            return models;
        }

        /// <summary>
        /// Returns null only when the response itself is null, or when ProccessUnexpectedErrors
        /// returns without throwing. A not-found order, or an order the server could not build,
        /// raises DormevelOrderNotFoundException.
        /// </summary>
        public async Task<OrderModel> GetOrder(string orderId, RequestPriority priority)
        {
            OrderModel model = null;

            Logger.Debug(Caller + ".GetOrder()", "Get Order by ID: " + orderId);

            // The order ID is appended directly to the endpoint path, with no separator or
            // encoding added here.
            var url = GlobalConstants.Api.Order + orderId;

            var response = await GetAsync<OrderModel>(url, priority)
                .ConfigureAwait(false);

            if (response != null)
            {
                // Success needs both OK and a non-null itinerary. An OK response whose body has no
                // itinerary falls through to the later branches.
                if (response.StatusCode == HttpStatusCode.OK && response.Value?.AirItinerary != null)
                {
                    Logger.Debug(Caller + ".GetOrder()", "Received Order with ID: " + orderId);

                    model = response.Value;
                }
                else if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    throw new DormevelOrderNotFoundException(string.Format(
                        AppStrings.Error_Order_NotFound, orderId));
                }
                else if (response.StatusCode == HttpStatusCode.ExpectationFailed
                         || response.Value == null)
                {
                    throw new DormevelOrderNotFoundException(
                        String.Format(
                            AppStrings.Error_Order_ExpectationFailed, orderId));
                }
                else
                {
                    // Reached when a body is present but the status is unhandled, or when the
                    // status is OK but AirItinerary is null. If ProccessUnexpectedErrors returns,
                    // model stays null and null is returned.
                    ProccessUnexpectedErrors(response.Error);
                }
            }

            return model;
        }
        

        /// <summary>
        /// Gets the order summary. The result is null when the response is null or when
        /// ProccessUnexpectedErrors returns for an unhandled status.
        /// </summary>
        public async Task<OrdersSummaryResponse> GetUpcomingsCount(RequestPriority priority)
        {
            OrdersSummaryResponse ordersSummaryResult = null;

            var response = await GetAsync<OrdersSummaryResponse>(GlobalConstants.Api.OrdersSummary, priority)
                .ConfigureAwait(false);

            if (response != null)
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    ordersSummaryResult = response.Value;
                }
                else if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    // BadRequest surfaces the server's own error message as a general
                    // DormevelException.
                    throw new DormevelException(response.Error.Message);
                }
                else
                {
                    ProccessUnexpectedErrors(response.Error);
                }
            }

            return ordersSummaryResult;
        }

        /// <summary>
        /// Posts a schedule-change acknowledgement and returns the server's boolean result.
        /// </summary>
        public async Task<bool> AcknowledgeSceduleChange(AcknowledgeSectorScheduleChangeRequest request, RequestPriority priority )
        {
            var response = await this.PostAsync<bool>(
                GlobalConstants.Api.AcknowledgeScheduleChange,
                priority,
                request,
                TransferDataFormat.Json).ConfigureAwait(false);

            // Only BadRequest and InternalServerError have their own cases. OK reaches the default
            // branch like every other status.
            switch (response.StatusCode)
            {
                case HttpStatusCode.BadRequest:
                    throw new DormevelException(response.Error.Message);

                case HttpStatusCode.InternalServerError:
                    throw new DormevelUnexpectedServerException(AppStrings.Error_Unexpected);

                default:
                    // Runs for all other statuses, OK included, before Value is returned. A
                    // success therefore depends on how ProccessUnexpectedErrors treats the Error
                    // of a successful response.
                    ProccessUnexpectedErrors(response.Error);
                    return response.Value;
            }
        }

        /// <summary>
        /// Cancels a trip as the signed-in user. It returns the server's boolean only on OK; every
        /// other status ends in an exception.
        /// </summary>
        public async Task<bool> CancelTrip(string tripId, RequestPriority priority, string password = null)
        {
            // The request body carries the current user's auth type, username and social login
            // details. The password comes only from the parameter and may be null.
            var account = AuthManager.User;
            var postObj = new CancelOrderRequest()
            {
                SocialNetwork = account.SocialNetwork,
                AuthType = account.AuthType,
                Username = account.Username,
                Password = password,
                OrderId = tripId,
                SocialToken = account.SocialToken
            };

            var response = await this.PostAsync<bool>(
                GlobalConstants.Api.CancelTrip,
                priority,
                postObj,
                TransferDataFormat.Json).ConfigureAwait(false);

            // A missing response is treated as an unexpected server failure rather than returning
            // false.
            if (response == null)
            {
                throw new DormevelUnexpectedServerException(AppStrings.Error_Unexpected);
            }

            // The server signals account and credential problems through specific status codes,
            // and each maps to its own exception type for the caller to catch. For example,
            // MethodNotAllowed means the account is locked and Found means the user registered
            // through a social network.
            switch (response.StatusCode)
            {
                case HttpStatusCode.OK:
                    return response.Value;

                case HttpStatusCode.NotFound:
                    throw new DormevelInvalidEmailException(AppStrings.Error_Email_EmptyOrInvalid);

                case HttpStatusCode.NonAuthoritativeInformation:
                    throw new DormevelInvalidPasswordModelException(AppStrings.Error_Password_Invalid);

                case HttpStatusCode.MethodNotAllowed:
                    throw new DormevelAccountIsLockedException(AppStrings.Error_Account_Locked);

                case HttpStatusCode.ExpectationFailed:
                    throw new DormevelUserNotInGroupException(AppStrings.Error_UserDoesNotBelongToAnyGroup);

                case HttpStatusCode.Found:
                    throw new DormevelUserHasSocialRegistrationException(AppStrings.Error_User_Has_Social_Registration);

                case HttpStatusCode.NoContent:
                    throw new DormevelLoadUserInforFailedException(AppStrings.Error_Username_InfoMissing);

                case HttpStatusCode.InternalServerError:
                    throw new DormevelUnexpectedServerException(AppStrings.Error_Unexpected);

                case HttpStatusCode.BadRequest:
                    throw new DormevelException(response.Error.Message);

                default:
                    ProccessUnexpectedErrors(response.Error);
                    // Throws even if ProccessUnexpectedErrors returns, so an unlisted status never
                    // produces a return value.
                    throw new DormevelUnexpectedServerException(AppStrings.Error_Unexpected);
            }
        }

        /// <summary>
        /// Asks whether the order's booking can still be voided. It returns the server's boolean on
        /// OK and throws for every other outcome.
        /// </summary>
        public async Task<bool> CheckVoidEligibility(string orderId, RequestPriority priority)
        {
            Logger.Debug(Caller + ".CheckVoidEligibility()", "Get Order by ID: " + orderId);

            // An empty header dictionary is passed, so no extra headers are added to this request.
            var additionalHeaders = new Dictionary<string, string>();

            // The order ID fills the placeholder in the endpoint format string rather than being
            // appended to the end.
            var url = string.Format(GlobalConstants.Api.AirPNRVoidEligibility, orderId);
            var response = await GetAsync<bool>(url, priority, additionalHeaders);            

            if (response == null)
            {
                throw new DormevelUnexpectedServerException(AppStrings.Error_Unexpected);
            }

            switch (response.StatusCode)
            {
                case HttpStatusCode.OK:
                    Logger.Debug(Caller + ".CheckVoidEligibility()", "Received void eligibility for Order with ID: " + orderId);
                    return response.Value;

                // BadRequest is treated as an unknown order here, not as a malformed request.
                case HttpStatusCode.BadRequest:
                    throw new DormevelOrderNotFoundException(
                        string.Format(AppStrings.Error_Order_NotFound, orderId));

                case HttpStatusCode.InternalServerError:
                    // The message for this case is a fixed literal, not one of the AppStrings
                    // resources used elsewhere.
                    throw new DormevelException("Unable to get cancellation allowance");

                default:
                    ProccessUnexpectedErrors(response.Error);
                    throw new DormevelUnexpectedServerException(AppStrings.Error_Unexpected);
            }
        }

        /// <summary>
        /// Voids and cancels the order's booking in one call and returns the server's
        /// VoidPNRResponse on OK. Every other outcome throws.
        /// </summary>
        public async Task<VoidPNRResponse> VoidAndCancel(string orderId, RequestPriority priority, string password = null)
        {
            Logger.Debug(Caller + ".VoidAndCancel()", "Void and cancel Order by ID: " + orderId);

            // The request body is built the same way as in CancelTrip, with credentials from
            // AuthManager.User and an optional password.
            var account = AuthManager.User;
            var postObj = new CancelOrderRequest()
            {
                SocialNetwork = account.SocialNetwork,
                AuthType = account.AuthType,
                Username = account.Username,
                Password = password,
                OrderId = orderId,
                SocialToken = account.SocialToken
            };

            var response = await this.PostAsync<VoidPNRResponse>(
                GlobalConstants.Api.AirPNRVoidAndCancel,
                priority,
                postObj,
                TransferDataFormat.Json);

            if (response == null)
            {
                throw new DormevelUnexpectedServerException(AppStrings.Error_Unexpected);
            }

            switch (response.StatusCode)
            {
                case HttpStatusCode.OK:
                    return response.Value;

                // Unlike CancelTrip, NotFound here means the trip to cancel was not found, not an
                // invalid email.
                case HttpStatusCode.NotFound:
                    throw new DormevelNotFoundException(AppStrings.Error_CancelTrip_NotFound);

                case HttpStatusCode.NonAuthoritativeInformation:
                    throw new DormevelInvalidPasswordModelException(AppStrings.Error_Password_Invalid);

                case HttpStatusCode.MethodNotAllowed:
                    throw new DormevelAccountIsLockedException(AppStrings.Error_Account_Locked);

                case HttpStatusCode.ExpectationFailed:
                    throw new DormevelUserNotInGroupException(AppStrings.Error_UserDoesNotBelongToAnyGroup);

                case HttpStatusCode.Found:
                    throw new DormevelUserHasSocialRegistrationException(AppStrings.Error_User_Has_Social_Registration);

                // NoContent uses the generic something-went-wrong text here, where CancelTrip
                // reports missing user info.
                case HttpStatusCode.NoContent:
                    throw new DormevelLoadUserInforFailedException(AppStrings.Error_SomethingWentWrong_Message);

                case HttpStatusCode.InternalServerError:
                    // For InternalServerError, the server's own message, when present, is shown
                    // rather than the generic unexpected-error text.
                    throw new DormevelUnexpectedServerException(response.Error?.Message ?? AppStrings.Error_Unexpected);

                case HttpStatusCode.BadRequest:
                    // BadRequest uses a fixed message rather than the server's error text.
                    throw new DormevelBadRequestException(AppStrings.Error_SomethingWentWrong_Message);

                case HttpStatusCode.PreconditionFailed:
                    // PreconditionFailed signals that the void window has passed, and the server's
                    // message is passed on to the caller.
                    throw new DormevelVoidTimeExpiredException(response.Error.Message);

                default:
                    ProccessUnexpectedErrors(response.Error);
                    throw new DormevelUnexpectedServerException(AppStrings.Error_Unexpected);
            }
        }

        /// <summary>
        /// Posts an email request tied to a failed cancellation. It runs at Background priority
        /// unless told otherwise and returns the server's boolean on OK.
        /// </summary>
        public async Task<bool> SendEmailOnCancellationError(SendEmailRequest payload, RequestPriority priority = RequestPriority.Background)
        {
            var response = await this.PostAsync<bool>(
                GlobalConstants.Api.SendEmail,
                priority,
                payload,
                TransferDataFormat.Json);

            if (response == null)
            {
                throw new DormevelUnexpectedServerException(AppStrings.Error_Unexpected);
            }

            switch (response.StatusCode)
            {
                case HttpStatusCode.OK:
                    Logger.Debug("SendEmailOnCancellationError", "Request to send email has been sent successfully");
                    return response.Value;
                case HttpStatusCode.BadRequest:
                case HttpStatusCode.InternalServerError:
                    // With no error body, the status name becomes the message, for example
                    // "InternalServerError".
                    throw new DormevelException(response.Error?.Message ?? response.StatusCode.ToString());
                default:
                    ProccessUnexpectedErrors(response.Error);
                    throw new DormevelUnexpectedServerException(AppStrings.Error_Unexpected);
            }
        }

        /// <summary>
        /// Posts a rebooking request for a schedule change on the given order and returns the
        /// server's outcome. It defaults to UserInitiated priority.
        /// </summary>
        public async Task<ScheduleChangeRebookingOutcome> HandleScheduleChangeRebookingRequest(string orderId, ScheduleChangeRebookingRequest request, RequestPriority priority = RequestPriority.UserInitiated)
        {
            var url = string.Format(GlobalConstants.Api.HandleScheduleChangeRebookingRequest, orderId);
            var response = await this.PostAsync<ScheduleChangeRebookingOutcome>(url, priority, request, TransferDataFormat.Json).ConfigureAwait(false);

            if (response == null)
            {
                throw new DormevelUnexpectedServerException(AppStrings.Error_Unexpected);
            }

            switch (response.StatusCode)
            {
                case HttpStatusCode.OK:
                    return response.Value;
                case HttpStatusCode.BadRequest:
                case HttpStatusCode.NotFound:
                case HttpStatusCode.InternalServerError:
                    // BadRequest, NotFound and InternalServerError all become a general
                    // DormevelException carrying the server's message, or the status name when the
                    // error is null.
                    throw new DormevelException(response.Error?.Message ?? response.StatusCode.ToString());
                default:
                    ProccessUnexpectedErrors(response.Error);
                    throw new DormevelUnexpectedServerException(AppStrings.Error_Unexpected);
            }
        }

        /// <summary>
        /// Gets the result of pre-checking an order for applying after sale
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns>Returns a PrecheckExchangePNRNativeApiResponse, for a sucessful <see cref="NativeApiResponse{T}"/> response, else will throw the corresponding exception.</returns>
        public async Task<PrecheckExchangePNRNativeApiResponse> PrecheckExchangePNR(
            string orderId, RequestPriority priority, CancellationToken cancellationToken)
        {
            // An empty string is rejected the same way as null, with ArgumentNullException.
            if (string.IsNullOrEmpty(orderId))
            {
                throw new ArgumentNullException(nameof(orderId));
            }

            var url = string.Format(GlobalConstants.Api.PrecheckExchangePNR, orderId);
            // Cancellation is checked before the request and again after the response. The token
            // is not passed to GetAsync, so a cancellation during the request is observed only
            // once the response has arrived.
            cancellationToken.ThrowIfCancellationRequested();

            var response = await GetAsync<PrecheckExchangePNRNativeApiResponse>(url, priority)
                                .ConfigureAwait(false);

            if (response == null)
            {
                throw new DormevelUnexpectedServerException(AppStrings.Error_Unexpected);
            }

            // A request cancelled while in flight is dropped here, so a completed response is
            // discarded rather than returned.
            cancellationToken.ThrowIfCancellationRequested();

            switch (response.StatusCode)
            {
                case HttpStatusCode.OK:
                    return response.Value;
                case HttpStatusCode.BadRequest:
                case HttpStatusCode.NotFound:
                case HttpStatusCode.MethodNotAllowed:
                case HttpStatusCode.InternalServerError:
                    throw new DormevelException(response.Error?.Message ?? response.StatusCode.ToString());
                // ServiceUnavailable gets its own exception type and an exchange-specific message,
                // so callers can tell an unavailable exchange service apart from other failures.
                case HttpStatusCode.ServiceUnavailable:
                    throw new DormevelServiceUnavailableException(AppStrings.Error_ExchangeServiceUnavailable);
                default:
                    ProccessUnexpectedErrors(response.Error);
                    throw new DormevelUnexpectedServerException(AppStrings.Error_Unexpected);
            }
        }

        /// <returns>
        /// Returns an AirItineraryFareRulesNativeApiResponse object containing response messages and a model of all
        /// the fare rule information for the specified order, else will throw the corresponding exception.
        /// </returns>
        /// <summary>
        /// Gets fare rule information for the specified order.
        /// </summary>
        /// <param name="orderId">Id of order to get fare rule information for</param>
        /// <param name="priority">Priority of the request.</param>
        public async Task<AirItineraryFareRulesNativeApiResponse> GetFareRulesInformation(string orderId, RequestPriority priority)
        {
            // Null or empty IDs are rejected before any request is sent.
            if (String.IsNullOrEmpty(orderId))
            {
                throw new ArgumentNullException(nameof(orderId));
            }

            // The order ID fills the endpoint's format placeholder.
            var url = String.Format(GlobalConstants.Api.GetOrderFareRulesInformation, orderId);
            var response = await GetAsync<AirItineraryFareRulesNativeApiResponse>(url, priority)
                .ConfigureAwait(false);

            if (response == null)
            {
                throw new DormevelUnexpectedServerException(AppStrings.Error_Unexpected);
            }
            // Only OK returns a value. The three listed error statuses throw with the server's
            // message, and anything else goes through ProccessUnexpectedErrors and then throws.
            switch (response.StatusCode)
            {
                case HttpStatusCode.OK:
                    return response.Value;
                case HttpStatusCode.BadRequest:
                case HttpStatusCode.NotFound:
                case HttpStatusCode.InternalServerError:
                    throw new DormevelException(response.Error?.Message ?? response.StatusCode.ToString());
                default:
                    ProccessUnexpectedErrors(response.Error);
                    throw new DormevelUnexpectedServerException(AppStrings.Error_Unexpected);
            }
        }

    }
}
