/*
 * Android side of the app version check. The shared AppVersionChecker receives its dependencies
 * unchanged, and this class only supplies how the store page is opened.
 */
using Android.Content;
using Android.Net;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.AL.Device;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using SQLite;

namespace Dormevel.Mobile.Droid.AL.Device
{
    public class AppVersionCheckerDroid : AppVersionChecker
    {
        public AppVersionCheckerDroid(
            ILogger logger,
            IAlertHelper alertHelper,
            IConnectionCheckUtil connectionCheck,
            IDeviceInfoService deviceInfo,
            IRemoteConfigManager configManager,
            SQLiteConnection sqlConnection)
            : base(logger, alertHelper, connectionCheck, deviceInfo, configManager, sqlConnection)
        {
        }

        protected override void OpenStore()
        {
            // If there is no current activity, the null-conditional call does nothing and no store
            // page opens.
            var activity = ((App)Android.App.Application.Context).CurrentActivity;
            // Intents are started on that activity's UI thread.
            activity?.RunOnUiThread(() =>
            {
                try
                {
                    // The Play Store link is tried first.
                    var uri = Uri.Parse(AppConstants.PlayStore.DormevelAppLink);
                    var intent = new Intent(Intent.ActionView, uri);
                    activity?.StartActivity(intent);
                }
                catch (ActivityNotFoundException)
                {
                    // No activity handled the store link, so the web link is opened instead.
                    var webIntent = new Intent(Intent.ActionView, Uri.Parse(AppConstants.PlayStore.DormevelWebLink));
                    activity?.StartActivity(webIntent);
                }
            });
        }
    }
}
