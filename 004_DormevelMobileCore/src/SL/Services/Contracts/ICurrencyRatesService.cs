/*
 * Fetches the list of currency conversion rates asynchronously at the given request priority.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Multiculture;
using Dormevel.Mobile.Core.Utils.WebClient;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.SL.Services.Contracts
{
    public interface ICurrencyRatesService
    {
        Task<IEnumerable<ICurrencyConversionRate>> GetRates(RequestPriority priority);
    }
}
