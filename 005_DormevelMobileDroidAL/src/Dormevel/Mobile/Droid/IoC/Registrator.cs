/*
 * Fills the process-wide TinyIoC container with the Android implementations behind the shared
 * contracts and returns it. Most entries map a contract to a class and are built only when first
 * resolved. The SQLite connection, by contrast, is opened here and registered as a ready instance.
 * The container is also stored on Core.App, so shared code resolves from the same registrations.
 * Anything resolved before this runs finds none of these entries.
 */
using Android.OS;
using TinyIoC;
using Dormevel.Mobile.Core.AL.AccountStorage.Contracts;
using Dormevel.Mobile.Core.AL.AirlineReview.Contracts;
using Dormevel.Mobile.Core.AL.Calendar.Managers.Contracts;
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using Dormevel.Mobile.Core.AL.Notifications.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Core.AL.Localization.Contracts;
using Dormevel.Mobile.Core.AL.Services;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.AL.WebView;
using Dormevel.Mobile.Core.BL.AppLifecycle;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Notifications;
using Dormevel.Mobile.Core.DL.Managers.Contracts;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Analytics;
using Dormevel.Mobile.Core.Utils.Clipboard.Contracts;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.Time;
using Dormevel.Mobile.Droid.AL.AccountStorage;
using Dormevel.Mobile.Droid.AL.Calendar.Managers;
using Dormevel.Mobile.Droid.AL.Device;
using Dormevel.Mobile.Droid.AL.Fragments.Managers;
using Dormevel.Mobile.Droid.AL.Localization;
using Dormevel.Mobile.Droid.AL.Navigation;
using Dormevel.Mobile.Droid.AL.Navigation.Contracts;
using Dormevel.Mobile.Droid.AL.Notifications.Managers;
using Dormevel.Mobile.Droid.AL.Reachability;
using Dormevel.Mobile.Droid.AL.Reachability.Contracts;
using Dormevel.Mobile.Droid.AL.Services;
using Dormevel.Mobile.Droid.AL.Settings;
using Dormevel.Mobile.Droid.AL.Settings.Managers;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Contracts;
using Dormevel.Mobile.Droid.AL.WebView;
using Dormevel.Mobile.Droid.BL.AppLifecycle;
using Dormevel.Mobile.Droid.BL.Auth;
using Dormevel.Mobile.Droid.BL.Auth.Providers;
using Dormevel.Mobile.Droid.BL.Data.Managers;
using Dormevel.Mobile.Droid.BL.PushNotifications;
using Dormevel.Mobile.Droid.DL.Managers;
using Dormevel.Mobile.Droid.Utils.Clipboard;
using Dormevel.Mobile.Droid.Utils.Dialogs;
using Dormevel.Mobile.Droid.Utils.Logger;
using Dormevel.Mobile.Droid.Utils.WebClient;
using App = Android.App.Application;
using SQLite;
using System.Net.Http;
using GlobalConstants = Dormevel.Mobile.Core.GlobalConstants;
using Dormevel.Mobile.Core.AL.ViewModels.Controls;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes.Contracts;

namespace Dormevel.Mobile.Droid.IoC
{
    public static class Registrator
    {
        public static TinyIoCContainer RegisterDependncies()
        {
            // The shared Current container is used and published on Core.App, so code outside this
            // platform project resolves from these same registrations.
            var ioc = TinyIoCContainer.Current;

            Core.App.IoCContainer = ioc;

            ioc.Register<ILogger, BugfenderLogger>();

            // The delegate runs whenever an HttpClient is resolved and gives each caller a new
            // client over the native Android handler. With AllowAutoRedirect off, 3xx responses
            // reach the caller instead of being followed.
            ioc.Register(
                (c, o) =>
                {
                    var httpMessageHandler = new AndroidNativeMessageHandler();
                    httpMessageHandler.AllowAutoRedirect = false;
                    return new HttpClient(httpMessageHandler);
                });

            ioc.Register<IUserPropertiesPublisher, AL.Analytics.AnalyticsManager>();

            ioc.Register<IDeviceInfoService, DeviceInfoDroid>();

            // Within each branch, both reachability contracts map to the same class. Devices at
            // API level 28 or lower get InternetReachability, while a device at level 29 takes the
            // else branch and gets InternetReachabilityDroid.
            if ((int)Build.VERSION.SdkInt <= 28)
            {
                ioc.Register<IInternetReachability, InternetReachability>();
                ioc.Register<IInternetReachabilityDroid, InternetReachability>();
            }
            else
            {
                ioc.Register<IInternetReachability, InternetReachabilityDroid>();
                ioc.Register<IInternetReachabilityDroid, InternetReachabilityDroid>();
            }

            ioc.Register<IAccountStorage, AccountStorage>();
            // AsSingleton keeps one instance of each sign-in provider, so the factory and any
            // other resolver receive the same provider object.
            ioc.Register<GoogleSignInAuthenticationProvider>().AsSingleton();
            ioc.Register<FacebookAuthenticationProvider>().AsSingleton();
            ioc.Register<AuthenticationProviderFactoryDroid>().AsSingleton();
            ioc.Register<IAuthenticationProviderFactory, AuthenticationProviderFactoryDroid>();

            ioc.Register<IFragmentsStackManager, FragmentsStackManager>();
            ioc.Register<ViewResolver>().AsSingleton();
            ioc.Register<IPresenter, Presenter>();

            ioc.Register<IFirstLaunchHolder, FirstLaunchHolder>();

            ioc.Register<IAppState, AppState>();

            ioc.Register<IAlertHelper, AlertHelper>();
            ioc.Register<IWebViewLauncher, WebViewLauncher>();

            ioc.Register<IConnectivityIndicator, Dormevel.Mobile.Droid.AL.Utils.ConnectivityIndicatorHelper>();

            // Unlike the type mappings, this opens the connection right here and creates the file
            // at DatabasePathManager's path if it is missing. The one instance goes to every
            // resolver, FullMutex serializes its use across threads, and the final true stores
            // DateTime values as ticks.
            ioc.Register<SQLiteConnection>(new SQLiteConnection(
                DatabasePathManager.GetDatabasePath(),
                SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex,
                true));

            ioc.Register<IDatabaseManager, Core.DL.Managers.DatabaseManager>();

            ioc.Register<Core.BL.Data.Managers.Contracts.IBadgeManager, Core.BL.Data.Managers.BadgeManagerDroid>();

            // FileSystemManager's constructor receives the ILogger registered at the top, which
            // maps to BugfenderLogger.
            ioc.Register<IFileSystemManager, FileSystemManager>();

            ioc.Register<IPreferenceUtils, PreferenceUtils>();
            ioc.Register<ISystemSettingsSyncer, SystemSettingsSyncer>();
            ioc.Register<IPlatformSettingsStorage, PlatformSettingsStorage>();

            ioc.Register<IAnalyticsTracker, AL.Analytics.AnalyticsTracker>();
            // RemoteConfigDroid here and NotificationSubscriber below are the Firebase-backed
            // classes behind the remote config and topic subscription contracts.
            ioc.Register<IRemoteConfigPlatform, RemoteConfigDroid>();
            ioc.Register<IRateThisAppService, RateThisAppService>();

            ioc.Register<IUserDataSetter, UserDataSetter>();

            ioc.Register<INotificationSubscriber, NotificationSubscriber>();

            ioc.Register<ILocalNotificationManager, LocalNotificationManager>();
            ioc.Register<INotificationUtils, NotificationUtils>();
            ioc.Register<ILocalize, Localize>();

            ioc.Register<IAirlineReviewControlBuilder, AirlineReviewControlBuilderDroid>();
            ioc.Register<IAirlineReviewWizard, Core.AL.AirlineReview.AirlineReviewWizard>();

            ioc.Register<DataTransferUtils>();

            ioc.Register<IDeviceInfoService, DeviceInfoDroid>();

            ioc.Register<IPermissionUtils, PermissionUtils>();
            ioc.Register<ICalendarManager, CalendarManager>();

            ioc.Register<IClipboard, ClipboardHelper>();

            ioc.Register<IMonotonicTimeProvider, MonotonicTimeProvider>();
            ioc.Register<ILoaderUtils, LoaderUtils>().AsSingleton();

            ioc.Register<IAttachmentPicker, AttachmentPickerDroid>();
            ioc.Register<IImageViewer, ImageViewer>();

            ioc.Register<IAppVersionChecker, AL.Device.AppVersionCheckerDroid>();

            // The returned container is the same object already stored on Core.App.
            return ioc;
        }
    }
}
