/*
 * Adapts past-order syncing to IWebSyncable. RunSynchronization fetches only past orders from the
 * order service and hands them to the order manager for a bulk update of the stored entities.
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
    public class SyncablePastOrders : IWebSyncable
    {
        private readonly IOrderManager _orderManager;
        private readonly IOrderService _orderService;
        public SyncablePastOrders(IOrderManager orderManager, 
            IOrderService orderService)
        {
            _orderManager = orderManager;
            _orderService = orderService;
        }

        public async Task RunSynchronization(RequestPriority priority = RequestPriority.Background)
        {
            // ConfigureAwait(false) lets the rest of the method, including the bulk update,
            // continue off the caller's synchronization context.
            var orderModels = await _orderService.GetOrderModels(priority, new BatchRequest()
            {
                IncludeUpcomingOrders = false,
                IncludePastOrders = true
            }).ConfigureAwait(false);

            // A null result ends the sync without touching stored orders.
            if (orderModels == null)
            {
                return;
            }

            _orderManager.BulkUpdateEntities(orderModels, false);
        }
    }
}
