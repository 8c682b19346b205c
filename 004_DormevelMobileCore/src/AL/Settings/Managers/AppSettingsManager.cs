/*
 * Holds the app settings in memory and persists them. It merges platform storage with currency and
 * unit preferences taken from the stored user or subscriber account. UpdateSettings compares the
 * incoming settings with a private snapshot of the last read or saved state. A push change updates
 * topic subscription and analytics, and a push or review change reschedules local notifications on
 * a background task. A unit or currency change is sent to the server and written into the stored
 * account. Profile-update and login-status events reload the settings and republish them on the
 * event hub.
 */
using System;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.AccountStorage.Contracts;
using Dormevel.Mobile.Core.AL.Notifications.Contracts;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.AL.Settings.Models;
using Dormevel.Mobile.Core.BL.Auth;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Auth.Models;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.Notifications;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Analytics;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.Time;

namespace Dormevel.Mobile.Core.AL.Settings.Managers
{
    /// <summary>
    /// Dependencies are resolved lazily from App.IoCContainer on first use, so constructing the
    /// manager only subscribes it to the two event types.
    /// </summary>
    public sealed class AppSettingsManager : BaseManager,
        IAppSettingsManager,
        ISubscriber<UserProfileUpdateFinishedEventArgs>,
        ISubscriber<UserStatusChangedMessage>

    {
        /// <summary>
        /// Filled from the container on first access to Instance; SetDependenciesForTests can
        /// replace it beforehand.
        /// </summary>
        private static IAppSettingsManager _instance;

        public static IAppSettingsManager Instance =>
            _instance ?? (_instance = App.IoCContainer.Resolve<IAppSettingsManager>());

        /// <summary>
        /// Baseline used as "old settings" when detecting changes. It is kept apart from
        /// _currentSettings because GetSettings hands out that live object, and callers may mutate
        /// it before calling UpdateSettings.
        /// </summary>
        private AppSettings _currentSettingsClone;
        private AppSettings _currentSettings;
        /// <summary>
        /// The first access loads from storage through ReadCurrentSettings; later accesses return
        /// the cached instance.
        /// </summary>
        private AppSettings CurrentSettings => _currentSettings ?? ReadCurrentSettings();
        private ILogger _logger;
        private ILogger Log => _logger ?? (_logger = App.IoCContainer.Resolve<ILogger>());
        private ILocalNotificationManager _localNotificationManager;

        private ILocalNotificationManager LocalNotificationManager =>
            _localNotificationManager ?? (_localNotificationManager =
                App.IoCContainer.Resolve<ILocalNotificationManager>());

        private IAccountStorage _accountStorage;
        private IAccountStorage AccountStorage => _accountStorage ?? (_accountStorage = App.IoCContainer.Resolve<IAccountStorage>());
        
        private IAuthenticationManager _authManager;

        private IAuthenticationManager AuthManager =>
            _authManager ?? (_authManager = App.IoCContainer.Resolve<IAuthenticationManager>());

        private INotificationSubscriber _notifSubscriber;
        private INotificationSubscriber NotificationSubscriber => _notifSubscriber ??
                                                                  (_notifSubscriber =
                                                                      App.IoCContainer
                                                                          .Resolve<INotificationSubscriber>());

        private IServerDateTime _serverDateTime;

        private IServerDateTime ServerDateTime =>
            _serverDateTime ?? (_serverDateTime = App.IoCContainer.Resolve<IServerDateTime>());

        private IPlatformSettingsStorage _platformSettingsStorage;

        private IPlatformSettingsStorage SettingsStorage => _platformSettingsStorage ??
                                                            (_platformSettingsStorage =
                                                                App.IoCContainer.Resolve<IPlatformSettingsStorage>());

        private IPreferencesService _preferencesService;

        private IPreferencesService PreferencesService =>
            _preferencesService ?? (_preferencesService = App.IoCContainer.Resolve<IPreferencesService>());

        protected override string Caller => nameof(AppSettingsManager);

        public AppSettingsManager()
        {
            EventHub.Subscribe<UserProfileUpdateFinishedEventArgs>(this);
            EventHub.Subscribe<UserStatusChangedMessage>(this);
        }

        internal static void SetDependenciesForTests(IAppSettingsManager appSettingsManager)
        {
            _instance = appSettingsManager;
        }

        public AppSettings GetSettings() => CurrentSettings;

        /// <summary>
        /// Order matters here. The change handlers compare against the snapshot and may modify
        /// appSettings (IsReview), so storage is written after them. Both fields then get fresh
        /// clones, so later edits to the caller's object do not leak in. If nothing has been read
        /// yet, the snapshot is null and both handlers skip their side effects.
        /// </summary>
        public AppSettings UpdateSettings(AppSettings appSettings)
        {
            if (appSettings == null)
                throw new ArgumentNullException(nameof(appSettings));

            HandlePushSettingChange(_currentSettingsClone, appSettings);
            HandleUserSettingsChanges(_currentSettingsClone, appSettings);

            SettingsStorage.WriteSettings(appSettings);

            _currentSettings = appSettings.Clone();
            _currentSettingsClone = appSettings.Clone();

            return GetSettings();
        }

        /// <summary>
        /// Reuses the existing instance, so objects already handed out by GetSettings are refreshed
        /// in place. Platform storage fills it first, then the account preferences overwrite
        /// CurrencyId and IsMetricMeasurement. Finally the snapshot is reset so later comparisons
        /// start from the reloaded state.
        /// </summary>
        private AppSettings ReadCurrentSettings()
        {
            if (_currentSettings == null)
                _currentSettings = new AppSettings();

            SettingsStorage.ReadSettings(_currentSettings);
            InitAccountStoredPrefernces(_currentSettings);

            _currentSettingsClone = _currentSettings.Clone();
            return _currentSettings;
        }

        /// <summary>
        /// A stored user account takes precedence; the subscriber record is used only when no
        /// account is stored.
        /// </summary>
        private void InitAccountStoredPrefernces(IAccountPrefernces settings)
        {
            if (AccountStorage.IsAccountStored(GlobalConstants.Application.AccountStorageId))
                GetUserAccountSettings(settings);
            else
                GetSubscriberAccountSettings(settings);
        }

        /// <summary>
        /// Turning push on or off forces IsReview to the same value and subscribes or unsubscribes
        /// the user's topic. A review change alone also reschedules notifications. For example, old
        /// push=true, review=true and new push=true, review=false does not touch the subscription
        /// but still runs the background check.
        /// </summary>
        private void HandlePushSettingChange(AppSettings oldSettings, AppSettings newSettings)
        {
            if (oldSettings == null) return;

            if (oldSettings.IsPushNotification != newSettings.IsPushNotification)
            {
                newSettings.IsReview = newSettings.IsPushNotification;

                if (newSettings.IsPushNotification)
                    NotificationSubscriber.SubscribeUserOnTopic(AuthManager.GetUserId());
                else
                    NotificationSubscriber.UnsubscribeUserFromTopic(AuthManager.GetUserId());

                PushAnalytics.TrackState(newSettings.IsPushNotification, GlobalConstants.AnalyticsEvents.Pushes.PushSource.settings);
            }

            bool isNeedToSchedule = oldSettings.IsPushNotification != newSettings.IsPushNotification ||
                                    oldSettings.IsReview != newSettings.IsReview;

            if (!isNeedToSchedule)
                return;

            // The new settings are current before the background scheduling reads them.
            _currentSettings = newSettings.Clone();
            // Runs on the thread pool without being awaited, so UpdateSettings returns before the
            // check finishes. Failures are only logged.
            Task.Run(() =>
            {
                try
                {
                    LocalNotificationManager.CheckActualAirInfo();
                }
                catch (Exception e)
                {
                    Log.Error(nameof(AppSettingsManager), e.Message, e);
                }
            });
        }

        /// <summary>
        /// A currency difference ignores case. An empty new currency skips the server call but
        /// still saves the unit and currency into the stored account.
        /// </summary>
        private void HandleUserSettingsChanges(AppSettings oldSettings, AppSettings newSettings)
        {
            if (oldSettings == null) return;

            if (oldSettings.IsMetricMeasurement != newSettings.IsMetricMeasurement ||
                !string.Equals(oldSettings.CurrencyId, newSettings.CurrencyId, StringComparison.OrdinalIgnoreCase))
            {
                if (!string.IsNullOrEmpty(newSettings.CurrencyId))
                {
                    SyncRemoteAccountSettings(newSettings);
                }

                SaveAccountSettings(newSettings);
            }
        }

        private void GetUserAccountSettings(IAccountPrefernces settings)
        {
            var userAccount = AccountStorage.Get<Account>(GlobalConstants.Application.AccountStorageId);
            if (userAccount?.UserProfile?.UserInfo != null)
            {
                settings.CurrencyId = userAccount.UserProfile.UserInfo.CurrencyId;
                settings.IsMetricMeasurement = userAccount.UserProfile.UserInfo.IsMetricMeasurement;
            }
        }

        /// <summary>
        /// Uses the backing field directly. It is already filled because
        /// InitAccountStoredPrefernces reached this call through the AccountStorage property.
        /// </summary>
        private void GetSubscriberAccountSettings(IAccountPrefernces settings)
        {
            var subscriberAccount =
                _accountStorage.Get<SubscriberModel>(GlobalConstants.Application.SubscriberStorageId);
            if (subscriberAccount != null)
            {
                settings.CurrencyId = subscriberAccount.CurrencyId;
                settings.IsMetricMeasurement = subscriberAccount.IsMetricMeasurement;
            }
        }

        /// <summary>
        /// An async void method, so UpdateSettings neither waits for nor observes the call, and
        /// errors are only logged. The request is built before the first await, while
        /// _currentSettingsClone still holds the old values. The unit flag is sent only when it
        /// changed and is otherwise left null; the currency is always sent.
        /// </summary>
        private async void SyncRemoteAccountSettings(AppSettings newSettings)
        {
            try
            {
                var request = new ChangePreferencesRequest
                {
                    CurrencyId = newSettings.CurrencyId,
                    IsMetricMeasurement = _currentSettingsClone.IsMetricMeasurement != newSettings.IsMetricMeasurement
                        ? newSettings.IsMetricMeasurement
                        : (bool?)null
                };

                await PreferencesService.UserPreferences(request)
                    .ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Log.Error(nameof(AppSettingsManager), e.Message, e);
            }
        }

        /// <summary>
        /// Only a stored user account with UserInfo is updated, stamped with server local time; the
        /// subscriber record is left as is. Errors are logged, not thrown.
        /// </summary>
        private void SaveAccountSettings(AppSettings newSettings)
        {
            try
            {
                var userAccount = AccountStorage.Get<Account>(GlobalConstants.Application.AccountStorageId);
                if (userAccount?.UserProfile?.UserInfo != null)
                {
                    userAccount.UserProfile.UserInfo.CurrencyId = newSettings.CurrencyId;
                    userAccount.UserProfile.UserInfo.IsMetricMeasurement = newSettings.IsMetricMeasurement;
                    userAccount.UserProfile.UserInfo.LastUpdate = ServerDateTime.ServerLocalTime;

                    AccountStorage.Save(userAccount, GlobalConstants.Application.AccountStorageId);
                }
            }
            catch (Exception e)
            {
                Log.Error(nameof(AppSettingsManager), e.Message, e);
            }
        }

        /// <summary>
        /// Reloads and republishes only after a successful profile update; a null or failed message
        /// is ignored.
        /// </summary>
        public void HandleEvent(UserProfileUpdateFinishedEventArgs message)
        {
            if (message == null || !message.IsSuccess)
                return;

            ReadCurrentSettings();
            PublishSettingsChanged();
        }

        /// <summary>
        /// The message content is not inspected; a reload happens only while the user is logged in.
        /// </summary>
        public void HandleEvent(UserStatusChangedMessage message)
        {
            if (!AuthManager.IsLoggedIn)
                return;

            ReadCurrentSettings();
            PublishSettingsChanged();
        }

        /// <summary>
        /// The message carries the live _currentSettings instance returned by GetSettings.
        /// </summary>
        private void PublishSettingsChanged()
        {
            EventHub.Publish(new SettingsChangedMessage(GetSettings()));
        }
    }
}
