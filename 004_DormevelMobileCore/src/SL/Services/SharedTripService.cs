namespace Dormevel.Mobile.Core.SL.Services
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Threading.Tasks;

    using BRIRIBEX.Web.ApiMessaging.Messages;
    using BRIRIBEX.Web.Models.Flights;
    using BRIRIBEX.Web.Models.Users;

    using Dormevel.Mobile.Core.BL.Auth.Contracts;
    using Dormevel.Mobile.Core.Resources;
    using Dormevel.Mobile.Core.SL.Exceptions;
    using Dormevel.Mobile.Core.SL.Exceptions.SharedTrips;
    using Dormevel.Mobile.Core.SL.Services.Contracts;
    using Dormevel.Mobile.Core.Utils.Logger.Contracts;
    using Dormevel.Mobile.Core.Utils.WebClient;
    using Dormevel.Mobile.Core.Utils.WebClient.Contracts;
    using Dormevel.Mobile.Core.Utils.WebClient.Responses;

    using SharedTripModel = BRIRIBEX.Web.Models.Flights.SharedTripModel;

    /// <summary>
    /// Shared trip service implementation
    /// </summary>
    public sealed class SharedTripService : BaseService, ISharedTripService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SharedTripService"/> class
        /// </summary>
        /// <param name="restClient">
        /// The rest client
        /// </param>
        /// <param name="authManager">
        /// The Authentication manager
        /// </param>
        /// <param name="logger">
        /// The logger
        /// </param>
        public SharedTripService(IRestClient restClient, IAuthenticationManager authManager, ILogger logger) : base(
            restClient,
            authManager,
            logger)
        {
            // The caller name is the tag this service passes to the logger with every entry.
            this.Caller = "SharedTripService";
        }

        /// <summary>
        /// Loads the shared trip keys
        /// </summary>
        /// <returns>
        /// Collection of shared trip keys
        /// </returns>
        public async Task<IEnumerable<string>> GetSharedTripKeys(RequestPriority priority)
        {
            // Starts empty so that a failed request yields an empty collection rather than null,
            // unless the error handler throws.
            var result = new List<string>();
            var src = await this.GetAsync<IEnumerable<string>>(GlobalConstants.Api.SharedTripsKeys, priority).ConfigureAwait(false);
            // A null response yields the empty collection.
            if (src == null)
            {
                return result;
            }
            if (src.StatusCode == HttpStatusCode.OK)
            {
                result.AddRange(src.Value);

                this.Logger.Info(this.Caller, $"Received {result.Count} keys");
            }
            else
            {
                // Non-OK statuses go to the shared error handler; if it returns, the caller gets
                // the empty list.
                this.ProccessUnexpectedErrors(src.Error);
            }
            return result;
        }

        /// <summary>
        /// Loads all shared trip models
        /// </summary>
        /// <returns>
        /// Collection of shared trip models
        /// </returns>
        public async Task<IEnumerable<SharedTripModel>> GetSharedTripModels(
            RequestPriority priority, 
            BatchRequest batchRequest = null)
        {
            // Starts empty so that a null response or a failed request still yields an empty
            // collection.
            var result = new List<SharedTripModel>();
            
            // A null batch request is passed straight through as the request body.
            var src = await this.PostAsync<IEnumerable<SharedTripModel>>(GlobalConstants.Api.SharedTrips, priority,
                batchRequest).ConfigureAwait(false);
            if (src != null)
            {
                if (src.StatusCode == HttpStatusCode.OK)
                {
                    result.AddRange(src.Value);
                    
                    this.Logger.Info(this.Caller, $"Received {result.Count} Shared Trips");
                }
                else
                {
                    this.ProccessUnexpectedErrors(src.Error);
                }
            }

            return result;
        }

        /// <summary>
        /// Removes one shared trip by key; a 400 from the server is raised as a missing-key error.
        /// </summary>
        public async Task<bool> RemoveSharedTrip(string key, RequestPriority priority)
        {
            // The key is formatted into the endpoint template, so an empty key produces a URL with
            // no key segment.
            var url = string.Format(GlobalConstants.Api.SharedTrip, key);
            var src = await this.DeleteAsync<bool>(url, priority).ConfigureAwait(false);
            if (src == null)
            {
                return false;
            }

            if (src.StatusCode == HttpStatusCode.OK)
            {
                return src.Value;
            }
            else if (src.StatusCode == HttpStatusCode.BadRequest)
            {
                throw new DormevelKeyIsNotSpecifiedException(src.Error.Message);
            }

            // Reached for any status other than 200 and 400; if the handler returns, the default
            // value from the response is returned.
            this.ProccessUnexpectedErrors(src.Error);
            return src.Value;
        }

        /// <summary>
        /// Shares Transit, Flight orders with external users.
        /// </summary>
        /// <param name="orderId">
        /// Unique Order Identifier
        /// </param>
        /// <param name="legNumber">
        /// Leg Number
        /// To support Multi Trip share option 
        /// </param>
        /// <param name="phoneNumber">
        /// Phone Numbers
        /// </param>
        /// <param name="emails">
        /// Emails
        /// </param>
        /// <param name="priority">
        /// Request Priority
        /// </param>
        /// <returns>
        /// Model that contains list of invalid contacts
        /// </returns>
        /// <exception cref="DormevelException">
        /// Thrown in case ShareTrip request is invalid (400)
        /// </exception>
        /// <exception cref="DormevelOrderNotFoundException">
        /// Thrown in case order hasn't been found (404)
        /// </exception>
        /// <exception cref="DormevelUnexpectedServerException">
        /// Thrown unexpected server error (500)
        /// </exception>
        public async Task<ShareTripResponse> ShareTrip(
            string orderId,
            int? legNumber,
            string phoneNumber,
            IEnumerable<string> emails,
            RequestPriority priority)
        {
            // Stays null when no phone number is given, so the request then carries e-mails only.
            ContactInfoSummary[] contacts = null;

            if (!string.IsNullOrEmpty(phoneNumber))
            {
                // Only one phone number is supported, wrapped as a single phone-type contact.
                contacts = new [] { new ContactInfoSummary { Value = phoneNumber, ContactType = BRIRIBEX.Web.Models.Enums.ContactTypesEnum.Phone }};
            }
            
            var request = new ShareTripRequest
            {
                OrderId = orderId,
                LegNumber = legNumber, 
                Emails = emails,
                Contacts = contacts
            };

            this.Logger.Debug(
                this.Caller,
                $"Sending share request to share order - {orderId}, leg number - {legNumber}");

            var response = await this.PostAsync<ShareTripResponse>(
                               GlobalConstants.Api.ShareTrip,
                               priority,
                               request).ConfigureAwait(false);
            if (response == null)
            {
                throw new DormevelUnexpectedServerException(AppStrings.Error_Unexpected);
            }

            switch (response.StatusCode)
            {
                case HttpStatusCode.OK:
                    return response.Value;
                case HttpStatusCode.BadRequest:
                    throw new DormevelException(response.Error.Message);
                // A 409 is mapped to the "share with self" message, so a conflict always means the
                // user targeted their own contact.
                case HttpStatusCode.Conflict:
                    throw new DormevelException(AppStrings.Error_ShareTripWithSelf);
                case HttpStatusCode.NotFound:
                    throw new DormevelOrderNotFoundException(string.Format(
                        AppStrings.Error_ShareTrip_OrderNotFound,
                        orderId));
                case HttpStatusCode.InternalServerError:
                    throw new DormevelUnexpectedServerException(AppStrings.Error_Unexpected);

                // Statuses not listed above fall through to the shared handler, and null is
                // returned if it does not throw.
                default:
                    this.ProccessUnexpectedErrors(response.Error);
                    return null;
            }
        }

        /// <summary>
        /// Gets a shared trip by key
        /// </summary>
        /// <param name="key">
        /// Shared trip unique key
        /// </param>
        /// <param name="priority">
        /// Request priority
        /// </param>
        /// <returns>
        /// Shared Trip Model Entity
        /// </returns>
        public async Task<SharedTripModel> GetSharedTrip(
            string key,
            RequestPriority priority)
        {
            // Stays null when the response is null or the handler returns without throwing.
            SharedTripModel sharedTrip = null;

            this.Logger.Debug(
                this.Caller,
                $"Get Shared Trip by Key: {key}");

            // The key and the current user id travel as query values; this reads AuthManager.User,
            // so a signed-in user is required.
            var reqData = new Dictionary<string, string> { { "key", key }, { "uid", this.AuthManager.User.Id } };
            var src = await this.GetAsync<SharedTripModel>(GlobalConstants.Api.SharedTrip, priority, reqData).ConfigureAwait(false);
            if (src != null)
            {                
                switch (src.StatusCode)
                {
                    case HttpStatusCode.OK:
                        sharedTrip = src.Value;
                        break;
                    case HttpStatusCode.BadRequest:
                        throw new DormevelKeyIsNotSpecifiedException(src.Error.Message);
                    case HttpStatusCode.NotFound:
                        throw new DormevelNotFoundException();
                    case HttpStatusCode.GatewayTimeout:
                        throw new DormevelException(AppStrings.Error_SharedTrip_GatewayTimeout);
                    case HttpStatusCode.ExpectationFailed:
                        throw new DormevelException();
                    // A 206 is treated the same as a 404 and reported as not found.
                    case HttpStatusCode.PartialContent: // Not complete implemented http status code
                        throw new DormevelNotFoundException();
                }

                // Runs for every status except the thrown ones, including 200, so the handler must
                // tolerate a successful response.
                ProccessUnexpectedErrors(src.Error);
            }

            return sharedTrip;
        }
    }
}
