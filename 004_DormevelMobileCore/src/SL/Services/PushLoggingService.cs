/*
 * Reports that a push notification was received by posting its id and content type at background
 * priority. Nothing is returned: an OK response is only logged at Info level, and other statuses
 * are handed to ProccessUnexpectedErrors.
 */
using System.Net;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.ActionParser;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using Dormevel.Mobile.Core.Utils.WebClient.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient.Responses;

namespace Dormevel.Mobile.Core.SL.Services
{
	public class PushLoggingService : BaseService, IPushLoggingService
	{
		/// <summary>
		/// The parameter order here is authManager then restClient, unlike the sibling services,
		/// though both reach base in its usual order.
		/// </summary>
		public PushLoggingService(IAuthenticationManager authManager, IRestClient restClient, ILogger logger)
			: base(restClient, authManager, logger) => Caller = nameof(PushLoggingService);

		public async Task LogPush(string id, ContentType pushType)
		{
			var requestData = new ReceivedPushModelRequest
			{
				Type = pushType,
				UniqueIdentifier = id
			};

			ResultResponse<bool> serviceResponse = await PostAsync<bool>(GlobalConstants.Api.PushLog, RequestPriority.Background, requestData).ConfigureAwait(false);

			// A null response ends the call without logging anything.
			if (serviceResponse is null)
				return;

			switch (serviceResponse.StatusCode)
			{
				case HttpStatusCode.OK:
					Logger.Info(Caller, $"Push with id {id} was logged");
					break;
				default:
					ProccessUnexpectedErrors(serviceResponse.Error);
					break;
			}
		}
	}
}
