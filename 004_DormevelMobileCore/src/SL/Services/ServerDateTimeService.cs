/*
 * Fetches the server's current date and time without requiring authentication, and returns null on
 * any failure.
 */
using System.Net;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using Dormevel.Mobile.Core.Utils.WebClient.Contracts;

namespace Dormevel.Mobile.Core.SL.Services
{
	public class ServerDateTimeService : BaseService, IServerDateTimeService
	{
		public ServerDateTimeService(IRestClient restClient, IAuthenticationManager authManager, ILogger logger)
			: base(restClient, authManager, logger) => Caller = nameof(ServerDateTimeService);

		public async Task<ServerDateTimeModel> GetServerDateTime(RequestPriority priority)
		{
			var serviceResponse = await GetAsync<ServerDateTimeModel>(GlobalConstants.Api.ServerTime, priority, isAuthRequired: false)
				.ConfigureAwait(false);

			// Null is returned both for a null response and for any non-OK status. No error is
			// logged or raised here, so callers must treat null as "time unavailable".
			if (serviceResponse != null && serviceResponse.StatusCode == HttpStatusCode.OK)
			{
				return serviceResponse.Value;
			}

			return null;
		}
	}
}
