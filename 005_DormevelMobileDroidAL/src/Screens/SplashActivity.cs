/*
 * Serves as the launcher screen and as the handler for dynamic links on the page.link host. On
 * create, it registers itself as the current activity and asks Firebase Dynamic Links for a link
 * in the launching Intent, and a link found there is passed to OnboardingParser. On a cold start
 * it initialises the core app. Otherwise it navigates to the main screen and finishes. It then
 * looks for a local notification in the extras: when already initialised it opens the target at
 * once, and otherwise it hands the target Intent to a subscriber that runs after default
 * navigation. When the activity is destroyed, any extras are parsed as a push payload.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Tasks;
using Android.Net;
using Android.OS;
using Android.Runtime;
using AndroidX.AppCompat.App;
using Firebase.DynamicLinks;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.AL.Notifications;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.ActionParser.Parsers;
using Dormevel.Mobile.Core.BL.EventsHub.IndieSubscribers;
using Dormevel.Mobile.Core.BL.Updater.Common;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.Notifications.Managers;
using Dormevel.Mobile.Droid.BL.AppLifecycle;
using Dormevel.Mobile.Droid.Utils.Extentions;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Droid.AL.Screens
{
    [Activity(Theme = "@style/DormevelSplashTheme",
        MainLauncher = true,
        LaunchMode = LaunchMode.SingleTop,
        NoHistory = true,
        ScreenOrientation = ScreenOrientation.Portrait)]
    [IntentFilter(new[] { Intent.ActionView },
        DataSchemes = new[] { "http", "https" },
        DataHosts = new[] { "dormevel.page.link" },
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }
    )]
    public sealed class SplashActivity : BaseActivity, IOnSuccessListener
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            DormevelApp.CurrentActivity = this;
            LogSetActivity(this);
            FirebaseDynamicLinks.Instance.GetDynamicLink(Intent).AddOnSuccessListener(this, this);

            // The state is captured before Init runs, so the notification handling below follows
            // the state at launch.
            var isInitialized = Core.App.Instance.Initialized;
            if (!Core.App.Instance.Initialized)
            {
                // Resolved only for its construction side effects, and the result is discarded.
                App.IoCContainer.Resolve<AuthStateDataUpdateStarter>();
                Core.App.Instance.Init();
            }
            else
            {
                App.IoCContainer.Resolve<ICoreNavigationService>()
                    .NavigateTo(new MainScreen());
                Finish();
            }

            TryHandleLocalNotification(isInitialized);
        }

        protected override void OnDestroy()
        {
            // Push parsing happens in OnDestroy, after any navigation started from OnCreate.
            TryToParsePush(Intent?.Extras);
            base.OnDestroy();
        }

        public void OnSuccess(Java.Lang.Object result)
        {
            // Acts only when the result carries a non-null link.
            if (result is PendingDynamicLinkData data && data.Link is { } deepLink)
            {
                App.IoCContainer.Resolve<OnboardingParser>()?.Parse(deepLink.ToString());
            }
        }

        private void TryToParsePush(Bundle extras)
        {
            if (extras == null || extras.IsEmpty)
                return;

            try
            {
                var properties = extras.GetDictionaryFromBundle();
                // Marks the payload as opened from a notification with the value "True". TryAdd
                // keeps a value already present under that key.
                properties.TryAdd(GlobalConstants.SystemNotifications.OpenFromNotificationKey, true.ToString());
                App.IoCContainer.Resolve<PushParser>().Parse(properties);
            }
            catch (Exception exception)
            {
                App.IoCContainer.Resolve<ILogger>().Error(nameof(SplashActivity), exception.Message, exception);
            }
        }

        private void TryHandleLocalNotification(bool isAppInitialized)
        {
            // On a cold start, the subscriber is registered even when the Intent carries no
            // notification, because the early returns come after registration.
            OnDefaultNavigationFinished onDefaultNavigationFinished = null;
            if (!isAppInitialized)
            {
                onDefaultNavigationFinished = new OnDefaultNavigationFinished();
                App.IoCContainer.Resolve<IndieSubscribersRegistry>().AddSubscriber(onDefaultNavigationFinished);
            }

            if (Intent?.Extras == null) return;
            if (!Intent.Extras.ContainsKey(AppConstants.ExtrasId.NotificationData)) return;
            try
            {
                var notificationModel =
                    JsonConvert.DeserializeObject<LocalNotificationModel>(
                        Intent.Extras.GetString(AppConstants.ExtrasId.NotificationData));

                // When already initialised, the screen navigates straight away. Otherwise the
                // Intent waits on the subscriber until default navigation has finished. Bad JSON
                // is only logged as a warning.
                if (notificationModel == null) return;
                if (isAppInitialized)
                {
                    NavigateFromNotification(notificationModel);
                }
                else
                {
                    var intent = GetNotificationIntentAndTrack(notificationModel);
                    if (intent != null)
                    {
                        onDefaultNavigationFinished.NotificationIntent = intent;
                    }
                }
            }
            catch (Exception exception)
            {
                App.IoCContainer.Resolve<ILogger>().Warning(nameof(SplashActivity), exception.Message);
            }
        }

        private void NavigateFromNotification(LocalNotificationModel notificationModel)
        {
            var intent = GetNotificationIntentAndTrack(notificationModel);
            if (intent != null)
            {
                StartActivity(intent);
                Logger.Info(nameof(SplashActivity),
                    $"Navigate from notification {notificationModel.NotificationType} to {intent.Component.ClassName}, Is logged in: {IsUserLoggedIn}");
            }
        }

        // Builds the target Intent for the notification, or null when there is none. Scheduled
        // notification types are tracked as opened. All of this activity's extras are copied onto
        // the target Intent, including the notification data.
        private Intent GetNotificationIntentAndTrack(LocalNotificationModel notificationModel)
        {
            var intent = LocalNotificationManager.GetIntent(notificationModel);

            if (intent != null)
            {
                if (notificationModel.NotificationType.IsScheduledLocalNotification())
                    LocalNotificationManager.TrackOpenedFromNotifitacion(notificationModel.NotificationType);

                intent.PutExtras(Intent.Extras);
            }

            return intent;
        }
    }
}
