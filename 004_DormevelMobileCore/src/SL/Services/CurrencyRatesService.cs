/*
 * Loads currency conversion rates with one authenticated GET. It returns the deserialized DTOs on
 * a 200 response, and null for a missing response or any other status, without logging or
 * throwing.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.BL.Data.Models.Multiculture;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using Dormevel.Mobile.Core.Utils.WebClient.Contracts;

namespace Dormevel.Mobile.Core.SL.Services
{
    public class CurrencyRatesService : BaseService, ICurrencyRatesService
    {
        public CurrencyRatesService(IRestClient restClient, IAuthenticationManager authManager, ILogger logger)
            : base(restClient, authManager, logger)
        {
            this.Caller = "CurrencyRatesService";
        }

        public async Task<IEnumerable<ICurrencyConversionRate>> GetRates(RequestPriority priority)
        {
            var response = await this.GetAsync<IEnumerable<CurrencyConversionRateDTO>>(GlobalConstants.Api.CurrencyRates, priority, null).ConfigureAwait(false);

            if (response != null && response.StatusCode == HttpStatusCode.OK)
            {
                // IEnumerable<T> covariance lets the DTO sequence be returned as the interface
                // sequence directly.
                return response.Value;
            }

            return null;
        }
    }
}
