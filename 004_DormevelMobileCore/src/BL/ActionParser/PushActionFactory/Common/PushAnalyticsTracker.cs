/*
 * Tracks notification opens and forwards other events to the container's analytics tracker,
 * resolved on first use.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.BL.ActionParser.ContentModels;
using Dormevel.Mobile.Core.Utils;

namespace Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory.Common
{
    public class PushAnalyticsTracker : IPushAnalyticsTracker, IAnalyticsTracker
    {
        private IAnalyticsTracker _analyticsManager;
        private IAnalyticsTracker AnalyticsManager =>
            _analyticsManager ?? (_analyticsManager = App.IoCContainer.Resolve<IAnalyticsTracker>());

        public void TrackIfOpenedFromNotification(PushContentModel pushContent)
        {
            if (pushContent == null || pushContent.Payload == null)
            {
                return;
            }

            // Pushes without an analytics type name are not tracked.
            var notificationType = AttributesHelper.GetAnalyticType(pushContent);
            if (string.IsNullOrEmpty(notificationType))
            {
                return;
            }

            // Only the presence of the open-from-notification key counts, its value is ignored: a
            // payload with that key and a type name sends Open_notification with that name as the
            // notification type parameter.
            if (pushContent.Payload.TryGetValue(GlobalConstants.SystemNotifications.OpenFromNotificationKey, out var fromNotification))
            {
                AnalyticsManager?.TrackEvent(GlobalConstants.AnalyticsEvents.Notification.Open_notification,
                    new Dictionary<string, string>
                    {
                        {GlobalConstants.AnalyticsEvents.Notification.NotificationTypeParam, notificationType}
                    });
            }
        }

        public void TrackEvent(string eventType, Dictionary<string, string> eventParams = null)
        {
            AnalyticsManager?.TrackEvent(eventType, eventParams);
        }
    }
}
