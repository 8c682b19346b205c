/*
 * Maps a plain topic name to the current push-topic version and passes it to the platform-specific
 * subclass, which does the actual subscribe or unsubscribe. Both public subscribe calls go through
 * the same formatting step, so a derived class sees only versioned names. A separate cleanup call
 * reads the stored account and subscriber from account storage. For every old version suffix in
 * the global constants, it asks the subclass to drop the topic built from each id and that suffix,
 * and logs each outcome.
 */
using System;
using Dormevel.Mobile.Core.AL.AccountStorage.Contracts;
using Dormevel.Mobile.Core.BL.Auth.Models;
using Dormevel.Mobile.Core.BL.Data.Models;

namespace Dormevel.Mobile.Core.BL.Notifications
{
    /// <summary>
    /// Note that when subscribing for a new version, topic name is always ~user_id_dormevel_push_vXX, where X is the
    /// version. Don't forget to increment the last version when you subscribe for a new one, and add an old one
    /// to GlobalConstants.PushNotifications.OldPushVersionSuffixes in order for previous version to be unsubscribed.
    /// </summary>
    public abstract class BaseNotificationSubscriber : INotificationSubscriber
    {
        protected abstract void PlatformSubscribeUserOnTopic(string topicName);
        protected abstract void PlatformUnsubscribeUserFromTopic(string topicName);

        public void SubscribeUserOnTopic(string topicName)
        {
            PlatformSubscribeUserOnTopic(GetTopicAndVersion(topicName));
        }

        public void UnsubscribeUserFromTopic(string topicName)
        {
            PlatformUnsubscribeUserFromTopic(GetTopicAndVersion(topicName));
        }

        /// <summary>
        /// The logger is resolved before the try so the catch can use it. If resolving storage or
        /// reading either record fails, the error is logged once and the whole cleanup ends. A
        /// failure on a single topic is caught inside UnsubscribeOldTopic, so the loop goes on.
        /// </summary>
        public void UnsubscribeOldVersionPushes()
        {
            var logger = App.IoCContainer.Resolve<Utils.Logger.Contracts.ILogger>();
            try
            {
                var accountStorage = App.IoCContainer.Resolve<IAccountStorage>();
                var oldPushVersionSuffixes = GlobalConstants.PushNotifications.OldPushVersionSuffixes;
                var account = accountStorage.Get<Account>(GlobalConstants.Application.AccountStorageId);
                var subscriber = accountStorage.Get<SubscriberModel>(GlobalConstants.Application.SubscriberStorageId);
                foreach(var oldVersionSuffix in oldPushVersionSuffixes)
                {
                    // Both the account id and the subscriber's native id are tried for each
                    // suffix; a missing record gives a null id, which UnsubscribeOldTopic skips.
                    UnsubscribeOldTopic(account?.Id, oldVersionSuffix, logger, "user");
                    UnsubscribeOldTopic(subscriber?.NativeSubscriberID, oldVersionSuffix, logger, "subscriber");
                }
            }
            catch (Exception e)
            {
                logger.Error("UnsubscribeOldVersionPushes", e.Message, e);
            }
        }

        #region System methods
        private string GetTopicAndVersion(string topicName)
        {
            // Null or empty names become an empty string instead of a formatted topic; otherwise
            // the name is trimmed first, so " abc " is substituted as "abc".
            if (string.IsNullOrEmpty(topicName)) return string.Empty;
            return string.Format(GlobalConstants.PushNotifications.LastPushSubscriberVersion, topicName.Trim());
        }

        private void UnsubscribeOldTopic(string userId, string oldVersionSuffix, Utils.Logger.Contracts.ILogger logger, string whoIs)
        {
            if (string.IsNullOrEmpty(userId)) return;
            try
            {
                // Old topics are built by joining the id and suffix directly, not through the
                // current version format.
                PlatformUnsubscribeUserFromTopic($"{userId}{oldVersionSuffix}");
                logger.Info("UnsubscribeOldTopic", $"Successfully unsubscribed {oldVersionSuffix} of pushes for {whoIs}");
            }
            catch (Exception e)
            {
                logger.Error("UnsubscribeOldTopic", $"Unsubscribe {oldVersionSuffix} of pushes for {whoIs}", e);
            }
        }
        #endregion System methods
    }
}
