/*
 * Adapts upcoming-order syncing to IWebSyncable. RunSynchronization fetches only upcoming orders
 * and bulk-updates the stored entities, then publishes the upcoming and total trip counts as
 * analytics user properties.
 */
using System;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Updaters.Contracts;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using BRIRIBEX.Web.ApiMessaging.Messages;
using Dormevel.Mobile.Core.Utils.Analytics;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.Syncable
{
    public sealed class SyncableUpcomingOrders : IWebSyncable
    {
        private readonly IOrderManager _orderManager;
        private readonly IOrderService _orderService;
        private AnalyticsUserPropertiesManager _usrPropSetter;

        /// <summary>
        /// Resolved from the app container on first use and kept afterwards, so the container is
        /// not queried until a sync reaches the publishing step.
        /// </summary>
        private AnalyticsUserPropertiesManager UsrPropSetter
        {
          get
            {
                return _usrPropSetter ?? (_usrPropSetter = App.IoCContainer.Resolve<AnalyticsUserPropertiesManager>());
            }
        }

        public SyncableUpcomingOrders(IOrderManager orderManager, 
            IOrderService orderService)
        {
            _orderManager = orderManager;
            _orderService = orderService;
        }

        public async Task RunSynchronization(RequestPriority priority = RequestPriority.Background)
        {
            var orderModels = await _orderService.GetOrderModels(priority, new BatchRequest()
            {
                IncludeUpcomingOrders = true,
                IncludePastOrders = false
            }).ConfigureAwait(false);

            // Unlike the past-orders sync, a null result does not end the method: the two counts
            // below are still published.
            if (orderModels != null)
            {
                _orderManager.BulkUpdateEntities(orderModels, false);
            }
            // After ConfigureAwait(false) these calls may run off the caller's synchronization
            // context.
            UsrPropSetter.PublishUpcomingTripsCount();
            UsrPropSetter.PublishTotalTripsCount();
        }
    }
}
