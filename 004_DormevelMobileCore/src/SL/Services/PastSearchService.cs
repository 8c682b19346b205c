/*
 * Wraps the past-search endpoints. One GET lists air past searches, filtered by currency and a
 * posted-from date. Three POST calls delete, track or untrack one search by its signature string.
 * The three signature calls differ only in the endpoint, so they share SendSignatureToEndpoint and
 * its status handling. Caller, set in the constructor, tags every log line.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using BRIRIBEX.Web.Models.Deals;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using Dormevel.Mobile.Core.Utils.WebClient.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient.Responses;

namespace Dormevel.Mobile.Core.SL.Services
{
	public sealed class PastSearchService : BaseService, IPastSearchService
	{
		public PastSearchService(IRestClient restClient, IAuthenticationManager authManager, ILogger logger)
			: base(restClient, authManager, logger) => Caller = nameof(PastSearchService);

		public async Task<IEnumerable<AirPastSearchModel>> GetAirPastSearches(RequestPriority priority, string currency = "", DateTime? pricePostedFrom = null)
		{
			IEnumerable<AirPastSearchModel> result = null;
			var urlParameters = new List<KeyValuePair<string, string>>
			{
				new KeyValuePair<string, string>("currency", currency),
				new KeyValuePair<string, string>("pricePostedFrom", pricePostedFrom is null ? string.Empty : pricePostedFrom.Value.Date.ToString("O"))
			};

			var serviceResponse = await GetAsync<IEnumerable<AirPastSearchModel>>(GlobalConstants.Api.PastSearches, priority, urlParameters).ConfigureAwait(false);

			// A null response yields null. So does any non-OK status once ProccessUnexpectedErrors
			// returns, since result is only set in the OK branch.
			if (serviceResponse is null)
				return null;

			switch (serviceResponse.StatusCode)
			{
				case HttpStatusCode.OK:
					result = serviceResponse.Value;
					Logger.Debug(Caller, $"Past searches successfully loaded");
					break;
				default:
					ProccessUnexpectedErrors(serviceResponse.Error);
					break;
			}

			return result;
		}

		public Task<bool> DeleteSignature(string signature, RequestPriority priority) => SendSignatureToEndpoint(GlobalConstants.Api.PastSearchDelete, signature, priority);

		public Task<bool> SetSignatureTrackable(string signature, RequestPriority priority) => SendSignatureToEndpoint(GlobalConstants.Api.PastSearchTrack, signature, priority);

		public Task<bool> SetSignatureNotTrackable(string signature, RequestPriority priority) => SendSignatureToEndpoint(GlobalConstants.Api.PastSearchUnTrack, signature, priority);

		private async Task<bool> SendSignatureToEndpoint(string endpoint, string signature, RequestPriority priority)
		{
			Logger.Debug(Caller, $"Endpoint : {endpoint}, Signature {signature}");

			// The signature string itself is the POST body. OK returns the server's bool and 500
			// throws DormevelException with the server's message. Any other status goes to
			// ProccessUnexpectedErrors and then returns whatever Value the response holds.
			var serviceResponse = await PostAsync<bool>(endpoint, priority, signature).ConfigureAwait(false);

			if (serviceResponse.StatusCode == HttpStatusCode.OK)
				return serviceResponse.Value;

			if (serviceResponse.StatusCode == HttpStatusCode.InternalServerError)
				throw new DormevelException(serviceResponse.Error.Message);

			ProccessUnexpectedErrors(serviceResponse.Error);

			return serviceResponse.Value;
		}
	}
}
