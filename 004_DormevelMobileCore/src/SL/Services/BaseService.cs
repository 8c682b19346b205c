/*
 * Provides the shared HTTP plumbing for the service classes. Derived services call the Get, Post,
 * Delete or raw-response helpers, which attach credentials from the authentication manager and
 * send the request through the REST client. On a 401 or 403 response they run a silent relogin and
 * resend once with freshly built credentials. GET helpers pass credentials as key/value parameters
 * built by AddAuthParams, while POST passes a URL auth string. The error helpers log under the
 * Caller name that each subclass sets in its constructor, and they turn failures into the app's
 * own exception types.
 */
using Dormevel.Mobile.Core.BL.Auth;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.SL.Exceptions.Auth;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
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
using Dormevel.Mobile.Core.Utils.Serialization.Enums;

namespace Dormevel.Mobile.Core.SL.Services
{
    public abstract class BaseService
    {
        protected IRestClient RestClient { get; set; }

        protected IAuthenticationManager AuthManager { get; set; }

        protected ILogger Logger { get; set; }

        /// <summary>
        /// Prefix used in log entries; each derived constructor sets it, and it stays null until
        /// then.
        /// </summary>
        protected string Caller { get; set; }

        /// <summary>
        /// Message for the case where a successful response carries no value.
        /// </summary>
        protected readonly string NullResponse = "Response is null";

        protected BaseService(IRestClient restClient, IAuthenticationManager authManager, ILogger logger)
        {
            this.RestClient = restClient;
            this.AuthManager = authManager;
            this.Logger = logger;
        }

        /// <summary>
        /// Convenience overload: the token comes from a locally created source that nothing here
        /// cancels, so callers cannot cancel this request.
        /// </summary>
        protected Task<ResultResponse<T>> GetAsync<T>(
            string address,
            RequestPriority priority,
            IEnumerable<KeyValuePair<string, string>> data = null,
            bool isAuthRequired = true)
        {
            using (CancellationTokenSource tokenSource = new CancellationTokenSource())
            {
                return this.GetAsync<T>(address, priority, data, tokenSource.Token, isAuthRequired);
            }
        }

        protected async Task<ResultResponse<T>> GetAsync<T>(
            string address,
            RequestPriority priority,
            IEnumerable<KeyValuePair<string, string>> data,
            CancellationToken token,
            bool isAuthRequired = true)
        {
            // Built before the first send; it is null only when there is no data and no auth is
            // required, otherwise it is a fresh list.
            var dataValue = AddAuthParams(this.AuthManager, data, isAuthRequired);
            var response = await this.RestClient
                .GetAsync<T>(address, priority, token, dataValue)
                .ConfigureAwait(false);

            // A null response from the client is passed straight back to the caller without a
            // retry.
            if (response == null)
            {
                return null;
            }

            // Both 401 and 403 trigger exactly one retry; the second response is returned
            // unchanged even if it is still unauthorized.
            if (this.IsUnauthorized(response.StatusCode))
            {
                // Cancellation is checked before and after the relogin, so a request cancelled
                // meanwhile is not sent again.
                token.ThrowIfCancellationRequested();
                await this.SilentRelogin(priority);
                // The parameters are rebuilt so the token or cookie produced by the relogin is
                // sent instead of the stale one.
                dataValue = AddAuthParams(this.AuthManager, data, isAuthRequired);
                token.ThrowIfCancellationRequested();
                return await this.RestClient.GetAsync<T>(address, priority, token, dataValue)
                    .ConfigureAwait(false);
            }

            return response;
        }

        protected Task<ResultResponse<T>> PostAsync<T>(
            string address,
            RequestPriority priority,
            object data,
            TransferDataFormat format = TransferDataFormat.Json,
            HttpMethod method = null)
        {
            using (CancellationTokenSource tokenSource = new CancellationTokenSource())
            {
                return this.PostAsync<T>(address, priority, data, tokenSource.Token, format, method);
            }
        }

        protected async Task<ResultResponse<T>> PostAsync<T>(
            string address,
            RequestPriority priority,
            object data,
            CancellationToken token,
            TransferDataFormat format = TransferDataFormat.Json,
            HttpMethod method = null)
        {
            // The auth string is computed on each call, and its status check can throw before
            // anything is sent; the method defaults to POST when none is given.
            ResultResponse<T> response = await 
                this.RestClient.PostAsync<T>(address, priority, data, token, GetAuthStringForUrl(), format, method ?? HttpMethod.Post, true).ConfigureAwait(false);

            if (response == null)
            {
                return null;
            }

            if (this.IsUnauthorized(response.StatusCode))
            {
                token.ThrowIfCancellationRequested();
                await this.SilentRelogin(priority);
                token.ThrowIfCancellationRequested();
                // GetAuthStringForUrl is called again so the retry carries the credentials
                // refreshed by the relogin.
                return await this.RestClient
                      .PostAsync<T>(address, priority, data, token, GetAuthStringForUrl(), format, method ?? HttpMethod.Post, true).ConfigureAwait(false);
            }

            return response;
        }

        protected async Task<ResultResponse<T>> DeleteAsync<T>(
            string address,
            RequestPriority priority,
            object data = null,
            TransferDataFormat format = TransferDataFormat.Json)
        {
            // Reuses the POST pipeline with the DELETE verb, so it gets the same credential
            // handling and single relogin retry.
            ResultResponse<T> response = await this.PostAsync<T>(address, priority, data, format, HttpMethod.Delete);

            return response;
        }

        /// <summary>
        /// Same flow as GetAsync, but it returns the raw HttpResponseMessage so the caller can read
        /// the body itself.
        /// </summary>
        protected async Task<HttpResponseMessage> GetResponse(
            string address,
            RequestPriority priority,
            IEnumerable<KeyValuePair<string, string>> data,
            CancellationToken token,
            bool isAuthRequired = true)
        {
            var dataValue = AddAuthParams(this.AuthManager, data, isAuthRequired);
            var response = await this.RestClient
                .GetResponse(address, priority, token, dataValue)
                .ConfigureAwait(false);

            if (response == null)
            {
                return null;
            }

            if (this.IsUnauthorized(response.StatusCode))
            {
                token.ThrowIfCancellationRequested();
                await this.SilentRelogin(priority);
                dataValue = AddAuthParams(this.AuthManager, data, isAuthRequired);
                token.ThrowIfCancellationRequested();
                return await this.RestClient.GetResponse(address, priority, token, dataValue)
                    .ConfigureAwait(false);
            }

            return response;
        }

        /// <summary>
        /// Does nothing for a null error; any other error is logged and always rethrown as an app
        /// exception. For example, a TaskCanceledException becomes a NetworkException carrying the
        /// connection-too-slow message.
        /// </summary>
        protected void ProccessUnexpectedErrors(Exception error)
        {
            if (error == null)
            {
                return;
            }

            this.Logger.Error(Caller + ".ProccessUnexpectedErrors()", error.Message, error.InnerException);

            // Cancellations, including timeouts surfaced as OperationCanceledException, are
            // reported as a slow network rather than a server failure.
            if (error is OperationCanceledException)
            {
                throw new NetworkException(AppStrings.Error_Network_ConnectionIsTooSlow);
            }

            throw new DormevelUnexpectedServerException(AppStrings.Error_Unexpected, error);
        }

        /// <summary>
        /// Logs the message as a warning under Caller, then throws it as a DormevelException.
        /// </summary>
        protected void LogAndThrow(string message)
        {
            this.Logger.Warning(Caller, message);
            throw new DormevelException(message);
        }

        /// <summary>
        /// Copies the caller's pairs and, when auth is required, appends one credential pair. For
        /// example, data [("a","1")] for a signed-in user with token "t" gives
        /// [("a","1"),("AuthToken","t")].
        /// </summary>
        private static List<KeyValuePair<string, string>> AddAuthParams(
            IAuthenticationManager authManager,
            IEnumerable<KeyValuePair<string, string>> data,
            bool authRequired)
        {
            // Only the no-data, no-auth case yields null; no data with auth required still yields
            // a list holding just the credential.
            if (data == null && !authRequired)
            {
                return null;
            }

            List<KeyValuePair<string, string>> dataValue = new List<KeyValuePair<string, string>>();
            if (data != null && data.Any())
            {
                dataValue.AddRange(data);
            }

            if (!authRequired)
            {
                return dataValue;
            }

            // Throws DormevelNotAuthorizedException for a not-initiated status. Any other status
            // except SignedIn is handled as a subscriber and sends the cookie.
            CheckAuthStatus(authManager.OnboardingStatus);
            if (authManager.OnboardingStatus == OnboardingStatus.SignedIn)
            {
                // User
                dataValue.Add(new KeyValuePair<string, string>("AuthToken", authManager.User.AuthToken));
            }
            else
            {
                // Subscriber
                dataValue.Add(new KeyValuePair<string, string>(
                    "Cookie",
                    authManager.Subscriber.Cookie.ToString()));
            }

            return dataValue;
        }

        /// <summary>
        /// Builds "AuthToken=…" for a signed-in user or "Cookie=…" for a subscriber, and returns an
        /// empty string for any other status; it performs no status check of its own.
        /// </summary>
        public static string GetAuthStringForUrl(IAuthenticationManager authManager)
        {
            if (authManager.OnboardingStatus == OnboardingStatus.SignedIn)
            {
                // User
                return $"AuthToken={authManager.User.AuthToken}";
            }

            if (authManager.OnboardingStatus.IsSubscriber())
            {
                // Subscriber
                return $"Cookie={authManager.Subscriber.Cookie.ToString()}";
            }

            return string.Empty;
        }

        private string GetAuthStringForUrl()
        {
            // The status check runs first, so an uninitiated session throws instead of sending an
            // empty auth string.
            CheckAuthStatus(this.AuthManager.OnboardingStatus);
            return GetAuthStringForUrl(this.AuthManager);
        }

        private static void CheckAuthStatus(OnboardingStatus onboardingStatus)
        {
            if (onboardingStatus.IsNotInitiated())
            {
                throw new DormevelNotAuthorizedException(
                    "CheckAuthStatus: User is not initiated as subscriber or regular-account. Can't process any requests");
            }
        }

        private bool IsUnauthorized(HttpStatusCode statusCode)
        {
            return statusCode == HttpStatusCode.Unauthorized ||
                statusCode == HttpStatusCode.Forbidden;
        }

        private async Task SilentRelogin(RequestPriority priority)
        {
            Logger.Info("SilentRelogin", "Start");
            // The manager's relogin runs only if the time since the last successful one exceeds
            // the priority's timeout. For example, with a 30-second timeout and a success 10
            // seconds ago, the request is simply resent with the current credentials.
            if (DateTime.UtcNow - AuthManager.LastSuccessfulSilentReloginDate > priority.GetTimeoutForPriority())
            {
                await this.AuthManager.SilentRelogin(priority)
                    .ConfigureAwait(false);
            }

            // Whether or not a relogin ran, the retry goes ahead only while the manager reports a
            // logged-in user.
            if (!AuthManager.IsLoggedIn)
            {
                throw new DormevelNotAuthorizedException(AppStrings.Error_User_NotAuthorized);
            }

            Logger.Info("SilentRelogin", "Done SilentRelogin. Try to send request one more time.");
        }
    }
}
