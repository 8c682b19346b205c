/*
 * Supplies device and app details to shared code: a cached device id, device name, app and OS
 * versions. The id lives in a static field, so every instance and call in the process shares the
 * first value obtained.
 */
using System;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Provider;
using GlobalConstants = Dormevel.Mobile.Core.GlobalConstants;

namespace Dormevel.Mobile.Droid.AL.Device
{
    public class DeviceInfoDroid : IDeviceInfoService
    {
        /// <summary>
        /// Static cache of the id; it lasts only as long as the process, so a GUID fallback changes
        /// on the next launch.
        /// </summary>
        private static string _deviceId;
        private ILogger _log;

        public DeviceInfoDroid(ILogger log)
        {
            _log = log;
        }

        public string GetUniqueDeviceId()
        {
            string caller = "DeviceInfoDroid.GetUniqueDeviceId()";

            // Also true when an earlier read returned null or empty, so the lookup is retried on
            // the next call.
            if (string.IsNullOrEmpty(_deviceId))
            {
                try
                {
                    _log.Debug(caller, $"Try to receive unique id for droid device...");
                    var context = Android.App.Application.Context;
                    _deviceId = global::Android.Provider.Settings.Secure.GetString(context.ContentResolver, global::Android.Provider.Settings.Secure.AndroidId);
                }
                catch (Exception ex)
                {
                    _log.Error(caller, ex.Message, ex);
                    _log.Debug(caller, $"Try to generate a new one with guid...");
                    // Fallback when reading the system's Android ID throws: a random GUID, kept
                    // only in memory.
                    _deviceId = Guid.NewGuid().ToString();
                }
            }

            _log.Debug(caller, $"Device id - {_deviceId}");

            return _deviceId;
        }

        public string GetDeviceType()
        {
            return GlobalConstants.Application.AndroidDevice;
        }

        public string GetDeviceName()
        {
            var androidManufacturer = Android.OS.Build.Manufacturer;
            var androidModelName = Android.OS.Build.Model;


            // Avoids repeating the maker: manufacturer "abc" with model "ABC 10" gives "ABC 10"
            // (case ignored), with model "Z5" gives "abc Z5".
            if (androidModelName.StartsWith(androidManufacturer, StringComparison.OrdinalIgnoreCase))
            {
                return androidModelName;
            }

            return $"{androidManufacturer} {androidModelName}";
        }

        public string GetAppVersion()
        {

            Context context = Android.App.Application.Context;
            PackageInfo packageInfo = context.ApplicationContext.PackageManager.GetPackageInfo(context.PackageName, 0);
            // Combines version name and long version code: name x.y and code 7 give "x.y (7)".
            return $"{packageInfo.VersionName} ({AndroidX.Core.Content.PM.PackageInfoCompat.GetLongVersionCode(packageInfo)})";
        }

        public string GetAppVersionShort()
        {
            Context context = Android.App.Application.Context;
            PackageInfo packageInfo = context.ApplicationContext.PackageManager.GetPackageInfo(context.PackageName, 0);
            return packageInfo.VersionName;
        }

        public string GetOSVersion()
        {
            return $"Android {GetOSVersionShort()}";
        }

        public string GetOSVersionShort()
        {
            return Android.OS.Build.VERSION.Release;
        }
    }
}
