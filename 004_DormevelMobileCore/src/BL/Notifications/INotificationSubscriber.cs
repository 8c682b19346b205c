/*
 * Manages push-topic subscriptions by topic name, and clears subscriptions of an older kind.
 */
using System;

namespace Dormevel.Mobile.Core.BL.Notifications
{
    public interface INotificationSubscriber
    {
        void SubscribeUserOnTopic(string topicName);
        void UnsubscribeUserFromTopic(String topicName);
        void UnsubscribeOldVersionPushes();
    }
}
