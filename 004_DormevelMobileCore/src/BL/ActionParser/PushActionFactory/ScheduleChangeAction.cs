/*
 * Handles a schedule-change push by refreshing whichever stored item holds the order. If the order
 * manager has the order, the user's own order is updated; otherwise the first shared trip whose
 * order id matches is updated. If neither is found, nothing is updated.
 */
using Dormevel.Mobile.Core.BL.ActionParser.ContentModels;
using Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory.Common;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using System.Linq;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory
{
    public class ScheduleChangeAction : UpdaterAction
    {
        private const string OrderIdKey = "orderId";

        private readonly IOrderManager _orderManager;
        private readonly ISharedTripManager _sharedTripManager;

        protected override string Caller => nameof(ScheduleChangeAction);
        protected override bool ShouldCheckConnection => true;


        public ScheduleChangeAction(PushContentModel pushPayloadModel) : base(pushPayloadModel)
        {
            _orderManager = App.IoCContainer.Resolve<IOrderManager>();
            _sharedTripManager = App.IoCContainer.Resolve<ISharedTripManager>();
        }

        protected override async Task Action()
        {
            if (!IsCorrectUserId())
            {
                return;
            }
            
            SendAnalyticsIfOpenedFromNotification();

            var orderId = string.Empty;
            if (!_pushPayloadModel.Payload.TryGetValue(OrderIdKey, out orderId) || string.IsNullOrEmpty(orderId))
            {
                return;
            }

            // Own orders take precedence; shared trips are searched only when the order manager
            // returns null.
            var order = _orderManager.Get(orderId);
            if (order != null)
            {
                await ForceUpdate(UpdateType.Order, orderId);
            }
            else
            {
                var sharedTrips = _sharedTripManager.GetAll();
                // Trips without an Order are skipped before the id comparison. FirstOrDefault
                // takes the first match, so when several shared trips carry the same order id only
                // one of them is updated.
                var sharedTrip = sharedTrips.FirstOrDefault(o => o.Order != null && o.Order.OrderId == orderId);
                if (sharedTrip != null)
                {
                    await ForceUpdate(UpdateType.SharedTrip, sharedTrip.Key);
                }
            }
        }
    }
}
