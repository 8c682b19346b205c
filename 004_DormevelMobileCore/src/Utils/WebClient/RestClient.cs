/*
 * Sends HTTP requests and turns replies into ResultResponse<T>. Each public call builds an
 * HttpRequestMessage and passes it to SendClientRequest. SendClientRequest picks the HttpClient
 * for the priority's timeout and retries on cancellation or WebException, up to
 * RetryCountOnBadConnection attempts. GetResponse<T> then deserializes 200 and 206 bodies and
 * turns other replies into an Error. Clients are created once in the constructor, one per distinct
 * timeout, with device headers on every request. Network failures surface as NetworkException;
 * other exceptions are logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.Serialization;
using Dormevel.Mobile.Core.Utils.Serialization.Contracts;
using Dormevel.Mobile.Core.Utils.Serialization.Enums;
using Dormevel.Mobile.Core.Utils.WebClient.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient.Responses;

namespace Dormevel.Mobile.Core.Utils.WebClient
{
    public sealed class RestClient : IRestClient
    {
        /// <summary>
        /// The first pair added to a URL without a query uses the '?' form; every later pair uses
        /// '&amp;'.
        /// </summary>
        private const string KeyValueFormatPattern = "&{0}={1}";
        private const string KeyValueFormatPatternQ = "?{0}={1}";

        private readonly IJsonSerializer _serializer;
        private readonly ILogger _logger;
        private readonly IInternetReachability _internetReachability;
        private readonly IDeviceInfoService _deviceInfoService;

        /// <summary>
        /// Keyed by timeout ticks, not by priority, so priorities with equal timeouts share one
        /// client.
        /// </summary>
        private Dictionary<long, HttpClient> _httpClients = new Dictionary<long, HttpClient>();

        public RestClient(
            IJsonSerializer serializer,
            ILogger logger,
            IInternetReachability reachability,
            IDeviceInfoService deviceInfoService
            )
        {
            _deviceInfoService = deviceInfoService;

            _serializer = serializer;
            _logger = logger;
            _internetReachability = reachability;

            // Both priorities are registered here, so GetClient finds a client for each of them.
            AddHttpClient(RequestPriority.UserInitiated);
            AddHttpClient(RequestPriority.Background);
        }

        /// <summary>
        /// Builds the URL with query pairs, sends with retries on, and parses the reply; any
        /// exception, NetworkException included, is logged by message and rethrown unchanged.
        /// </summary>
        public async Task<ResultResponse<T>> GetAsync<T>(string url, RequestPriority priority, CancellationToken token, IEnumerable<KeyValuePair<string, string>> data = null)
        {
            HttpResponseMessage response = null;

            try
            {
                var builder = AddDataToUrl(url, data);

                var request = new HttpRequestMessage(HttpMethod.Get, builder.ToString());

                response = await SendClientRequest(request, priority, token, true).ConfigureAwait(false);

                return await GetResponse<T>(response, _serializer).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.Error($"{nameof(RestClient)}.{nameof(GetAsync)}()", e.Message);
                throw;
            }
        }

        /// <summary>
        /// method lets callers send PUT or other verbs with a body; it defaults to POST.
        /// </summary>
        public Task<ResultResponse<T>> PostAsync<T>(string url, RequestPriority priority, object data, CancellationToken token, string authParams = "", TransferDataFormat format = TransferDataFormat.Json, HttpMethod method = null, bool retryOnError = true)
        {
            return SendAsync<T>(url, priority, data, authParams, format, method ?? HttpMethod.Post, token, retryOnError);
        }

        /// <summary>
        /// Returns the raw response without parsing or logging it; nothing here disposes it.
        /// </summary>
        public Task<HttpResponseMessage> GetResponse(string url, RequestPriority priority, CancellationToken token, IEnumerable<KeyValuePair<string, string>> data = null)
        {
            var builder = AddDataToUrl(url, data);

            var request = new HttpRequestMessage(HttpMethod.Get, builder.ToString());

            return SendClientRequest(request, priority, token, true);
        }

        private async Task<ResultResponse<T>> SendAsync<T>(string url, RequestPriority priority, object data, string authParams, TransferDataFormat format, HttpMethod method, CancellationToken token, bool retryOnError = true)
        {
            HttpResponseMessage response = null;

            try
            {
                // authParams is appended as ready-made query text, after '&' if the URL already
                // has a query, otherwise after '?'; e.g. "api/x" with "k=v" gives "api/x?k=v".
                if (!string.IsNullOrEmpty(authParams))
                {
                    if (url.Contains("?"))
                    {
                        url += "&" + authParams;
                    }
                    else
                    {
                        url += "?" + authParams;
                    }
                }

                // The logged URL shows "***" in place of authParams.
                _logger.Debug($"{nameof(RestClient)}.{nameof(SendAsync)}()", $"method {method} url {(string.IsNullOrEmpty(authParams) ? url : url.Replace(authParams, "***"))}");

                var request = new HttpRequestMessage(method, url);

                // The body is always produced by the JSON serializer; format only chooses the
                // Content-Type header.
                request.Content = new StringContent(_serializer.Serialize(data), Encoding.UTF8, GetContentType(format));

                response = await SendClientRequest(request, priority, token, retryOnError);

                return await GetResponse<T>(response, _serializer).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.Error($"{nameof(RestClient)}.{nameof(SendAsync)}()", e.Message);
                throw;
            }
        }

        /// <summary>
        /// Attempts are numbered from 1, and an attempt is the last when retries are off or its
        /// number equals RetryCountOnBadConnection. E.g. with 3, failures on attempts 1 and 2 retry
        /// with a cloned request, and a failure on attempt 3 throws NetworkException. Exceptions
        /// other than OperationCanceledException and WebException propagate at once, without retry.
        /// </summary>
        private async Task<HttpResponseMessage> SendClientRequest(HttpRequestMessage request, RequestPriority priority, CancellationToken token, bool retryOnError)
        {
            HttpResponseMessage result = null;

            int retryCount = 1;
            do
            {
                var isLastAttempt = !retryOnError || retryCount == GlobalConstants.Api.RetryCountOnBadConnection;

                try
                {
                    return await GetClient(priority).SendAsync(request, token).ConfigureAwait(false);
                }
                catch (OperationCanceledException ex)
                {
                    // Cancellation through the caller's token is rethrown as is; any other
                    // cancellation, such as an HttpClient timeout, counts as a network failure.
                    if (token.IsCancellationRequested)
                    {
                        throw;
                    }

                    _logger.Error($"{nameof(RestClient)}.{nameof(SendClientRequest)}()", $"Attempt#{retryCount}. Request to the server has been canceled.", ex);

                    if (isLastAttempt)
                    {
                        ThrowNetworkException();
                    }
                    else
                    {
                        // An HttpRequestMessage cannot be sent twice, so each retry sends a copy.
                        request = CloneRequest(request);
                    }
                }
                catch (WebException ex)
                {
                    _logger.Error($"{nameof(RestClient)}.{nameof(SendClientRequest)}()", $"Attempt#{retryCount}. Web Exception handled.", ex);

                    if (isLastAttempt)
                    {
                        ThrowNetworkException(ex);
                    }
                    else
                    {
                        request = CloneRequest(request);
                    }
                }
                finally
                {
                    retryCount++;
                }

            } while (retryOnError && retryCount <= GlobalConstants.Api.RetryCountOnBadConnection);

            // Not reached in practice: the last attempt either returns a response or throws.
            return result;
        }

        /// <summary>
        /// Copies only the method, URI and content; headers set on the request itself are not
        /// carried over, while the client's default headers still apply. The content object is
        /// shared, not copied.
        /// </summary>
        private HttpRequestMessage CloneRequest(HttpRequestMessage request)
        {
            return new HttpRequestMessage(request.Method, request.RequestUri)
            {
                Content = request.Content
            };
        }

        /// <summary>
        /// Unknown formats fall back to "text/json".
        /// </summary>
        private string GetContentType(TransferDataFormat format)
        {
            switch (format)
            {
                case TransferDataFormat.Xml:
                    return "text/xml";

                case TransferDataFormat.Json:
                    return "text/json";

                case TransferDataFormat.ProtoBuf:
                    return "application/x-protobuf";

                case TransferDataFormat.CustomBinary:
                    return "application/octet-stream";

                case TransferDataFormat.Form:
                    return "application/x-www-form-urlencoded";

                default:
                    return "text/json";
            }
        }

        private async Task<ResultResponse<T>> GetResponse<T>(HttpResponseMessage response, ITextSerializer serializer)
        {
            var request = response.RequestMessage;

            // Only the part before '?' is logged, keeping query values such as authParams out of
            // the log.
            _logger.Info(
                $"{nameof(RestClient)}.{nameof(GetResponse)}()",
                $"Response: {(int)response.StatusCode} - {request.Method} {request.RequestUri?.ToString().Split('?')[0]}");

            var result = new ResultResponse<T>(response.StatusCode);

            switch (response.StatusCode)
            {
                // A body that fails to deserialize sets Error but leaves Content empty.
                case HttpStatusCode.OK:
                    try
                    {
                        using (var stream = await response.Content.ReadAsStreamAsync())
                        {
                            result.Value = serializer.Deserialize<T>(stream);
                        }
                    }
                    catch (Exception ex)
                    {
                        result.Error = ex;
                    }
                    break;
                // For 206, a body that is not a T is read as an error body instead.
                case HttpStatusCode.PartialContent:
                    try
                    {
                        using (var stream = await response.Content.ReadAsStreamAsync())
                        {
                            result.Value = serializer.Deserialize<T>(stream);
                        }
                    }
                    catch
                    {
                        await TryGetErrorContent(response, serializer, result);
                    }
                    break;
                // Every other status, including other 2xx codes such as 201 or 204, is treated as
                // an error reply.
                default:
                    await TryGetErrorContent(response, serializer, result);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Stores the raw body in Content and wraps the server's Message in Error, using an empty
        /// message when the body has none. E.g. a body whose Message is "Invalid pin" gives
        /// Error.Message "Invalid pin". If reading or parsing throws, it is only logged, and Error
        /// keeps its previous value.
        /// </summary>
        private async Task TryGetErrorContent<T>(HttpResponseMessage response, ITextSerializer serializer, ResultResponse<T> result)
        {
            try
            {
                result.Content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                result.Error = new Exception(serializer.Deserialize<ErrorResponse>(result.Content)?.Message ?? string.Empty);
            }
            catch (Exception ex)
            {
                _logger.Error($"{nameof(RestClient)}.{nameof(TryGetErrorContent)}()", ex.Message);
            }
        }

        /// <summary>
        /// Always throws NetworkException, choosing its message in order: a connect failure means
        /// the host is unreachable; otherwise a live connection means it is too slow; otherwise the
        /// network is unavailable. The cancellation path passes no exception, so it only chooses
        /// between the last two.
        /// </summary>
        private void ThrowNetworkException(WebException ex = null)
        {

            if (ex != null && ex.Status == WebExceptionStatus.ConnectFailure)
            {
                throw new NetworkException(AppStrings.Error_Network_host_is_not_reachable);
            }

            if (_internetReachability.HasInternetConnection)
            {
                throw new NetworkException(AppStrings.Error_Network_ConnectionIsTooSlow);
            }

            throw new NetworkException(AppStrings.Error_Network_Unavailable);
        }

        /// <summary>
        /// Does nothing if a client with the same timeout exists; otherwise resolves an HttpClient
        /// from App.IoCContainer, sets its timeout and default headers, and stores it.
        /// </summary>
        private void AddHttpClient(RequestPriority priority)
        {
            var timeout = RequestPriorityHelper.GetTimeoutForPriority(priority);

            if (_httpClients.ContainsKey(timeout.Ticks))
                return;

            var client = App.IoCContainer.Resolve<HttpClient>();
            client.Timeout = timeout;

            AddDeafultRequestHeaders(client.DefaultRequestHeaders);

            _httpClients.Add(timeout.Ticks, client);
        }

        /// <summary>
        /// Throws DormevelException when no client is stored for the priority's timeout.
        /// </summary>
        private HttpClient GetClient(RequestPriority priority)
        {
            var timeout = RequestPriorityHelper.GetTimeoutForPriority(priority);

            if (_httpClients.TryGetValue(timeout.Ticks, out var client))
            {
                return client;
            }

            throw new DormevelException($"Unable to resolve client with given prioriry: {priority}");
        }

        /// <summary>
        /// OS version, device name and app version go on every request sent through the client.
        /// </summary>
        private void AddDeafultRequestHeaders(HttpRequestHeaders header)
        {
            header.Add(GlobalConstants.Api.HeaderOS, _deviceInfoService.GetOSVersion());
            header.Add(GlobalConstants.Api.HeaderDeviceName, _deviceInfoService.GetDeviceName());
            header.Add(GlobalConstants.Api.HeaderAppVersion, _deviceInfoService.GetAppVersion());
        }

        /// <summary>
        /// Appends pairs without URL-encoding them. E.g. "api/x" with (a,1),(b,2) gives
        /// "api/x?a=1&amp;b=2", and "api/x?c=3" gives "api/x?c=3&amp;a=1&amp;b=2"; null data leaves
        /// the URL unchanged.
        /// </summary>
        private static StringBuilder AddDataToUrl(string url, IEnumerable<KeyValuePair<string, string>> data)
        {
            var builder = new StringBuilder(url);

            if (data != null)
            {
                var queryString = url.Contains("?");

                foreach (var item in data)
                {
                    if (queryString)
                    {
                        builder.AppendFormat(KeyValueFormatPattern, item.Key, item.Value);
                    }
                    else
                    {
                        builder.AppendFormat(KeyValueFormatPatternQ, item.Key, item.Value);
                        queryString = true;
                    }
                }
            }

            return builder;
        }
    }
}
