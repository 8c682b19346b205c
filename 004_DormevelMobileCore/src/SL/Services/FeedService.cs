/*
 * Fetches the fare feed and deletes feed items through the REST calls inherited from BaseService,
 * turning each response's status code into a value, a log entry or an exception. Both methods
 * await the base GetAsync/PostAsync calls with ConfigureAwait(false) and pass unexpected statuses
 * to ProccessUnexpectedErrors.
 */
namespace Dormevel.Mobile.Core.SL.Services
{
    using System.Net;
    using System.Threading.Tasks;
    using BL.Auth.Contracts;
    using BL.Data.Models.Feed;
    using Contracts;
    using Exceptions;
    using System.Collections.Generic;
    using System;
    using Utils.Logger.Contracts;
    using Utils.WebClient.Contracts;


    using Utils.Serialization.Enums;
    using Utils.WebClient;
    using Utils.WebClient.Responses;


    public sealed class FeedService : BaseService, IFeedService
    {
        public FeedService(IRestClient restClient, IAuthenticationManager authManager, ILogger logger)
            : base(restClient, authManager, logger)
        {
            // Caller is used as the source tag for the log entries written below.
            Caller = "FeedService";
        }

        public async Task<IEnumerable<FareFeedModel>> GetFeedItems(RequestPriority priority, DateTime? pricePostedFrom = null)
        {
            IEnumerable<FareFeedModel> result = null;

            // A missing or default date yields an empty URL argument; otherwise the time part is
            // dropped, so a value at 14:30 is sent as midnight of that day in round-trip ("O")
            // format.
            string param = (pricePostedFrom.HasValue && pricePostedFrom.HasValue && pricePostedFrom.Value != default(DateTime))
                    ? pricePostedFrom.Value.Date.ToString("O")
                    : string.Empty;

            string url = String.Format(GlobalConstants.Api.FeedItems, param);

            var posted = await GetAsync<IEnumerable<FareFeedModel>>(url, priority).ConfigureAwait(false);
            // A null response, a 500, or any status passed to ProccessUnexpectedErrors leaves
            // result null, so callers get null rather than an empty sequence.
            if (null != posted)
            {
                switch (posted.StatusCode)
                {
                    case HttpStatusCode.OK:
                        result = posted.Value;
                        this.Logger.Debug(this.Caller, "Feed items successfully loaded");
                        break;

                    case HttpStatusCode.InternalServerError:
                        this.Logger.Info(Caller, "Unknown error. Can't retrieve feed items");
                        break;

                    default:
                        this.ProccessUnexpectedErrors(posted.Error);
                        break;
                }
            }
            return result;
        }

        public async Task<bool> DeleteFeedItem(string id, RequestPriority priority)
        {
            Logger.Debug($"{this.Caller}.DeleteFeedItem()", $"id : {id}");
            // The id is logged before this check, so empty ids still appear in the debug log.
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException($"Empty id argument is not allowed!");
            }
            var posted =
                await PostAsync<bool>(
                    GlobalConstants.Api.RemoveFeedItem,
                    priority,
                    id,
                    TransferDataFormat.Json).ConfigureAwait(false);
            if (posted.StatusCode == HttpStatusCode.OK)
            {
                return posted.Value;
            }
            // A 500 becomes a DormevelException carrying the server's error message; any other
            // non-OK status falls through to ProccessUnexpectedErrors and then returns whatever
            // Value the response holds.
            if (posted.StatusCode == HttpStatusCode.InternalServerError)
            {
                throw new DormevelException(posted.Error.Message);
            }
            this.ProccessUnexpectedErrors(posted.Error);
            return posted.Value;
        }
    }
}
