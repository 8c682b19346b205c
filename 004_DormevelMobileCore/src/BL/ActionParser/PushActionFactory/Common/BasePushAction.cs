/*
 * Shared base for handling one push notification payload. PushAction is the entry point: it can
 * first require the API to be reachable, then runs the subclass's Action and logs any exception
 * instead of letting it escape. Subclasses also get helpers that check the push targets the
 * signed-in user, report opens to analytics and log the push on a background task. The logger,
 * auth and settings services are resolved in the constructor; the other services are resolved from
 * the container on first access and cached.
 */
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.AL.Settings.Models;
using Dormevel.Mobile.Core.BL.ActionParser.Contracts;
using Dormevel.Mobile.Core.BL.ActionParser.ContentModels;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory.Common
{
    public abstract class BasePushAction : IActionFactory
    {
        protected readonly ILogger _logger;
        protected readonly PushContentModel _pushPayloadModel;
        protected readonly IAuthenticationManager _authManager;

        private readonly IAppSettingsManager _settingsManager;
        private IPushAnalyticsTracker _analyticsTracker;
        private IPushLoggingService _pushLogger;
        private IConnectionCheckUtil _connectionCheckUtil;
        private IAlertHelper _alertHelper;
        private IDeviceInfoService _deviceInfo;

        /// <summary>
        /// Log source name. It defaults to the runtime class name.
        /// </summary>
        protected virtual string Caller => GetType().Name;
        protected IPushAnalyticsTracker AnalyticsTracker => _analyticsTracker ?? (_analyticsTracker = App.IoCContainer.Resolve<IPushAnalyticsTracker>());
        private IPushLoggingService PushLogger => _pushLogger ?? (_pushLogger = App.IoCContainer.Resolve<IPushLoggingService>());
        private IConnectionCheckUtil ConnectionHelper => _connectionCheckUtil ?? (_connectionCheckUtil = App.IoCContainer.Resolve<IConnectionCheckUtil>());
        protected IAlertHelper AlertHelper => _alertHelper ?? (_alertHelper = App.IoCContainer.Resolve<IAlertHelper>());
        private IDeviceInfoService DeviceInfo => _deviceInfo ?? (_deviceInfo = App.IoCContainer.Resolve<IDeviceInfoService>());

        /// <summary>
        /// Settings are read from the manager on every access and are not cached here.
        /// </summary>
        protected AppSettings AppSettings => _settingsManager.GetSettings();
        protected abstract bool ShouldCheckConnection { get; }

        protected abstract Task Action();

        protected BasePushAction(PushContentModel pushPayloadModel)
        {
            _pushPayloadModel = pushPayloadModel;
            _logger = App.IoCContainer.Resolve<ILogger>();
            _authManager = App.IoCContainer.Resolve<IAuthenticationManager>();
            _settingsManager = App.IoCContainer.Resolve<IAppSettingsManager>();
        }

        /// <summary>
        /// When ShouldCheckConnection is true, Action runs only through CheckConnectionRetry and
        /// the method returns right after, so Action is not run a second time. Exceptions from
        /// either path are logged with Caller and swallowed, so the returned task always completes
        /// without a fault.
        /// </summary>
        public virtual async Task PushAction()
        {
            try
            {
                if (ShouldCheckConnection)
                {
                    await CheckConnectionRetry();
                    return;
                }

                await Action();
            }
            catch (Exception ex)
            {
                _logger.Error(Caller, ex.Message, ex);
            }
        }

        /// <summary>
        /// Returns true only when the payload holds a non-empty userId that equals, by ordinal
        /// comparison, the non-empty id from the authentication manager. Each failing case logs
        /// why. Example: payload userId "a1" with current user "a1" gives true; a missing key, an
        /// empty value, no current id or "a1" against "A1" gives false.
        /// </summary>
        protected bool IsCorrectUserId()
        {
            var userId = string.Empty;
            if (!_pushPayloadModel.Payload.TryGetValue("userId", out userId) || string.IsNullOrEmpty(userId))
            {
                _logger.Info(Caller, "Notification doesn't contain the userId attribute!");
                return false;
            }

            var currentUUID = _authManager.GetUserId();
            if(string.IsNullOrEmpty(currentUUID))
            {
                _logger.Info(Caller, $"IsCorrectUserId() Couldn't specify current userId aka Push-topic");
                return false;
            }

            bool isCorrectUserId = userId == currentUUID;
            if (!isCorrectUserId)
            {
                _logger.Info(Caller, $"Notification is not for the logged in user. {currentUUID} != {userId}");
            }
            return isCorrectUserId;
        }

        protected void SendAnalyticsIfOpenedFromNotification()
        {
            AnalyticsTracker.TrackIfOpenedFromNotification(_pushPayloadModel);
        }

        /// <summary>
        /// The work runs on a thread-pool thread. The push is logged only when the payload has a
        /// non-empty uniqueIdentifier, keyed by that value together with the push type. A failure
        /// is logged, not thrown.
        /// </summary>
        protected async Task LogPush()
        {
            await Task.Run(async () =>
            {
                try
                {
                    var logKey = string.Empty;
                    if (_pushPayloadModel.Payload.TryGetValue("uniqueIdentifier", out logKey) && !string.IsNullOrEmpty(logKey))
                    {
                        await PushLogger.LogPush(logKey, _pushPayloadModel.Type);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(Caller, "Couldn't log push", ex);
                }
            });
        }

        /// <summary>
        /// Checks API reachability without showing a loader and runs Action when the API answers.
        /// Otherwise it shows a network-error dialog with a Close button that does nothing and a
        /// Retry button that calls PushAction again, which repeats this check. The user can
        /// therefore retry until the API answers or until they close the dialog.
        /// </summary>
        private async Task CheckConnectionRetry()
        {
            try
            {
                var isInternetActive = await ConnectionHelper.CheckIsApiReachable(LoaderOption.WithoutLoader);
                if (isInternetActive)
                {
                    await Action();
                    return;
                }

                // On Apple devices the dialog appears after a 500 ms pause.
                if (DeviceInfo.GetDeviceType() == GlobalConstants.Application.AppleDevice)
                {
                    await Task.Delay(millisecondsDelay: 500);
                }

                var options = new List<DialogOption>
                {
                    new DialogOption
                    {
                        Kind = DialogOptionKind.Negative,
                        Title = AppStrings.PassengersControl_CloseText
                    },
                    new DialogOption
                    {
                        Kind = DialogOptionKind.Neutral,
                        Title = AppStrings.Message_Retry,
                        OptionAction = () => { PushAction(); }
                    }
                };

                AlertHelper.ShowOptionsDialog(AppStrings.PushNoInternet_AlertBody, AppStrings.Error_Network_Issue_Title, options);
            }
            catch (Exception ex)
            {
                _logger.Error(Caller, "CheckConnectionRetry", ex);
            }
        }
    }
}
