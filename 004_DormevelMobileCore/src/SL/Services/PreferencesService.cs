/*
 * Sends a user's preference change, its measurement system and currency id, to the server as one
 * background-priority POST and reports the server's bool answer.
 */
using System.Net;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.AL.Settings.Models;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using Dormevel.Mobile.Core.Utils.WebClient.Contracts;

namespace Dormevel.Mobile.Core.SL.Services
{
	public sealed class PreferencesService : BaseService, IPreferencesService
	{
		public PreferencesService(IRestClient restClient, IAuthenticationManager authManager, ILogger logger) : base(restClient, authManager, logger)
			 => Caller = nameof(PreferencesService);

		public async Task<bool> UserPreferences(ChangePreferencesRequest request)
		{
			Logger.Debug(Caller, $"Updating user preferences. {nameof(ChangePreferencesRequest.IsMetricMeasurement)}: {request.IsMetricMeasurement}, {nameof(ChangePreferencesRequest.CurrencyId)}: {request.CurrencyId}");
			var serviceResponse = await PostAsync<bool>(GlobalConstants.Api.UserPreferences, RequestPriority.Background, request).ConfigureAwait(false);

			// A null response or any non-OK status gives false, and non-OK errors are first handed
			// to ProccessUnexpectedErrors. Only an OK response passes the server's own bool
			// through.
			if (serviceResponse is null)
				return false;

			switch (serviceResponse.StatusCode)
			{
				case HttpStatusCode.OK:
					return serviceResponse.Value;
				default:
					ProccessUnexpectedErrors(serviceResponse.Error);
					break;
			}

			return false;
		}
	}
}
