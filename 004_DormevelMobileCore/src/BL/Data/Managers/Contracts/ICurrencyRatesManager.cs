/*
 * Lists the supported currencies, gives the rate between two ISO codes as a decimal, and syncs
 * rates asynchronously at a given request priority.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface ICurrencyRatesManager
    {
        List<string> GetSupportedCurrencies();

        decimal GetRate(string baseISO, string targetISO);

        Task SyncRates(RequestPriority priority);
    }
}
