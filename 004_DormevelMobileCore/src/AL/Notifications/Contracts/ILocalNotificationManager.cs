/*
 * Adds local notifications and cancels scheduled ones. Checks air info either for all orders or
 * only for the given order ids.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.AL.Notifications.Contracts
{
    public interface ILocalNotificationManager
    {
        void AddLocalNotification(LocalNotificationModel notificationModel);

        void CheckActualAirInfo();

        void CancelScheduledNotifications();

        void CheckParticularAirInfo(IEnumerable<string> orderIds);
    }
}
