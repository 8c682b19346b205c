using System;
using Android;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using AndroidX.Core.Content;
using AppNotificationManager = Android.App.NotificationManager;
using AppNotificationImportance = Android.App.NotificationImportance;
using AppPendingIntentFlags = Android.App.PendingIntentFlags;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.BroadcastReceivers;
using Dormevel.Mobile.Droid.AL.Utils.Contracts;

namespace Dormevel.Mobile.Droid.AL.Utils
{
    /// <summary>
    /// Shows, schedules and cancels local notifications on the default channel. Nothing is posted
    /// while the IsPushNotification setting is off, except the in-app dialog shown for an immediate
    /// notification in the foreground.
    /// </summary>
    public sealed class NotificationUtils : INotificationUtils
    {
        private const int AppIconResourceId = Resource.Mipmap.ic_launcher;
        private const int FallbackNotificationIconResourceId = Resource.Drawable.ic_notification;

        private readonly IAppSettingsManager _appSettingsManager;
        private readonly IAuthenticationManager _authenticationManager;
        private readonly ILogger _logger;

        public NotificationUtils(
            IAppSettingsManager appSettingsManager,
            IAuthenticationManager authenticationManager,
            ILogger logger)
        {
            _appSettingsManager = appSettingsManager;
            _authenticationManager = authenticationManager;
            _logger = logger;
        }

        // Android Oreo+ https://developer.android.com/about/versions/oreo/background
        // Custom channel is needed for: Vibration, Sound, Badge, Light, PopUpOnScreen(Banner/Heads-up-notification)
        // Some of the above is customizable only on installation of the application and some could be changed after installation

        public void ShowTextNotification(string title, string message, int id = 0, Intent intent = null, DateTime? fireDate = null)
        {
            try
            {
                // A fire date equal to default(DateTime) counts as "not scheduled", so the
                // notification is posted at once.
                var isScheduled = fireDate.HasValue && fireDate.Value != default;
                var isForegroundApp = App.IoCContainer.Resolve<Core.AL.Device.Contracts.IAppState>().ApplicationState == Core.AL.Device.Enums.ApplicationState.Foreground;
                // An immediate notification while the app is in the foreground becomes a dialog
                // instead. The dialog is shown even when push notifications are turned off in
                // settings.
                if (!isScheduled && isForegroundApp)
                {
                    ShowAlertTextNotification(title, message, intent);
                    return;
                }

                if (!_appSettingsManager.GetSettings().IsPushNotification)
                {
                    return;
                }

                // The channel id passed here must match the channel created in InitNotifications,
                // or Android 8+ will not show the notification.
                var notificationBuilder = NewNotificationBuilder()
                    .SetContentTitle(title)
                    .SetContentText(message)
                    .SetAutoCancel(true)
                    .SetSmallIcon(GetNotificationIcon())
                    .SetLargeIcon(BitmapFactory.DecodeResource(Application.Context.Resources, AppIconResourceId))
                    .SetColor((int)Color.ParseColor(Core.GlobalConstants.Color.Orange));

                var notificationManager = Application.Context.GetSystemService(Context.NotificationService) as AppNotificationManager;
                // The test includes API 26 itself, so on that level vibration and sound are set on
                // the builder as well as on the channel.
                if ((int)Build.VERSION.SdkInt <= 26)
                {
                    // Android >= 8 uses notification channels where these props are defined already
                    notificationBuilder.SetVibrate(new long[] { 1000, 1000, 1000, 1000, 1000 });
                    notificationBuilder.SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification));
                }

                if (intent != null)
                {
                    // The notification id doubles as the PendingIntent request code, so two
                    // notifications with the same id share one PendingIntent slot. OneShot lets
                    // the content intent fire only once.
                    var pendingIntent = PendingIntent.GetActivity(Application.Context, id, intent, AppPendingIntentFlags.OneShot | AppPendingIntentFlags.UpdateCurrent);
                    notificationBuilder.SetContentIntent(pendingIntent);
                }

                // Scheduled notifications are handed to the alarm path and are not posted here. If
                // the notification manager is null, an immediate notification is dropped without
                // logging.
                if (isScheduled)
                {
                    ScheduleNotification(notificationBuilder, id, fireDate.Value, intent);
                }
                else if (notificationManager != null)
                {
                    notificationManager.Notify(id, notificationBuilder.Build());
                }
            }
            catch (Exception ex)
            {
                // Every failure is logged and swallowed, so callers never see an exception.
                _logger.Error("LocalNotificationManager.ShowTextNotification()", ex.Message, ex);
            }
        }

        private void ShowAlertTextNotification(string title, string message, Intent intent)
        {
            // If no activity is current, the dialog is skipped and the notification is lost;
            // nothing is posted to the tray instead.
            var context = ((App)Application.Context).CurrentActivity;
            if (context == null)
            {
                return;
            }

            DialogUtils.ShowYesNoDialog(
                title,
                message,
                AppStrings.Message_Open,
                AppStrings.Message_Cancel,
                yesAction: (s, e) =>
                {
                    // The intent parameter has a default of null; without an intent nothing is
                    // started.
                    if (intent != null)
                    {
                        context.StartActivity(intent);
                    }
                },
                noAction: (s, e) =>
                {
                    // Skip
                },
                context: context);
        }

        public void ShowBigTextNotification(string title, string largeText, string summaryText, int id = 0, Intent intent = null, DateTime? fireDate = null)
        {
            try
            {
                if (!_appSettingsManager.GetSettings().IsPushNotification)
                {
                    return;
                }

                var notificationBuilder = NewNotificationBuilder()
                    .SetContentTitle(title)
                    .SetStyle(
                        new Notification.BigTextStyle()
                            .BigText(largeText)
                            .SetSummaryText(summaryText)
                    )
                    .SetAutoCancel(true)
                    .SetSmallIcon(GetNotificationIcon())
                    .SetLargeIcon(BitmapFactory.DecodeResource(Application.Context.Resources, AppIconResourceId))
                    .SetColor((int)Color.ParseColor(Core.GlobalConstants.Color.Orange));

                if ((int)Build.VERSION.SdkInt <= 26)
                {
                    // Android >= 8 uses notification channels where these props are defined already
                    notificationBuilder.SetVibrate(new long[] { 1000, 1000, 1000, 1000, 1000 });
                    notificationBuilder.SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification));
                }

                var notificationManager = Application.Context.GetSystemService(Context.NotificationService) as AppNotificationManager;
                if (intent != null)
                {
                    notificationBuilder
                        .SetContentIntent(PendingIntent.GetActivity(Application.Context, id, intent, AppPendingIntentFlags.OneShot | AppPendingIntentFlags.UpdateCurrent));
                }

                // This follows the same rule as ShowTextNotification: a default fire date means
                // the notification is shown immediately.
                if (fireDate.HasValue && fireDate.Value != default)
                {
                    ScheduleNotification(notificationBuilder, id, fireDate.Value, intent);
                }
                else if (notificationManager != null)
                {
                    notificationManager.Notify(id, notificationBuilder.Build());
                }
            }
            catch (Exception ex)
            {
                _logger.Error("LocalNotificationManager.ShowBigTextNotification()", ex.Message, ex);
            }
        }

        public void ShowImageNotification(string title, int imageResourceId, string summaryText, int id = 0, Intent intent = null, DateTime? fireDate = null)
        {
            try
            {
                if (!_appSettingsManager.GetSettings().IsPushNotification)
                {
                    return;
                }

                var notificationBuilder = NewNotificationBuilder()
                    .SetContentTitle(title)
                    .SetStyle(
                        new Notification.BigPictureStyle()
                            .BigPicture(BitmapFactory.DecodeResource(Application.Context.Resources, imageResourceId))
                            .SetSummaryText(summaryText)
                    )
                    .SetAutoCancel(true)
                    .SetSmallIcon(GetNotificationIcon())
                    .SetLargeIcon(BitmapFactory.DecodeResource(Application.Context.Resources, AppIconResourceId))
                    .SetColor((int)Color.ParseColor(Core.GlobalConstants.Color.Orange));

                if ((int)Build.VERSION.SdkInt <= 26)
                {
                    // Android >= 8 uses notification channels where these props are defined already
                    notificationBuilder.SetVibrate(new long[] { 1000, 1000, 1000, 1000, 1000 });
                    notificationBuilder.SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification));
                }

                var notificationManager = Application.Context.GetSystemService(Context.NotificationService) as AppNotificationManager;
                if (intent != null)
                {
                    notificationBuilder
                        .SetContentIntent(PendingIntent.GetActivity(Application.Context, id, intent, AppPendingIntentFlags.OneShot | AppPendingIntentFlags.UpdateCurrent));
                }

                if (fireDate.HasValue && fireDate.Value != default)
                {
                    ScheduleNotification(notificationBuilder, id, fireDate.Value, intent);
                }
                else if (notificationManager != null)
                {
                    notificationManager.Notify(id, notificationBuilder.Build());
                }
            }
            catch (Exception ex)
            {
                _logger.Error("LocalNotificationManager.ShowImageNotification()", ex.Message, ex);
            }
        }

        // The channel id exists from API 26; below it the builder takes none.
        private static Notification.Builder NewNotificationBuilder() => (int)Build.VERSION.SdkInt >= 26
            ? new Notification.Builder(Application.Context, AppConstants.Notifications.DefaultNotificationChannelId)
            : new Notification.Builder(Application.Context);

        /// <summary>
        /// Only notifications already posted are cancelled; an alarm scheduled for this id stays
        /// armed.
        /// </summary>
        public void RemoveNotification(int id)
        {
            var notificationManager = Application.Context.GetSystemService(Context.NotificationService) as AppNotificationManager;
            if (notificationManager != null)
            {
                notificationManager.Cancel(id);
            }
        }

        // Because of the above reason we initialize notification channel on start of the app (app.OnCreate())
        public static void InitNotifications()
        {
            // Apps targeting SDK 26 or above must provide a notification channel for each notification type
            // https://developer.android.com/training/notify-user/channels
            if ((int)Build.VERSION.SdkInt >= 26)
            {
                var notificationManager = Application.Context.GetSystemService(Context.NotificationService) as AppNotificationManager;

                var notificationChannel = new NotificationChannel(
                    AppConstants.Notifications.DefaultNotificationChannelId,
                    AppConstants.Notifications.DefaultNotificationChannelName,
                    AppNotificationImportance.High)
                {
                    // These properties (EnableVibration(), EnableLights(), VibrationPattern, LightColor are not customizable on some Android versions
                    // look at this link for more details: https://stackoverflow.com/questions/52727802/how-to-change-the-notification-led-color-android-8-0-and-above
                };

                notificationChannel.EnableLights(true);
                // Color.Orange here is the platform color, not the GlobalConstants orange used for
                // the notification accent.
                notificationChannel.LightColor = (int)Color.Orange;
                notificationChannel.EnableVibration(true);
                // The pattern alternates off and on durations in milliseconds: wait 20, vibrate
                // 500, wait 20, vibrate 700.
                notificationChannel.SetVibrationPattern(new long[] { 20, 500, 20, 700 });

                notificationManager.CreateNotificationChannel(notificationChannel);
            }
        }

        private int GetNotificationIcon()
        {
            // Both branches return raw resource ids, so whether the fallback is ever used depends
            // only on the API level test.
            return (int)Build.VERSION.SdkInt >= 21 ? AppIconResourceId : FallbackNotificationIconResourceId;
        }

        /// <summary>
        /// Packs the built notification into a broadcast for NotificationPublisher and arms an
        /// alarm to deliver it at fireDate.
        /// </summary>
        private void ScheduleNotification(Notification.Builder builder, int id, DateTime fireDate, Intent intent)
        {
            string currentUserId = _authenticationManager.GetUserId();
            // A scheduled notification requires a signed-in user; when the user id is empty,
            // nothing is scheduled. The id travels with the alarm.
            if (string.IsNullOrEmpty(currentUserId)) // user is log out
            {
                return;
            }

            // This `When()` is actually the following pipeline: builder.When(When).Build().When,
            // that is, if Build() is called before When(), notification channel will get When from builder with it's default value 0 (1 January 1970 UTC)
            // that is Build() copies notification's params from builder at the moment of call
            // if (When == 0) the notification won't be shown, even till the end of its lifetime (until its data is cleared by user),
            // because its time is out of the lifetime (1 January 1970 + its lifetime value)
            // That's why we use manual calculation (value.TotalMilliseconds) instead of .When(value.Milliseconds()) extension

            // ShowWhen is available since Android 4.2 (API 17)
            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.JellyBeanMr1)
            {
                builder.SetShowWhen(true);
            }

            // The subtraction assumes fireDate is in UTC. The DateTime Kind is ignored, so a local
            // time is shifted by the zone offset. Example: 1970-01-01 00:00:01 gives 1000.
            builder.SetWhen((long)(fireDate - new DateTime(1970, 1, 1)).TotalMilliseconds);

            // Build() must come after SetWhen, because the notification copies the builder's
            // values at this moment.
            Notification notification = builder.Build();

            var notificationIntent = new Intent(Application.Context, typeof(NotificationPublisher));
            notificationIntent.PutExtra(AppConstants.Notifications.NotificationId, id);
            notificationIntent.PutExtra(AppConstants.Notifications.Notification, notification);
            notificationIntent.PutExtra(AppConstants.ExtrasId.UserId, currentUserId);
            notificationIntent.PutExtra(AppConstants.Notifications.NotificationIntent, intent);

            // UpdateCurrent with the same id and target replaces the extras of an earlier schedule
            // for this id, so rescheduling one id keeps a single pending alarm.
            var broadcastIntent = PendingIntent.GetBroadcast(Application.Context, id, notificationIntent, PendingIntentFlags.UpdateCurrent);
            var alarmManager = (AlarmManager)Application.Context.GetSystemService(Context.AlarmService);
            // Cancelling first drops any alarm already armed for this id before the new time is
            // set.
            alarmManager.Cancel(broadcastIntent);

            // ElapsedRealtime:
            //  1) follows the Android documentation
            //     "Unlike currentTimeMillis(), the timebase of elapsedRealtime() is not affected by settable system clock changes."
            //     ELAPSED_REALTIME and ELAPSED_REALTIME_WAKEUP are based on the "time since boot" style clock
            //  2) avoids problem with RTC on some older devices
            //  3) is not affected by time zones

            // wake up device from sleep and power off when notification fires
            // WAKEUP - not keep device awake on the worst case, for this one should add WAKE_LOCK permission

            var fireTimeMillis = SystemClock.ElapsedRealtime() + (long)(fireDate - DateTime.UtcNow).TotalMilliseconds;

            // https://medium.com/androiddevelopers/doze-in-android-marshmallow-1d17c0c95ac3
            // setAndAllowWhileIdle and setExactAndAllowWhileIdle are both inexact on API >= 23
            // that is both are equal and allow any alarm to be delayed by Doze

            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.M)
            {
                // Android >= 6.0
                alarmManager.SetExactAndAllowWhileIdle(AlarmType.ElapsedRealtimeWakeup, fireTimeMillis, broadcastIntent);
            }
            else if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.Kitkat)
            {
                // Android >= 4.4
                alarmManager.SetExact(AlarmType.ElapsedRealtimeWakeup, fireTimeMillis, broadcastIntent);
            }
            else
            {
                // Android < KitKat
                alarmManager.Set(AlarmType.ElapsedRealtimeWakeup, fireTimeMillis, broadcastIntent);
            }
        }
    }
}
