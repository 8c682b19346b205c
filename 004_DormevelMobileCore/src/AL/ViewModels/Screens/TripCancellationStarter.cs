/*
 * Decides whether a personal trip cancellation can start and, if so, opens the cancellation
 * screen. Start first checks that the API is reachable. It then refreshes the order from the
 * server and compares its cancellability before and after the refresh. If a waiver applies, it
 * shows that instead of navigating. The current order lives in _order, which the order-update
 * handler replaces with the stored copy while UpdateOrder holds its subscription. Showing a waiver
 * subscribes to WebviewClosed so the order is refreshed again once that page closes. Dependencies
 * are resolved from the container on first use.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using Dormevel.Mobile.Core.AL.Settings.Managers;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.WebView.Models;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    public class TripCancellationStarter : ISubscriber<WebviewClosed>, ISubscriber<OrderUpdateFinishedEventArgs>
    {
        /// <summary>
        /// Replaced by HandleEvent with the manager's refreshed copy, so checks made after
        /// UpdateOrder see server data rather than the caller's instance.
        /// </summary>
        private OrderViewModel _order;

        private IAlertHelper _alertHelper;
        /// <summary>
        /// Each service property resolves from the container only on first access and caches the
        /// instance in its backing field.
        /// </summary>
        private IAlertHelper AlertHelper => _alertHelper ?? (_alertHelper = App.IoCContainer.Resolve<IAlertHelper>());

        private IConnectionCheckUtil _connectionHelper;
        private IConnectionCheckUtil ConnectionHelper => _connectionHelper ?? (_connectionHelper = App.IoCContainer.Resolve<IConnectionCheckUtil>());

        private WaiverHelper _waiverHelper;
        private WaiverHelper WaiverHelper => _waiverHelper ?? (_waiverHelper = new WaiverHelper());

        private IEventAggregator _eventHub;
        private IEventAggregator EventHub => _eventHub ?? (_eventHub = App.IoCContainer.Resolve<IEventAggregator>());

        private IUpdateManager _updateManager;
        private IUpdateManager UpdateManager => _updateManager ?? (_updateManager = App.IoCContainer.Resolve<IUpdateManager>());

        private IOrderManager _orderManager;
        private IOrderManager OrderManager => _orderManager ?? (_orderManager = App.IoCContainer.Resolve<IOrderManager>());

        private ICoreNavigationService _navigator;
        private ICoreNavigationService Navigator => _navigator ?? (_navigator = App.IoCContainer.Resolve<ICoreNavigationService>());

        private ILogger _logger;
        private ILogger Logger => _logger ?? (_logger = App.IoCContainer.Resolve<ILogger>());

        private IAnalyticsTracker _analyticsTracker;
        private IAnalyticsTracker AnalyticsTracker => _analyticsTracker ?? (_analyticsTracker = App.IoCContainer.Resolve<IAnalyticsTracker>());

        public void HandleEvent(WebviewClosed message)
        {
            // Unsubscribing first makes the refresh run once per shown waiver; the returned task
            // from UpdateOrder is not awaited, so this handler returns before the refresh
            // finishes.
            EventHub.Unsubscribe<WebviewClosed>(this);
            
            UpdateOrder();
        }
        
        public void HandleEvent(OrderUpdateFinishedEventArgs message)
        {
            var orderId = _order.OrderId;
            // Events for other orders are ignored; ids are compared ordinal and
            // case-insensitively, so "ab12" matches "AB12".
            if (string.Equals(message.OrderId, orderId, StringComparison.OrdinalIgnoreCase))
            {
                _order = OrderManager.Get(orderId);
            }
        }
        
        /// <summary>
        /// Only OwnerTypeEnum.Personal is accepted; the argument checks throw before the try block,
        /// so the finally block that hides the loader does not run for them.
        /// </summary>
        public async Task Start(OrderViewModel order, OwnerTypeEnum ownerType, bool ignoreExtendedRules = false)
        {
            if (ownerType != OwnerTypeEnum.Personal)
            {
                throw new ArgumentException("Owner type is not allowed for this operation");
            }
            
            _order = order ?? throw new ArgumentNullException(nameof(order));

            try
            {
                // A false result ends the flow here, but the finally block still hides the loader.
                var connectionCheckResult = await ConnectionHelper.CheckIsApiReachableWithAlarm(LoaderOption.OnlyStart);
                if (!connectionCheckResult)
                {
                    return;
                }

                // Runs a server refresh of the order, so _order may be a different instance after
                // this await.
                var canCancelOrder = await RefreshCancellationEligibility(ignoreExtendedRules);
                if (!canCancelOrder)
                {
                    return;
                }

                // When a waiver is shown, navigation is skipped and the WebviewClosed handler
                // takes over.
                var isWaiverDisplayed = CheckCancellationWaiver();
                if (isWaiverDisplayed)
                {
                    return;
                }

                // Uses the refreshed order's id as the cancellation screen's navigation parameter.
                await Navigator.NavigateTo(new SingleScreen(typeof(TripCancellationScreenViewModel), new TripCancellationNavigationParameter(_order.OrderId)));
            }
            catch (Exception ex)
            {
                // Exceptions from any step are logged and not rethrown, so callers never see a
                // failure from Start.
                Logger.Error(nameof(TripCancellationStarter), ex.Message, ex);
            }
            finally
            {
                AlertHelper.Loader.Hide();
            }
        }

        /// <returns><c>true</c> if cancellation is eligible; <c>false</c> otherwise</returns>
        private async Task<bool> RefreshCancellationEligibility(bool ignoreExtendedRules)
        {
            // Cancellability before and after the refresh decides the outcome: true then false
            // shows the dialog and tracks an error; false then false returns false silently; false
            // then true lets the flow continue.
            var canCancelBeforeRefresh = _order.CanCancelOrder(ignoreExtendedRules);
            await UpdateOrder();

            var canCancelAfterRefresh = _order.CanCancelOrder(ignoreExtendedRules);
            if (canCancelBeforeRefresh && !canCancelAfterRefresh)
            {
                AlertHelper.ShowOkDialog(
                    AppStrings.TripDetails_CantCancelOrderMessage,
                    AppStrings.AppName,
                    AppStrings.Message_Ok,
                    null);
                
                TrackCancellationError();
            }

            return canCancelAfterRefresh;
        }

        private async Task UpdateOrder()
        {
            // The subscription spans only the forced update, so HandleEvent can swap in the
            // updated order while the update runs.
            EventHub.Subscribe<OrderUpdateFinishedEventArgs>(this);
                        
            await UpdateManager.ForceUpdate(
                UpdateType.Order,
                RequestPriority.UserInitiated,
                true,
                AppSettingsManager.Instance.GetSettings().IsPushNotification,
                new object[] { _order.OrderId }).ConfigureAwait(false);
            
            // Because of ConfigureAwait(false), this unsubscribe and the caller's later code may
            // run off the original synchronization context.
            EventHub.Unsubscribe<OrderUpdateFinishedEventArgs>(this);
        }

        private bool CheckCancellationWaiver()
        {
            var isWaiverDisplayed = WaiverHelper.TryShowCancellationWaiver(_order);
            if (isWaiverDisplayed)
            {
                // The subscription is made only when the waiver actually appeared, so a later
                // webview close triggers a refresh only for a shown waiver.
                EventHub.Subscribe<WebviewClosed>(this);
            }

            return isWaiverDisplayed;
        }

        private void TrackCancellationError()
        {
            try
            {
                // Both parameters are fixed: an undefined cancellation type and the
                // not-cancellable-from-the-start error.
                var analyticsParams = new Dictionary<string, string>
                {
                    {GlobalConstants.AnalyticsEvents.CancellationTypeParam, GlobalConstants.AnalyticsEvents.cancellation_type.undefined.ToString()},
                    {GlobalConstants.AnalyticsEvents.CancellationErrorParam, GlobalConstants.AnalyticsEvents.error_type.not_cancellable_from_the_start.ToString()}
                };

                AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.CancelTripFailed, analyticsParams);
            }
            catch (Exception e)
            {
                // Analytics failures are only logged, so they cannot stop the eligibility check
                // that called this method.
                Logger.Error(nameof(TrackCancellationError), e.Message, e);
            }
        }
    }
}
