/*
 * Declares the API's HTTP calls: a typed GET and a typed POST that both return a ResultResponse,
 * plus a GET that returns the raw HttpResponseMessage.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.Utils.Serialization.Enums;
using Dormevel.Mobile.Core.Utils.WebClient.Responses;

namespace Dormevel.Mobile.Core.Utils.WebClient.Contracts
{
	/// <summary>
	/// HTTP client of the API; the priority picks the timeout.
	/// </summary>
	public interface IRestClient
	{
		Task<ResultResponse<T>> GetAsync<T>(string url, RequestPriority priority, CancellationToken token, IEnumerable<KeyValuePair<string, string>> data = null);

		/// <summary>
		/// By default no auth parameters are sent, the body is JSON, the method is left null, and
		/// retry on error is enabled.
		/// </summary>
		Task<ResultResponse<T>> PostAsync<T>(string url, RequestPriority priority, object data, CancellationToken cancellationToken, string authParams = "", TransferDataFormat format = TransferDataFormat.Json, HttpMethod method = null, bool retryOnError = true);

		Task<HttpResponseMessage> GetResponse(string url, RequestPriority priority, CancellationToken token, IEnumerable<KeyValuePair<string, string>> data = null);
	}
}
