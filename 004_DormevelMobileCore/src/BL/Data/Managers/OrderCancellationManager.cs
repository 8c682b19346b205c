/*
 * Cancels, or voids and cancels, an order. Both operations share one sequence. First the order is
 * checked locally, refreshed from the server and checked again. Next a non-custom session is
 * silently renewed, then the service request is sent at background priority. Finally the order is
 * refreshed once more and the schedule-change badge is adjusted. Only the not-found,
 * already-cancelled and logged-out exceptions escape the helpers. Other helper failures are logged
 * and the sequence continues. There are also a void eligibility check and an alert email for
 * cancellation failures, both forwarded straight to the service.
 */
using System;
using System.Threading.Tasks;
using BRIRIBEX.Web.ApiMessaging.Messages;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.SL.Exceptions.Auth;
using Dormevel.Mobile.Core.SL.Exceptions.Orders;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    public sealed class OrderCancellationManager : IOrderCancellationManager
    {
        private readonly ILogger _logger;
        private readonly IOrderService _orderService;
        private readonly IBadgeManager _badgeManager;
        private readonly IUpdateManager _updateManager;
        private readonly IAuthenticationManager _authManager;
        private readonly IOrderManager _orderManager;
        private readonly string _caller = nameof(OrderCancellationManager);

        public OrderCancellationManager(
            ILogger logger,
            IOrderService orderService,
            IBadgeManager badgeManager,
            IUpdateManager updateManager,
            IAuthenticationManager authManager,
            IOrderManager orderManager)
        {
            _logger = logger;
            _orderService = orderService;
            _badgeManager = badgeManager;
            _updateManager = updateManager;
            _authManager = authManager;
            _orderManager = orderManager;
        }

        public async Task<bool> Cancel(string orderId, string password = null)
        {
            if (string.IsNullOrEmpty(orderId))
            {
                throw new ArgumentNullException(nameof(orderId));
            }
            
            _logger.Debug(_caller, $"{nameof(Cancel)}({orderId})");
            
            // Throws for a missing or already cancelled order before the service call; other
            // refresh failures are only logged.
            await RefreshCancellationEligibility(orderId).ConfigureAwait(false);
            // Throws when the user ends up logged out, so the cancel request is never sent.
            await RefreshSocialAccountIfNeeded().ConfigureAwait(false);
            bool cancelationResult = 
                await _orderService.CancelTrip(orderId, RequestPriority.Background, password).ConfigureAwait(false);
            // Runs only when the service call returned rather than threw, whatever its result.
            await UpdateOrderAndBadges(orderId).ConfigureAwait(false);

            return cancelationResult;
        }

        public Task<bool> CheckVoidEligibility(string orderId)
        {
            if (string.IsNullOrEmpty(orderId))
            {
                throw new ArgumentNullException(nameof(orderId));
            }

            _logger.Debug($"{_caller}.{nameof(CheckVoidEligibility)}({orderId})", string.Empty);

            return _orderService.CheckVoidEligibility(orderId, RequestPriority.UserInitiated);
        }

        public async Task<VoidPNRResponse> VoidAndCancel(string orderId, string password = null)
        {
            if (string.IsNullOrEmpty(orderId))
            {
                throw new ArgumentNullException(nameof(orderId));
            }

            _logger.Debug(_caller, $"{nameof(VoidAndCancel)}({orderId})");

            await RefreshCancellationEligibility(orderId).ConfigureAwait(false);
            await RefreshSocialAccountIfNeeded().ConfigureAwait(false);
            VoidPNRResponse voidResult = 
                await _orderService.VoidAndCancel(orderId, RequestPriority.Background, password).ConfigureAwait(false);
            await UpdateOrderAndBadges(orderId).ConfigureAwait(false);

            return voidResult;
        }

        public Task<bool> SendEmailOnCancellationError(string orderId, string error)
        {
            if (string.IsNullOrEmpty(orderId))
            {
                throw new ArgumentNullException(nameof(orderId));
            }

            // The error text is sent as the email details.
            SendEmailRequest request = 
                new SendEmailRequest { OrderId = orderId, EmailType = EmailType.OrderCancellationFailAlert, Details = error };
            return _orderService.SendEmailOnCancellationError(request, RequestPriority.Background);
        }

        private async Task RefreshSocialAccountIfNeeded()
        {
            // Only a logged-in user with the Custom auth type skips the relogin; users who are
            // logged out or use any other type go through it.
            bool isLoggedInWithCustomAccount = _authManager.IsLoggedIn && _authManager.User.AuthType == AuthenticationMethodType.Custom;
            if (isLoggedInWithCustomAccount)
            {
                return;
            }

            try
            {
                await _authManager.SilentRelogin(RequestPriority.UserInitiated);
                if (!_authManager.IsLoggedIn)
                {
                    // Raised when the relogin completes but leaves no session; the catch below
                    // rethrows it, while any other relogin error is only logged.
                    throw new DormevelLoggedOutException();
                }
            }
            catch (DormevelLoggedOutException)
            {
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error(nameof(RefreshSocialAccountIfNeeded), ex.Message, ex);
            }
        }

        private async Task RefreshCancellationEligibility(string orderId)
        {
            try
            {
                // The first check fails fast on the local copy without a network call. The check
                // after the forced update catches cancellations that are known only to the server.
                CheckOrderCancelability(orderId);
                await _updateManager
                    .ForceUpdate(UpdateType.Order, RequestPriority.UserInitiated, true, false, orderId)
                    .ConfigureAwait(false);
                CheckOrderCancelability(orderId);
            }
            catch (DormevelOrderAlreadyCancelledException)
            {
                // These two exceptions reach the caller. Anything else, including a failed forced
                // update, is logged and the method returns normally.
                throw;
            }
            catch (DormevelOrderNotFoundException)
            {
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error(nameof(RefreshCancellationEligibility), ex.Message, ex);
            }
        }

        private void CheckOrderCancelability(string orderId)
        {
            OrderViewModel orderViewModel = _orderManager.Get(orderId);
            ThrowNotFoundIfNull(orderViewModel);
            if (!orderViewModel.CanCancelOrder(false))
            {
                // Any order that CanCancelOrder(false) rejects is reported as already cancelled,
                // whatever the reason.
                throw new DormevelOrderAlreadyCancelledException(AppStrings.TripCancellation_OrderAlredyCancelled);
            }
        }

        private void ThrowNotFoundIfNull(OrderViewModel orderViewModel)
        {
            if (orderViewModel == null)
            {
                throw new DormevelOrderNotFoundException();
            }
        }

        private async Task UpdateOrderAndBadges(string orderId)
        {
            try
            {
                // Read before the refresh, so the schedule-change check reflects the order as it
                // was before cancelling.
                OrderViewModel oldOrder = _orderManager.Get(orderId);
                bool oldOrderHasAnyChanges = oldOrder.IsAnyScheduleChangeInOrder();

                await _updateManager
                    .ForceUpdate(UpdateType.Order, RequestPriority.UserInitiated, true, false, orderId)
                    .ConfigureAwait(false);

                if (oldOrderHasAnyChanges)
                {
                    // The schedule-change badge is moved by -1 only when the order had a schedule
                    // change before the refresh.
                    _badgeManager.SetBadgeDiff(BadgeType.ScheduleChange, -1);
                }
            }
            catch (Exception ex)
            {
                // Errors here are only logged, so the caller still receives the service result.
                _logger.Error(nameof(UpdateOrderAndBadges), ex.Message, ex);
            }
        }

    }
}
