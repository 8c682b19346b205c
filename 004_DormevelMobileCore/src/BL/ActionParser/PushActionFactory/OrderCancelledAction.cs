/*
 * Handles an order-cancellation push in four steps: report analytics, log the push, force an
 * update of the order named by orderId, then add a local cancellation notification for that order.
 * Unlike the other order and trip pushes here, it does not check that the push targets the
 * signed-in user.
 */
using Dormevel.Mobile.Core.AL.Notifications;
using Dormevel.Mobile.Core.AL.Notifications.Contracts;
using Dormevel.Mobile.Core.BL.ActionParser.ContentModels;
using Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory.Common;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.Resources;
using System;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory
{
    public class OrderCancelledAction : UpdaterAction
    {
        private const string OrderIdKey = "orderId";

        private ILocalNotificationManager _notificationManager;

        protected override string Caller => nameof(OrderCancelledAction);
        protected override bool ShouldCheckConnection => true;

        private ILocalNotificationManager NotificationManager => _notificationManager ?? (_notificationManager = App.IoCContainer.Resolve<ILocalNotificationManager>());


        public OrderCancelledAction(PushContentModel pushPayloadModel) : base(pushPayloadModel)
        {
        }

        protected override async Task Action()
        {
            SendAnalyticsIfOpenedFromNotification();

            // LogPush catches its own errors, so awaiting it can delay the order update but cannot
            // stop it.
            await LogPush();
            var payload = _pushPayloadModel.Payload;

            var orderId = string.Empty;
            if (!payload.TryGetValue(OrderIdKey, out orderId) || string.IsNullOrEmpty(orderId))
            {
                return;
            }

            await ForceUpdate(UpdateType.Order, orderId);

            // The notification is added only after the forced update completes. If ForceUpdate
            // throws, PushAction's handler logs the exception and no notification is added.
            AddLocalNotification(orderId);
        }

        private void AddLocalNotification(string orderId)
        {
            // The order id is used as both the notification Id and the OrderId, and it fills the
            // placeholder in the message format.
            var notification = new LocalNotificationModel
            {
                NotificationType = LocalNotificationTypeEnum.OrderReservationCancelled,
                Title = AppStrings.Push_OrderCancellation_Header,
                Message = string.Format(AppStrings.Push_OrderCancellation_Message, orderId),
                Id = orderId,
                OrderId = orderId,
                OwnerType = BL.Data.Enums.OwnerTypeEnum.Personal
            };

            NotificationManager.AddLocalNotification(notification);
        }
    }
}
