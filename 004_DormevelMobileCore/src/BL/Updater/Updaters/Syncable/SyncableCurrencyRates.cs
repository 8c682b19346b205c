/*
 * Adapts currency-rate syncing to IWebSyncable by forwarding the requested priority to the rates
 * manager's SyncRates.
 */
using System;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Updaters.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using RequestPriority = Dormevel.Mobile.Core.Utils.WebClient.RequestPriority;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.Syncable
{
    public class SyncableCurrencyRates : IWebSyncable
    {
        private readonly ICurrencyRatesManager _currenyRatesManager;
        public SyncableCurrencyRates(ICurrencyRatesManager currenyRatesManager)
        {
            _currenyRatesManager = currenyRatesManager;
        }

        /// <summary>
        /// Background is the priority used when the caller passes none; the task completes when
        /// SyncRates completes.
        /// </summary>
        public async Task RunSynchronization(RequestPriority priority = RequestPriority.Background)
        {
            await _currenyRatesManager.SyncRates(priority);
        }
    }
}
