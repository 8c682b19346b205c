/*
 * Decides whether to show an app-update dialog by comparing the running app version, platform and
 * OS version against a JSON list of versions read from remote config. CheckForUpdate runs the
 * check once on a background thread. GetAppUpdate classifies the result as unavailable, soft or
 * forced. An order-based filter then suppresses the dialog around flights stored in the local
 * SQLite table. The dialog's update option calls the platform-specific OpenStore, and any
 * exception on the way is logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using SQLite;

namespace Dormevel.Mobile.Core.AL.Device
{
    public abstract class AppVersionChecker : IAppVersionChecker
    {
        /// <summary>
        /// Window before departure, and after arrival below, during which the update prompt is held
        /// back; both are one day.
        /// </summary>
        private readonly TimeSpan _maxBeforeDeparture = TimeSpan.FromDays(1);
        private readonly TimeSpan _maxArterArrival = TimeSpan.FromDays(1);
        /// <summary>
        /// Set before the background check starts, so repeated calls return at once; only a forced
        /// update resets it so the next call checks again.
        /// </summary>
        private bool _checked;

        private readonly IAlertHelper _alertHelper;
        private readonly IConnectionCheckUtil _connectionCheck;
        private readonly IDeviceInfoService _deviceInfo;
        private readonly IRemoteConfigManager _configManager;
        private readonly ILogger _logger;
        private readonly SQLiteConnection _connection;
        
        protected abstract void OpenStore();
        
        protected AppVersionChecker(ILogger logger,
                                    IAlertHelper alertHelper,
                                    IConnectionCheckUtil connectionCheck,
                                    IDeviceInfoService deviceInfo,
                                    IRemoteConfigManager configManager,
                                    SQLiteConnection connection)
        {
            _logger = logger;
            _alertHelper = alertHelper;
            _connectionCheck = connectionCheck;
            _deviceInfo = deviceInfo;
            _configManager = configManager;
            _connection = connection;
        }
        
        /// <summary>
        /// Available is combined with exactly one of Soft or Forced; Unavailable is zero, so it is
        /// compared with == rather than HasFlag.
        /// </summary>
        [Flags]
        private enum AppUpdate
        {
            Unavailable = 0x00,
            Available = 0x01,
            Soft = 0x10,
            Forced = 0x20
        }

        public async Task CheckForUpdate()
        {
            if (_checked)
            {
                return;
            }

            _checked = true;

            await Task.Run(CheckForUpdateInner);
        }

        private void CheckForUpdateInner()
        {
            try
            {
                var appUpdate = GetAppUpdate();

                if (appUpdate == AppUpdate.Unavailable)
                {
                    return;
                }

                if (ShouldSkipDueToOrder())
                {
                    _logger.Debug(this, "Skipping app version checking due to order");
                    return;
                }

                if (appUpdate.HasFlag(AppUpdate.Forced))
                {
                    // A forced update must keep prompting, so the guard is cleared even when the
                    // dialog below is not shown for lack of connection. A soft update leaves it
                    // set, and that case is not retried.
                    _checked = false;
                }

                if (!_connectionCheck.CheckIsDeviceConnected())
                {
                    return;
                }

                var content = GetAlertDescription(appUpdate);
                var options = GetAlertOptions(appUpdate);
                _alertHelper.ShowOptionsDialog(content, AppStrings.AppVersionChecker_NewVersion_Title, options);
            }
            catch (Exception ex)
            {
                // Parsing failures from GetRunningVersion, GetRunningPlatform and
                // GetRunningOsVersion end up here and only log, so a malformed config or device
                // value never surfaces to the caller.
                _logger.Error(this, ex.Message, ex);
            }
        }

        /// <summary>
        /// Skips if any air sector departs within the next day, arrived within the past day, or
        /// reports itself as en route.
        /// </summary>
        private bool ShouldSkipDueToOrder()
        {
            var sectors = GetUserlessUpcomingOrderSectors();
            if (sectors.Any(SkipDueToDepartureDate))
            {
                return true;
            }

            if (sectors.Any(SkipDueToArrivalDate))
            {
                return true;
            }

            if (sectors.Any(x => x.GetIsEnRoute(out _)))
            {
                return true;
            }

            return false;
        }

        private bool SkipDueToDepartureDate(OrderAirItinerarySectorViewModel sectorBest)
        {
            var departureIn = sectorBest?.DepartureIn;
            // Both bounds are exclusive and a null sector gives a null TimeSpan, for which both
            // comparisons are false. Example: departure in 5 hours gives true; departure in 30
            // hours or already past gives false.
            return departureIn > TimeSpan.Zero && departureIn < _maxBeforeDeparture;
        }

        private bool SkipDueToArrivalDate(OrderAirItinerarySectorViewModel sectorBest)
        {
            // Positive means arrival is in the past. Arrival 3 hours ago gives 3h and skips; a
            // future arrival gives a negative value and does not.
            var arrivalAgoEst = SystemTime.UtcNow - sectorBest?.ArrivalDateBestUtc;
            return arrivalAgoEst < _maxArterArrival && arrivalAgoEst > TimeSpan.Zero;
        }

        private IEnumerable<OrderAirItinerarySectorViewModel> GetUserlessUpcomingOrderSectors()
        {
            var upcomingCandidateOrders
                = GetNotCancelledOrdersWithArrival()
                  .Select(m => BaseEntity.Deserialize<OrderViewModel>(m.Order));
			// Materialised once so the three Any passes in ShouldSkipDueToOrder do not deserialize
			// every order again.
			return upcomingCandidateOrders
                .SelectMany(order => order.Air.SectorsBest)
                .ToArray();
        }

        private AppUpdate GetAppUpdate()
        {
            string platformVersions = GetConfigString();

            // Expects a JSON array of AppVersion objects; a null config string or JSON null yields
            // null and is handled below.
            AppVersion[] appVersions = JsonConvert.DeserializeObject<AppVersion[]>(platformVersions);

            if (!(appVersions?.Any() == true))
            {
                _logger.Info(this, "No app versions extracted. Returning Unavailable status");
                return AppUpdate.Unavailable;
            }

            Version runningVersion = GetRunningVersion();
            Platform runningPlatform = GetRunningPlatform();

            // Deferred query over the array; it is re-evaluated by each Any in the overload below.
            // Version comparison counts components, so a config "2.4" is lower than a running
            // "2.4.0".
            var newPlatformVersions = appVersions
                                      .Where(x => x.Platform == runningPlatform && x.Version > runningVersion);

            return GetAppUpdate(newPlatformVersions);
        }

        private string GetConfigString()
        {
            return _configManager.GetString(GlobalConstants.RemoteConfig.AppVersionCheckerConfigKey);
        }

        private AppUpdate GetAppUpdate(IEnumerable<AppVersion> newPlatformVersions)
        {
            bool hasNewVersion = newPlatformVersions.Any();

            if (!hasNewVersion)
            {
                _logger.Debug(this, "Running latest version. Returning Unavailable status");
                return AppUpdate.Unavailable;
            }

            Version runningOsVersion = GetRunningOsVersion();

            // True when any newer version needs a higher OS than the device has, which turns the
            // whole result into Unavailable. Example: running OS 14.2 with a newer entry requiring
            // 15.0 gives Unavailable.
            bool isOsValid = newPlatformVersions.Any(x => x.MinimumOsVersion > runningOsVersion);

            if (isOsValid)
            {
                _logger.Debug(this, "New version available but OS is not supported anymore. Returning Unavailable status");
                return AppUpdate.Unavailable;
            }

            // Example: running 2.3.0, config holds 2.4.0 for this platform with ForceUpdate false
            // and a minimum OS of 13.0, device OS 14.2, giving Available|Soft.
            AppUpdate result = AppUpdate.Available;

            bool forceUpdate = newPlatformVersions.Any(x => x.ForceUpdate);

            if (forceUpdate)
            {
                result |= AppUpdate.Forced;
                _logger.Debug(this, "New version available. Returning Available|Forced status");
            }
            else
            {
                result |= AppUpdate.Soft;
                _logger.Debug(this, "New version available. Returning Available|Soft status");
            }

            return result;
        }

        private Version GetRunningVersion()
        {
            string appVersionRaw = _deviceInfo.GetAppVersionShort();
            return Version.Parse(appVersionRaw);
        }

        private Platform GetRunningPlatform()
        {
            string deviceType = _deviceInfo.GetDeviceType();
            // Enum.Parse is case-sensitive here, so the device type string must match a Platform
            // member name exactly or the check throws.
            return (Platform) Enum.Parse(typeof(Platform), deviceType);
        }

        private Version GetRunningOsVersion()
        {
            string osVersionRaw = _deviceInfo.GetOSVersionShort();

            // Version.TryParse needs at least two components, so "14.2" parses here while a bare
            // "14" falls through to the integer branch and becomes 14.0.
            if (Version.TryParse(osVersionRaw, out var parsedOsVersion))
            {
                return parsedOsVersion;
            }

            if (int.TryParse(osVersionRaw, out int majorOs))
            {
                return new Version(majorOs, 0);
            }

            throw new NotSupportedException($"Unsupported OS version {osVersionRaw}");
        }

        private string GetAlertDescription(AppUpdate appUpdate)
        {
            // Soft is tested first; a value carrying neither flag gets an empty description.
            if (appUpdate.HasFlag(AppUpdate.Soft))
            {
                return AppStrings.AppVersionChecker_NewVersion_Description;
            }

            if (appUpdate.HasFlag(AppUpdate.Forced))
            {
                return AppStrings.AppVersionChecker_NewVersionForce_Description;
            }

            return string.Empty;
        }

        /// <summary>
        /// A soft update offers a neutral "later" option before the update option. A forced update
        /// offers only the update option, whose action is the derived class's OpenStore.
        /// </summary>
        private List<DialogOption> GetAlertOptions(AppUpdate appUpdate)
        {
            var result = new List<DialogOption>();

            if (appUpdate.HasFlag(AppUpdate.Soft))
            {
                result.Add(new DialogOption
                {
                    Kind = DialogOptionKind.Neutral,
                    Title = AppStrings.AppVersionChecker_NewVersion_LaterButton
                });
            }

            result.Add(new DialogOption
            {
                Kind = DialogOptionKind.Positive,
                Title = AppStrings.AppVersionChecker_NewVersion_UpdateButton,
                OptionAction = OpenStore
            });

            return result;
        }

        private OrderEntity[] GetNotCancelledOrdersWithArrival()
        {
            // The method group cannot become an expression tree, so this binds to LINQ-to-objects:
            // every OrderEntity row is loaded and then filtered in memory.
            return _connection.Table<OrderEntity>()
                .Where(IsOrderUpcomingCandidateByAir)
                .ToArray();
        }

        private bool IsOrderUpcomingCandidateByAir(OrderEntity orderEntity)
        {
            if (string.IsNullOrEmpty(orderEntity?.Order))
            {
                return false;
            }

            if (orderEntity.OrderReservationStatus.IsOrderCancelled())
            {
                return false;
            }

            // Keeps orders whose arrival is in the future (negative difference) or at most one day
            // ago, inclusive. This is wider than the exclusive window checked per sector later.
            var arrivalAgoEst = SystemTime.UtcNow - orderEntity.ArrivalDateBestUtc;
            return arrivalAgoEst <= _maxArterArrival;
        }
    }
    
    /// <summary>
    /// Shape of one entry in the remote-config JSON array. The versions are read from strings by
    /// VersionConverter, and Platform by its enum name.
    /// </summary>
    internal sealed class AppVersion
    {
        [JsonConverter(typeof(VersionConverter))]
        public Version Version { get; set; }

        public bool ForceUpdate { get; set; }

        [JsonConverter(typeof(VersionConverter))]
        public Version MinimumOsVersion { get; set; }
    
        [JsonConverter(typeof(StringEnumConverter))]
        public Platform Platform { get; set; }
    }
}
