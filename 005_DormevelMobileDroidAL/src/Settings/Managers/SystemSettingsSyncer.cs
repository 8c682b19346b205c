/*
 * Copies whether the system allows this app's notifications into the stored push-notification
 * setting, then publishes SystemSettingsSynced so listeners can react. On API levels below 26
 * (Android 8.0) nothing is synced; the call is logged and returns. The NotificationManagerCompat
 * field is created only on API 26 and later, which matches the guard in SyncSettingsToAppSettings,
 * so AreNotificationsEnabled must be reached only through that guard. Failures are logged and
 * swallowed, and the returned task is always already completed.
 */
using System;
using System.Threading.Tasks;
using AndroidX.Core.App;
using Application = Android.App.Application;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;

namespace Dormevel.Mobile.Droid.AL.Settings.Managers
{
    public class SystemSettingsSyncer : ISystemSettingsSyncer
    {
        private const string Caller = "SystemSettingsSyncer";
        private readonly ILogger _logger;
        private readonly IAppSettingsManager _settingsManager;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Stays null below API 26; it is read only after the version check in
        /// SyncSettingsToAppSettings.
        /// </summary>
        private readonly NotificationManagerCompat _notificationManagerCompat;

        public SystemSettingsSyncer(IAppSettingsManager settingsManager,
            IEventAggregator eventAggregator,
            ILogger logger)
        {
            _settingsManager = settingsManager;
            _eventAggregator = eventAggregator;
            _logger = logger;

            if (int.Parse(Android.OS.Build.VERSION.Sdk) >= 26)
                _notificationManagerCompat = NotificationManagerCompat.From(Application.Context);
        }

        public Task SyncSettingsToAppSettings()
        {
            // Notification channels exist only from API 26, and AreNotificationsEnabled depends on
            // them.
            if (int.Parse(Android.OS.Build.VERSION.Sdk) < 26)
            {
                _logger.Debug($"{Caller}.{nameof(SyncSettingsToAppSettings)}()", $"Android version less than 8.0. Do nothing");
                return Task.CompletedTask;
            }

            // An exception from reading or updating the settings skips the publish, so listeners
            // are told only after a successful update.
            try
            {
                var settings = _settingsManager.GetSettings();
                settings.IsPushNotification = AreNotificationsEnabled();
                _settingsManager.UpdateSettings(settings);

                _eventAggregator.Publish(new SystemSettingsSynced());

                _logger.Debug($"{Caller}.{nameof(SyncSettingsToAppSettings)}()", $"Completed");
            }
            catch (Exception e)
            {
                _logger.Error($"{Caller}.{nameof(SyncSettingsToAppSettings)}()", e.Message, e);
            }
            return Task.CompletedTask;
        }

        private bool AreNotificationsEnabled()
        {
            var manager = Application.Context.GetSystemService(Android.Content.Context.NotificationService) as Android.App.NotificationManager;

            // With no system notification service, notifications count as disabled.
            if (manager == null)
                return false;

            var channel = manager.GetNotificationChannel(AppConstants.Notifications.DefaultNotificationChannelId);

            // A missing default channel also counts as disabled, so the stored flag becomes false.
            if (channel == null)
                return false;

            // Both conditions must hold: the channel's importance is not None, and notifications
            // are enabled for the app as a whole.
            bool enabled = channel.Importance != Android.App.NotificationImportance.None &&
                           _notificationManagerCompat.AreNotificationsEnabled();

            return enabled;
        }
    }
}
