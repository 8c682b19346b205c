/*
 * Carries out the base subscriber's topic subscribe and unsubscribe requests through Firebase
 * Messaging.
 */
using Dormevel.Mobile.Core.BL.Notifications;
using Firebase.Messaging;

namespace Dormevel.Mobile.Droid.BL.PushNotifications
{
    public sealed class NotificationSubscriber : BaseNotificationSubscriber
    {
        protected override void PlatformSubscribeUserOnTopic(string topicName)
        {
            // A null or empty topic name is ignored, so Firebase is never called with it.
            if (string.IsNullOrEmpty(topicName)) return;

            FirebaseMessaging.Instance.SubscribeToTopic(topicName);
        }

        protected override void PlatformUnsubscribeUserFromTopic(string topicName)
        {
            if (string.IsNullOrEmpty(topicName)) return;

            FirebaseMessaging.Instance.UnsubscribeFromTopic(topicName);
        }
    }
}
