/*
 * Turns a notification payload into in-app navigation. The string overload deserializes JSON into
 * a LocalNotificationModel and passes it to the model overload, which dispatches on
 * NotificationType. Only PurchaseReminder is handled: its Data is parsed as a string dictionary
 * and passed to the container's PushParser.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.BL.ActionParser.Parsers;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.AL.Notifications
{
    public class NavigationHelper
    {
        public static bool NavigateFromNotification(string notificationData)
        {
            if (string.IsNullOrEmpty(notificationData))
                return false;

            var notification = JsonConvert.DeserializeObject<LocalNotificationModel>(notificationData);
            return NavigateFromNotification(notification);
        }

        /// <summary>
        /// Returns true only when a handler ran. A null model, an Undefined type and every type
        /// other than PurchaseReminder give false.
        /// </summary>
        public static bool NavigateFromNotification(LocalNotificationModel notification)
        {
            if (notification == null || notification.NotificationType == LocalNotificationTypeEnum.Undefined)
                return false;

            switch (notification.NotificationType)
            {
                case LocalNotificationTypeEnum.PurchaseReminder:
                    HandlePurchaseReminder(notification);
                    break;
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Data must be a JSON object whose values are strings.
        /// </summary>
        private static void HandlePurchaseReminder(LocalNotificationModel notification)
        {
            var actionDataDictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(notification.Data);
            App.IoCContainer.Resolve<PushParser>().Parse(actionDataDictionary);
        }
    }
}
