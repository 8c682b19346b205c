/*
 * Reads and saves notes on an order and downloads a note's attachment as raw bytes through the
 * inherited HTTP helpers. Each method checks its arguments first. It then builds the URL from the
 * order id (and attachment id) or posts the note as JSON, and maps the status code. Unlike the
 * itinerary services, every non-200 path ends in a DormevelException rather than a null or false
 * return. A 200 with a null body also throws, so a value that is returned is never null.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.OrderNotes;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.Serialization.Enums;
using Dormevel.Mobile.Core.Utils.WebClient;
using Dormevel.Mobile.Core.Utils.WebClient.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient.Responses;

namespace Dormevel.Mobile.Core.SL.Services
{
    public sealed class OrderNotesService : BaseService, IOrderNotesService
    {
        public OrderNotesService(IRestClient restClient, IAuthenticationManager authManager, ILogger logger)
            : base(restClient, authManager, logger)
        {
            Caller = nameof(OrderNotesService);
        }

        /// <summary>
        /// Empty ids are rejected with ArgumentNullException just like null ones. Cancellation is
        /// checked once before the request, and the token is also passed on to GetResponse.
        /// </summary>
        public async Task<byte[]> GetAttachment(string orderId, string attchId, RequestPriority priority, CancellationToken cancellationToken)
        {
            if (string.IsNullOrEmpty(orderId))
            {
                throw new ArgumentNullException(nameof(orderId));
            }

            if (string.IsNullOrEmpty(attchId))
            {
                throw new ArgumentNullException(nameof(attchId));
            }

            cancellationToken.ThrowIfCancellationRequested();

            var url = string.Format(GlobalConstants.Api.OrderNoteGetNoteAttachment, orderId, attchId);
            // The raw response is requested so that the bytes can be read straight from its
            // Content below instead of going through a typed Value.
            var response = await GetResponse(url, priority, null, cancellationToken, true).ConfigureAwait(false);

            // A missing response or missing content throws the short generic message before the
            // status is examined. An error status that arrives without content therefore reports
            // Error_SomethingWentWrong rather than the status-specific text.
            if (response?.Content == null)
            {
                throw new DormevelException(AppStrings.Error_SomethingWentWrong);
            }

            switch (response.StatusCode)
            {
                case HttpStatusCode.OK:
                {
                        var image = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        return image;
                }
                // 400, 404 and 500 share one generic message; the response body is not read on
                // these paths.
                case HttpStatusCode.BadRequest:
                case HttpStatusCode.NotFound:
                case HttpStatusCode.InternalServerError:
                {
                        throw new DormevelException(AppStrings.Error_SomethingWentWrong_Message);
                }
                // Any other status throws Error_Unexpected without first calling
                // ProccessUnexpectedErrors, unlike GetNotes and SaveNote.
                default:
                {
                        throw new DormevelException(AppStrings.Error_Unexpected);
                }
            }
        }

        /// <summary>
        /// Returns the order's notes or throws; unlike the other two methods, this call takes no
        /// cancellation token.
        /// </summary>
        public async Task<OrderNotesNativeApiResponse> GetNotes(string orderId, RequestPriority priority)
        {
            if (string.IsNullOrEmpty(orderId))
            {
                throw new ArgumentNullException(nameof(orderId));
            }

            var url = string.Format(GlobalConstants.Api.OrderNoteGetNotes, orderId);
            var response = await GetAsync<OrderNotesNativeApiResponse>(url, priority).ConfigureAwait(false);

            if (response == null)
            {
                throw new DormevelException(AppStrings.Error_SomethingWentWrong);
            }

            switch (response.StatusCode)
            {
                case HttpStatusCode.OK:
                    {
                        // A 200 whose body deserializes to null is treated as an error and
                        // reported with the inherited NullResponse text.
                        return response.Value ?? throw new DormevelException(NullResponse);
                    }
                case HttpStatusCode.BadRequest:
                case HttpStatusCode.NotFound:
                case HttpStatusCode.InternalServerError:
                    {
                        // For 400, 404 and 500 the server's error message is preferred, with the
                        // generic app message as the fallback.
                        throw new DormevelException(response.Error?.Message ?? AppStrings.Error_SomethingWentWrong_Message);
                    }
                default:
                    {
                        // Unexpected statuses are passed to ProccessUnexpectedErrors first; the
                        // throw after it still ends the method if that call returns.
                        ProccessUnexpectedErrors(response.Error);
                        throw new DormevelException(AppStrings.Error_Unexpected);
                    }
            }
        }

        /// <summary>
        /// Rejects a null note and checks for cancellation before posting the note as JSON with the
        /// caller's token; the status mapping below is identical to GetNotes.
        /// </summary>
        public async Task<SaveOrderNoteNativeApiResponse> SaveNote(SaveOrderNoteNativeApiRequest orderNote,
            RequestPriority priority, CancellationToken cancellationToken)
        {
            if (orderNote == null)
            {
                throw new ArgumentNullException(nameof(orderNote));
            }

            cancellationToken.ThrowIfCancellationRequested();
            var response = await PostAsync<SaveOrderNoteNativeApiResponse>(GlobalConstants.Api.OrderNoteSave, priority, orderNote,
                cancellationToken, TransferDataFormat.Json).ConfigureAwait(false);

            if (response == null)
            {
                throw new DormevelException(AppStrings.Error_SomethingWentWrong);
            }

            switch (response.StatusCode)
            {
                case HttpStatusCode.OK:
                    {
                        return response.Value ?? throw new DormevelException(NullResponse);
                    }
                case HttpStatusCode.BadRequest:
                case HttpStatusCode.NotFound:
                case HttpStatusCode.InternalServerError:
                    {
                        throw new DormevelException(response.Error?.Message ?? AppStrings.Error_SomethingWentWrong_Message);
                    }
                default:
                    {
                        ProccessUnexpectedErrors(response.Error);
                        throw new DormevelException(AppStrings.Error_Unexpected);
                    }
            }
        }
    }
}
