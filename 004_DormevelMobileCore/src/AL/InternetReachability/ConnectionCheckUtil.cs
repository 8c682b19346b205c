/*
 * Answers whether the device is online and whether the API's server-time host responds. It can
 * also show a snack-bar message and toggle the loader along the way. Its dependencies are resolved
 * lazily from the app container on first use, so it can be constructed before they are registered.
 * Every public API check funnels into CheckConnectionAlarmOptional, which returns false early when
 * the device reports no connection.
 */
using System;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;


namespace Dormevel.Mobile.Core.AL.InternetReachability
{
    public sealed class ConnectionCheckUtil : IConnectionCheckUtil
    {
        /// <summary>
        /// Duration passed to ShowSnackBar for both failure messages.
        /// </summary>
        private const int SnackShowTime = 1350;

        private IInternetReachability _internetReachability;
        private IAlertHelper _alertHelper;
        private ILoaderUtils _loaderUtils;
        private ILogger _logger;

        private IInternetReachability InternetReachability =>
            _internetReachability ?? (_internetReachability = App.IoCContainer.Resolve<IInternetReachability>());

        private IAlertHelper AlertHelper =>
            _alertHelper ?? (_alertHelper = App.IoCContainer.Resolve<IAlertHelper>());

        private ILoaderUtils LoaderUtils => _loaderUtils ?? (_loaderUtils = App.IoCContainer.Resolve<ILoaderUtils>());

        private ILogger Logger => _logger ?? (_logger = App.IoCContainer.Resolve<ILogger>());

        public bool CheckIsDeviceConnectedWithAlarm()
        {
            bool connectionGood = CheckIsDeviceConnected();
            
            if (!connectionGood)
            {
                AlertHelper.ShowSnackBar(AppStrings.Error_Internet_NoConnection, SnackShowTime);
            }
            
            return connectionGood;
        }

        public bool CheckIsDeviceConnected()
        {
            return InternetReachability.HasInternetConnection;
        }

        public Task<bool> CheckIsApiReachable(LoaderOption loaderOption = LoaderOption.WithoutLoader)
        {
            return CheckConnectionAlarmOptional(false, loaderOption); 
        }

        public Task<bool> CheckIsApiReachableWithAlarm(LoaderOption loaderOption = LoaderOption.WithoutLoader)
        {
            return CheckConnectionAlarmOptional(true, loaderOption);
        }
        
        /// <summary>
        /// Uses neither snack bar nor loader, and falls back to the default message when none is
        /// given.
        /// </summary>
        public async Task CheckIsApiReachableWithException(string exceptionMessage)
        {
            bool isApiReachable = await CheckIsApiReachable();

            if (isApiReachable)
            {
                return;
            }

            throw new NetworkException(exceptionMessage ?? AppStrings.Error_App_Api_IsNotReachable);
        }

        private async Task<bool> CheckConnectionAlarmOptional(bool showAlarm, LoaderOption loaderOption)
        {
            bool isConnected = showAlarm
                ? CheckIsDeviceConnectedWithAlarm()
                : CheckIsDeviceConnected();

            if (!isConnected)
            {
                return false;
            }

            // The loader is shown for any option other than WithoutLoader, but it is hidden on
            // success only for StartAndStop. Other options leave it visible for the caller to
            // hide.
            if (loaderOption != LoaderOption.WithoutLoader)
            {
                LoaderUtils.Show(string.Empty);
            }

            bool checkCompleted = await InternetReachability.IsHostReachable(
                                      GlobalConstants.Api.ServerTime,
                                      GlobalConstants.Api.ApiReachableCheckTimeout);

            if (!checkCompleted)
            {
                // Hidden on failure even if it was never shown, so callers never have to clean up
                // after a failed check.
                LoaderUtils.Hide();

                if (showAlarm)
                {
                    AlertHelper.ShowSnackBar(AppStrings.Error_App_Api_IsNotReachable, SnackShowTime);
                }

                return false;
            }
            
            if(loaderOption == LoaderOption.StartAndStop)
            {
                LoaderUtils.Hide();
            }

            return true;
        }
    }
}
