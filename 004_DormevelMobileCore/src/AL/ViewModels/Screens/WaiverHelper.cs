/*
 * Decides when to show coronavirus waiver information for an order: a delayed options dialog with
 * Close, Continue and Don't-show-again choices, or a cancellation web page. Services are resolved
 * from App.IoCContainer on first use and cached in fields. _order holds the order from the latest
 * call to either public method, and the dialog callbacks read it only when tapped. The
 * don't-show-again choice is stored through the deposit manager under a label keyed by order id,
 * while _shownOnce limits the dialog to one showing per helper instance. Each dialog showing,
 * option choice and web page launch is sent to analytics as an event.
 */
using System;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.WebView;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    public sealed class WaiverHelper
    {
        /// <summary>
        /// Kept per helper instance, not per order, so once any order's dialog has appeared, this
        /// helper shows no dialog for other orders either.
        /// </summary>
        private bool _shownOnce;

        private OrderViewModel _order;

        private ILogger _logger;
        private IAlertHelper _alertHelper;
        private IWebViewLauncher _webLauncher;
        private IDepositManager _depositManager;

        /// <summary>
        /// The logger and other services are resolved from the container on first access and cached
        /// in their fields after that.
        /// </summary>
        private ILogger Logger => _logger ?? (_logger = App.IoCContainer.Resolve<ILogger>());
        private IAlertHelper AlertHelper => _alertHelper ?? (_alertHelper = App.IoCContainer.Resolve<IAlertHelper>());
        private IWebViewLauncher WebLauncher => _webLauncher ?? (_webLauncher = App.IoCContainer.Resolve<IWebViewLauncher>());
        private IDepositManager DepositManager => _depositManager ?? (_depositManager = App.IoCContainer.Resolve<IDepositManager>());

        /// <summary>
        /// async void: callers cannot await it, and it returns to them at the delay. Checks run in
        /// order: null order, banner case, already shown or opted out, then a 500 ms wait, then the
        /// waiver flag. Exceptions inside the try are logged, not thrown.
        /// </summary>
        public async void TryShowWaiverInfo(OrderViewModel order)
        {
            if (order == null)
            {
                return;
            }

            _order = order;

            if (_order.ShouldDisplayBookWithConfidenceBanner)
            {
                // Tell for bookwithconfidence waiver info should be shown in the banner instead of the dialog
                return;
            }

            try
            {
                if (_shownOnce || DoNotShowAgain())
                {
                    return;
                }

                // Another call during the wait can replace _order, so the flag check below and the
                // dialog callbacks read whichever order was set last.
                await Task.Delay(500);

                if (_order.ShouldDisplayCoronavirusWaiverOptionsInfo)
                {
                    _shownOnce = true;
                    ShowWaiverInfoAlert();
                }
            }
            catch (Exception e)
            {
                Logger.Error(nameof(TryShowWaiverInfo), e.Message, e);
            }
        }

        /// <summary>
        /// Returns true only when the order's waiver flag is set and the web view was launched
        /// without an exception; any exception is logged and gives false.
        /// </summary>
        public bool TryShowCancellationWaiver(OrderViewModel order)
        {
            if (order == null)
            {
                return false;
            }

            _order = order;

            try
            {
                if (_order.ShouldDisplayCoronavirusWaiverOptionsInfo)
                {
                    // The order id is formatted into the cancellation link template from
                    // GlobalConstants.
                    var url = string.Format(GlobalConstants.WebSite.CancellationLink, _order.OrderId);
                    var urlArguments = new UrlWebViewArguments(url)
                    {
                        ForceShowingTopBar = true,
                        ConfirmBackAction = false
                    };

                    WebLauncher.LaunchWebView(urlArguments);
                    TrackWaiverCancellationOpened();
                }

                // True here means the cancellation web view was launched above.
                return _order.ShouldDisplayCoronavirusWaiverOptionsInfo;
            }
            catch (Exception e)
            {
                Logger.Error(nameof(TryShowWaiverInfo), e.Message, e);
            }

            return false;
        }

        private void ShowWaiverInfoAlert()
        {
            // The three options are given to the alert helper in this order: Close, Continue,
            // Don't show again.
            var options = new System.Collections.Generic.List<DialogOption>(3)
            {
                new DialogOption
                {
                    Title = AppStrings.PassengersControl_CloseText,
                    Kind = DialogOptionKind.Neutral,
                    OptionAction = () =>
                    {
                        TrackCloseDialogOption();
                    }
                },
                new DialogOption
                {
                    Title = AppStrings.Message_Continue,
                    Kind = DialogOptionKind.Positive,
                    OptionAction = () =>
                    {
                        // _order is read when the option is tapped, so it refers to the latest
                        // order set on this helper, not necessarily the one the dialog was built
                        // for.
                        WebLauncher.LoadWaiverMoreInfoData(WaiverInfo.CancelWaiverInfo, _order.OrderId);
                        TrackContinueDialogOption();
                    }
                },
                new DialogOption
                {
                    Title = AppStrings.WaiverOptions_DontShowAgain,
                    Kind = DialogOptionKind.Neutral,
                    OptionAction = () =>
                    {
                        // Stores the label for this order id so later DoNotShowAgain checks for
                        // the same order find it and skip the dialog.
                        SetDoNotShowAgain();
                        TrackDoNotShowDialogOption();
                    }
                }
            };

            AlertHelper.ShowOptionsDialog(
                AppStrings.WaiverOptions_PopupBody,
                AppStrings.WaiverOptions_PopupTitle,
                options
            );

            TrackOpenInfoDialog();
        }

        private bool DoNotShowAgain()
        {
            try
            {
                // Any non-null entry for the label and order id counts as opted out; a lookup
                // failure is logged and treated as not opted out, so the dialog may still appear.
                var label = DepositManager.GetByData(GlobalConstants.DepositLabel.DoNotShowWaiverAgain, _order.OrderId);
                return label != null;
            }
            catch (Exception e)
            {
                Logger.Error(nameof(DoNotShowAgain), e.Message, e);
            }

            return false;
        }

        private void SetDoNotShowAgain()
        {
            try
            {
                // A failed write is only logged; the option's analytics event is still sent
                // afterwards.
                DepositManager.SetByData(GlobalConstants.DepositLabel.DoNotShowWaiverAgain, _order.OrderId);
            }
            catch (Exception e)
            {
                Logger.Error(nameof(SetDoNotShowAgain), e.Message, e);
            }
        }

        // track

        private IAnalyticsTracker _analytics;

        /// <summary>
        /// Analytics tracker, resolved and cached on first use like the other services.
        /// </summary>
        private IAnalyticsTracker Analytics => _analytics ?? (_analytics = App.IoCContainer.Resolve<IAnalyticsTracker>());

        private void TrackWaiverCancellationOpened()
        {
            Analytics.TrackEvent("сoronavirus_cancellation_webview_open");
        }

        private void TrackOpenInfoDialog()
        {
            Analytics.TrackEvent("coronavirus_waiver_popup_show");
        }

        private void TrackContinueDialogOption()
        {
            Analytics.TrackEvent("coronavirus_waiver_popup_continue");
        }

        private void TrackCloseDialogOption()
        {
            Analytics.TrackEvent("coronavirus_waiver_popup_close");
        }

        private void TrackDoNotShowDialogOption()
        {
            Analytics.TrackEvent("coronavirus_waiver_popup_donotshow");
        }
    }
}
