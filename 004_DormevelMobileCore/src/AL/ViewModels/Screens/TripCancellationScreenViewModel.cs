/*
 * Drives the trip cancellation screen: it loads one order, derives its refund and change rules
 * from the first passenger's penalty, and exposes the texts for each screen block. ViewCreated
 * calls Init, which fills Order, Penalty and the two formatted penalty strings; every text
 * property reads that state together with IsVoidEligible and whether a password is needed. Nothing
 * here assigns IsVoidEligible, so its public setter must be given a value before the texts, the
 * button labels and the analytics cancellation type follow the void path. CancelOrder and
 * VoidAndCancel call the cancellation manager and record analytics events. On a false result or a
 * failure they send a background email report, and every exception is rethrown to the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using BRIRIBEX.Web.ApiMessaging.Messages;
using BRIRIBEX.Web.Models.Flights;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.PatternHolders;
using Dormevel.Mobile.Core.AL.WebView;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.SL.Exceptions.Auth;
using Dormevel.Mobile.Core.SL.Exceptions.Orders;
using Dormevel.Mobile.Core.Utils;
using ResetPasswordNavigation = Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns.Login.ResetPasswordNavigation;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    public sealed class TripCancellationScreenViewModel :
        BaseScreenViewModel<TripCancellationNavigationParameter>
    {
        /// <summary>
        /// Email report reason used when an exception message is null.
        /// </summary>
        private const string UnknownReason = "Exception is null. Reason unknown";
        /// <summary>
        /// Email report reason used when the manager answers without throwing but reports that
        /// cancellation did not happen.
        /// </summary>
        private const string FailedCancellationResponseReason = "Cancellation response is FALSE";
        private readonly IOrderManager _orderManager;
        private readonly IOrderCancellationManager _orderCancellationManager;
        private readonly IAuthenticationManager _authManager;

        private IAnalyticsTracker _tracker;

        /// <summary>
        /// Resolved from the container on first use and cached in _tracker afterwards.
        /// </summary>
        private IAnalyticsTracker Tracker =>
            _tracker ?? (_tracker = App.IoCContainer.Resolve<IAnalyticsTracker>());

        /// <summary>
        /// Taken only from the first passenger of the air itinerary. The penalties of any other
        /// passenger do not affect the texts.
        /// </summary>
        private PenaltyModel Penalty;
        private OrderViewModel Order;
        /// <summary>
        /// Formatted per-person money strings set by Init. They stay null when Order or Penalty is
        /// null.
        /// </summary>
        private string CancellationPenaltiesPerPerson;
        private string ChangePenaltiesPerPerson;

        public string OrderId;

        private bool CanModifyOrder => Order?.IsCanModify ?? false;

        /// <summary>
        /// With a null Penalty both comparisons involve a null nullable value and evaluate true, so
        /// a missing penalty counts as refundable. Only an explicit NonRefundable value or the
        /// enum's default value makes this false.
        /// </summary>
        private bool IsRefundable =>
            Penalty?.PenIndicator != RefundIndicator.NonRefundable &&
            Penalty?.PenIndicator != default(RefundIndicator);

        /// <summary>
        /// Empty when the amount object is missing or its value is zero or negative. For example,
        /// an AmountValue of 0 counts as empty, so no cancellation fee text is shown.
        /// </summary>
        private bool IsCancellationPenaltiesPerPersonEmpty =>
            Penalty?.CancelAmountPerPerson == null ||
            Penalty.CancelAmountPerPerson.AmountValue <= 0;

        private bool IsChangePenaltiesPerPersonEmpty =>
            Penalty?.ChangeAmountPerPerson == null ||
            Penalty.ChangeAmountPerPerson.AmountValue <= 0;

        public bool IsVoidEligible { get; set; }

        public bool IsOtherOptionsNeeded => !IsVoidEligible;

        /// <summary>
        /// Holds the last response from VoidAndCancel. It stays null until that method has
        /// completed.
        /// </summary>
        public VoidPNRResponse VoidResult;

        /// <summary>
        /// True only for a logged-in user whose account uses Custom authentication. A social login
        /// or a logged-out user gets the confirmation texts without a password.
        /// </summary>
        public bool IsPasswordRequiredToOrderCancel =>
            _authManager.IsLoggedIn && _authManager.User.AuthType ==
                                    AuthenticationMethodType.Custom;

        public ChangeTripDatesViewModel ChangeDatesModel { get; private set; }

        public string ScreenTitle => AppStrings.TripCancellation_Title;

        #region First Block

        public string FlightCancelationBlockHeader =>
            IsVoidEligible
                ? AppStrings.TripCancellation_1stScreen_VoidFlight_Header
                : AppStrings.TripCancellation_1stScreen_FlightCancellation_Header;

        /// <summary>
        /// Because the conditional operator binds weakest, a void-eligible order gets only the
        /// voided text. Otherwise the refundable or non-refundable text is followed by the
        /// changeable-tickets suffix when a change fee exists. Example: refundable, cancel fee 50
        /// and change fee 0 gives Refunded + Part2 (formatted with the cancel fee string) and no
        /// suffix.
        /// </summary>
        public string FlightCancelationBlockMessage =>
            IsVoidEligible
                ? AppStrings.TripCancellation_1stScreen_FlightCancellation_Message_Voided
                : (IsRefundable
                      ? AppStrings.TripCancellation_1stScreen_FlightCancellation_Message_Refunded +
                        FlightCancelationBlockMessagePart2
                      : AppStrings.TripCancellation_1stScreen_FlightCancellation_Message) +
                  (IsChangePenaltiesPerPersonEmpty
                      ? string.Empty
                      : AppStrings.TripCancellation_1stScreen_FlightCancellation_Message_Changeable_tickets);

        /// <summary>
        /// Empty when there is no positive cancellation fee, so the refunded message then ends
        /// without a fee sentence.
        /// </summary>
        private string FlightCancelationBlockMessagePart2 =>
            IsCancellationPenaltiesPerPersonEmpty
                ? string.Empty
                : string.Format(AppStrings.TripCancellation_1stScreen_FlightCancellation_Message_Refunded_Part2,
                                CancellationPenaltiesPerPerson);

        /// <summary>
        /// Void eligibility takes precedence over refundability when choosing the label.
        /// </summary>
        public string FlightCancelationBlockBtnText =>
            IsVoidEligible
                ? AppStrings.TripCancellation_1stScreen_CancelBtn_Text_Voided
                : IsRefundable
                    ? AppStrings.TripCancellation_1stScreen_CancelBtn_Text_Refunded
                    : AppStrings.TripCancellation_1stScreen_CancelBtn_Text;


        #endregion

        #region Second block

        public string OtherOptionsBlockHeader => AppStrings.TripCancellation_1stScreen__OtherOptions_Header;

        public string OtherOptionsBlockText1 => GetFirstOptionText();

        /// <summary>
        /// Formats the change fee with a footnote marker: "*" for refundable orders and "**"
        /// otherwise. It is empty when there is no positive change fee.
        /// </summary>
        private string OtherOptionsBlockText1Part2
        {
            get
            {
                if (IsChangePenaltiesPerPersonEmpty)
                {
                    return string.Empty;
                }

                return string.Format(AppStrings.TripCancellation_1stScreen__OtherOptions_1st_Part2,
                                     ChangePenaltiesPerPerson,
                                     IsRefundable ? "*" : "**");
            }
        }


        public string OtherOptionsBlockText2 => AppStrings.TripCancellation_1stScreen__OtherOptions_2nd;

        public string ContactSupportBtnText => AppStrings.TripCancellation_1stScreen_ContactSupportBtn_Text;

        public string OptionHint => IsRefundable ? OptionHintRefundable : OptionHintNonRefundable;

        /// <summary>
        /// Only shown when an order was loaded and that order reports a waiver as applicable.
        /// </summary>
        private bool IsWaiverOptionVisible => Order != null && Order.IsWaiverApplicable();

        /// <summary>
        /// Empty only when both the cancellation fee and the change fee are absent or non-positive.
        /// </summary>
        private string OptionHintRefundable =>
            IsCancellationPenaltiesPerPersonEmpty && IsChangePenaltiesPerPersonEmpty
                ? string.Empty
                : AppStrings.TripCancellation_1stScreen_OptionHint_Refunded;

        private string OptionHintNonRefundable
        {
            // Part1 is always present. Part2 is appended only when a positive change fee exists.
            get =>
                AppStrings.TripCancellation_1stScreen_OptionHint_NonRefundable_Part1 +
                (IsChangePenaltiesPerPersonEmpty
                    ? string.Empty
                    : AppStrings.TripCancellation_1stScreen_OptionHint_NonRefundable_Part2);
        }

        #endregion

        #region Third block

        public string ConfirmHeader => IsVoidEligible
                                           ? AppStrings.TripCancellation_2ndScreen_ConfirmVoid_Header
                                           : AppStrings.TripCancellation_2ndScreen_Confirm_Header;

        /// <summary>
        /// Chooses one of four questions by two flags: password required (custom account) or not
        /// (social account), and void or regular cancellation.
        /// </summary>
        public string ConfirmMessage => IsPasswordRequiredToOrderCancel
                                            ? IsVoidEligible
                                                  ? AppStrings.TripCancellation_2ndScreen_Confirm_Void_Question_CustomAccount
                                                  : AppStrings.TripCancellation_2ndScreen_Confirm_Question_CustomAccount
                                            : IsVoidEligible
                                                ? AppStrings.TripCancellation_2ndScreen_Confirm_Void_Question_SocialAccount
                                                : AppStrings.TripCancellation_2ndScreen_Confirm_Question_SocialAccount;

        /// <summary>
        /// Null rather than an empty string when no password is required.
        /// </summary>
        public string PasswordHint => IsPasswordRequiredToOrderCancel ?
                                          AppStrings.TripCancellation_2ndScreen_Confirm_PasswordHint :
                                          null;

        #endregion

        #region Forth block

        public string WarningHeader => AppStrings.TripCancellation_2ndScreen_Warning_Header;

        public string WarningMessage => AppStrings.TripCancellation_2ndScreen_Warning_Message;

        #endregion

        public string CancelTripBtnText => IsVoidEligible
                                               ? AppStrings.TripCancellation_2ndScreen_VoidBtn_Text
                                               : AppStrings.TripCancellation_2ndScreen_CancelBtn_Text;

        public string LoaderText => IsVoidEligible
                                        ? AppStrings.CancellationScreen_VoidLoaderText
                                        : AppStrings.CancellationScreen_CancelLoaderText;

        public TripCancellationScreenViewModel(IOrderManager orderManager,
                                               IOrderCancellationManager orderCancellationManager,
                                               IAuthenticationManager authManager)
        {
            _orderManager = orderManager;
            _orderCancellationManager = orderCancellationManager;
            _authManager = authManager;
        }

        public override void ViewCreated()
        {
            base.ViewCreated();
            // Init must run before any text property is read, because those properties depend on
            // Order and Penalty.
            Init(NavigationParameter.OrderId);
        }

        /// <summary>
        /// The start event is tracked before the request. A false result sends an email report and
        /// tracks could_not_cancel. A network failure only tracks an exception-type failure and
        /// sends no email. A DormevelException is classified by HandleDormevelException, which for
        /// a social-registration error may throw an invalid-password exception in place of the
        /// original. Any other exception is reported by email, tracked, logged and rethrown.
        /// </summary>
        public async Task<bool> CancelOrder(string password = null)
        {
            TrackCancelTrip();
            try
            {
                var success = await _orderCancellationManager.Cancel(OrderId, password);
                if (success)
                {
                    TrackCancelSuccess();
                }
                else
                {
                    HandleCancellationFalseResponse();
                }

                return success;
            }
            catch (DormevelException ex)
            {
                Logger.Error(nameof(CancelOrder), ex.Message);
                HandleDormevelException(ex);
                throw;
            }
            catch (NetworkException)
            {
                TrackCancelTripFailed(true);
                throw;
            }
            catch (Exception ex)
            {
                HandleCancellationException(ex?.Message ?? UnknownReason);
                Logger.Error(nameof(CancelOrder), ex.Message, ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the manager's answer without storing it. IsVoidEligible is not updated here.
        /// </summary>
        public Task<bool> CheckVoidEligibility() => _orderCancellationManager.CheckVoidEligibility(OrderId);

        /// <summary>
        /// Follows the same outcome handling as CancelOrder, but stores the full response in
        /// VoidResult and returns its CancelSucceeded flag.
        /// </summary>
        public async Task<bool> VoidAndCancel(string password)
        {
            TrackCancelTrip();

            try
            {
                // ConfigureAwait(false) means the tracking and error handling after this await may
                // run off the calling context.
                VoidResult = await _orderCancellationManager.VoidAndCancel(OrderId, password).ConfigureAwait(false);
                if (VoidResult.CancelSucceeded)
                {
                    TrackCancelSuccess();
                }
                else
                {
                    HandleCancellationFalseResponse();
                }

                return VoidResult.CancelSucceeded;
            }
            catch (DormevelException dormevelException)
            {
                Logger.Error(nameof(VoidAndCancel), dormevelException.Message);
                HandleDormevelException(dormevelException);
                throw;
            }

            catch (NetworkException)
            {
                TrackCancelTripFailed(true);
                throw;
            }
            catch (Exception ex)
            {
                HandleCancellationException(ex?.Message ?? UnknownReason);
                Logger.Error(nameof(VoidAndCancel), ex.Message, ex);
                throw;
            }
        }

        /// <summary>
        /// A logged-in user is given the reset-password pattern as a one-shot on the login pattern
        /// holder before Logout is awaited. A user who is not logged in has the pattern executed
        /// directly. Failures are logged and not rethrown.
        /// </summary>
        public async Task OnAccountLocked()
        {
            try
            {
                var resetPasswordPattern = new ResetPasswordNavigation();
                if (_authManager.IsLoggedIn)
                {
                    var patternHolder = App.IoCContainer.Resolve<LoginPatternHolder>();
                    patternHolder.SetOneShotPattern(resetPasswordPattern);
                    await _authManager.Logout().ConfigureAwait(false);
                }
                else
                {
                    resetPasswordPattern.ExecutePattern();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(nameof(OnAccountLocked), ex.Message, ex);
            }
        }

        /// <summary>
        /// Builds the change-dates model at most once, and only after an order has been loaded.
        /// </summary>
        private void SetChangeDatesModel()
        {
            if (ChangeDatesModel == null && Order != null)
            {
                var tripConfidenceViewModel = new TripConfidenceViewModel(OrderId,
                                                                          App.IoCContainer
                                                                             .Resolve<IWebViewLauncher>());

                ChangeDatesModel = new ChangeTripDatesViewModel(tripConfidenceViewModel, Order, Navigator);
            }
        }

        /// <summary>
        /// Account-related errors only record an analytics failure type and send no email. Server,
        /// bad request and expired void-time errors go through HandleCancellationException, which
        /// sends the email report and tracks an exception failure. Exception types not listed get
        /// no extra handling beyond the caller's log and rethrow.
        /// </summary>
        private void HandleDormevelException(DormevelException dormevelException)
        {
            switch (dormevelException)
            {
                case DormevelInvalidPasswordModelException _:
                    TrackAccountError(GlobalConstants.AnalyticsEvents.error_type.password_invalid);
                    break;

                case DormevelAccountIsLockedException _:
                    TrackAccountError(GlobalConstants.AnalyticsEvents.error_type.account_locked);
                    break;

                // For a custom-auth user this throws a new invalid-password exception. For anyone
                // else nothing happens and the caller rethrows the original exception.
                case DormevelUserHasSocialRegistrationException _:
                    RethrowInvalidPasswordIfNeeded();
                    break;

                case DormevelInvalidEmailException _:
                    TrackAccountError(GlobalConstants.AnalyticsEvents.error_type.account_error);
                    break;

                case DormevelUserNotInGroupException _:
                    TrackAccountError(GlobalConstants.AnalyticsEvents.error_type.account_error);
                    break;

                case DormevelLoadUserInforFailedException _:
                    TrackAccountError(GlobalConstants.AnalyticsEvents.error_type.account_error);
                    break;

                case DormevelOrderAlreadyCancelledException _:
                    TrackAlreadyCancelledError();
                    break;

                case DormevelUnexpectedServerException _:
                    HandleCancellationException(dormevelException?.Message ?? UnknownReason);
                    break;

                case DormevelBadRequestException _:
                    HandleCancellationException(dormevelException?.Message ?? UnknownReason);
                    break;
                case DormevelVoidTimeExpiredException _:
                    HandleCancellationException(dormevelException?.Message ?? UnknownReason);
                    break;
            }
        }

        /// <summary>
        /// Reports with the fixed reason and tracks a non-exception failure (could_not_cancel).
        /// </summary>
        private void HandleCancellationFalseResponse()
        {
            SendEmailOnFail(FailedCancellationResponseReason);

            TrackCancelTripFailed(false);
        }

        /// <summary>
        /// Tracks the failure as an exception type, unlike HandleCancellationFalseResponse.
        /// </summary>
        private void HandleCancellationException(string reason)
        {
            SendEmailOnFail(reason);

            TrackCancelTripFailed(true);
        }

        /// <summary>
        /// Fire and forget: the task is not awaited, so the cancel call returns without waiting for
        /// the report. Errors from the report are logged only. OrderId is read when the task runs.
        /// </summary>
        private void SendEmailOnFail(string reason)
        {
            Task.Run(async () =>
                     {
                         try
                         {
                             var cancellationFaiureReport = await _orderCancellationManager
                                                                .SendEmailOnCancellationError(OrderId, reason)
                                                                .ConfigureAwait(false);
                             Logger.Info(nameof(SendEmailOnFail),
                                         $"Request to sent email for order {OrderId} failed cancellation has been sent with status {cancellationFaiureReport}");
                         }
                         catch (Exception ex)
                         {
                             Logger.Error(nameof(SendEmailOnFail), ex.Message, ex);
                         }
                     });
        }

        private void RethrowInvalidPasswordIfNeeded()
        {
            // Uses the same condition as IsPasswordRequiredToOrderCancel.
            if (_authManager.IsLoggedIn && _authManager.User.AuthType == AuthenticationMethodType.Custom)
            {
                TrackAccountError(GlobalConstants.AnalyticsEvents.error_type.password_invalid);
                Logger.Error(nameof(RethrowInvalidPasswordIfNeeded), AppStrings.Error_Password_Invalid);
                throw new DormevelInvalidPasswordModelException(AppStrings.Error_Password_Invalid);
            }
        }

        /// <summary>
        /// An unknown order id returns early. Penalty, the penalty strings and ChangeDatesModel
        /// then stay null, and the texts fall back to the refundable, no-fee variants.
        /// </summary>
        private void Init(string orderId)
        {
            OrderId = orderId;
            Order = _orderManager.Get(OrderId);
            if (Order == null)
            {
                return;
            }

            // Each step is null-conditional, so a missing air part, itinerary or passenger list
            // yields a null Penalty instead of throwing.
            Penalty = Order.Air?.AirItinerary?.Passengers?.FirstOrDefault()?.Penalty;
            CancellationPenaltiesPerPerson = GetCancellationPenaltyPerPerson();
            ChangePenaltiesPerPerson = GetChangePenaltyPerPerson();

            SetChangeDatesModel();
        }

        /// <summary>
        /// Formats the per-person cancellation amount together with the cancellation fees through
        /// an order extension. The result is null when Penalty is null.
        /// </summary>
        private string GetCancellationPenaltyPerPerson()
        {
            return Penalty?.CancelAmountPerPerson.GetPenaltyMoneyString(Penalty.CancelFees);
        }

        private string GetChangePenaltyPerPerson()
        {
            // Init calls this after the Order null check, but Penalty can still be null when the
            // itinerary or passenger list is absent, and then this returns null.
            return Penalty?.ChangeAmountPerPerson.GetPenaltyMoneyString(Penalty.ChangeFees);
        }

        /// <summary>
        /// All tracking methods catch and log their own exceptions, so an analytics failure never
        /// interrupts opening a screen or cancelling.
        /// </summary>
        public void TrackFirstScreenOpen()
        {
            try
            {
                Tracker.TrackEvent(GlobalConstants.AnalyticsEvents.CancelTripFirstScreenOpen, GetAnalyticsParams());
            }
            catch (Exception ex)
            {
                Logger.Error(nameof(TrackFirstScreenOpen), ex.Message, ex);
            }
        }

        public void TrackSecondScreenOpen()
        {
            try
            {
                Tracker.TrackEvent(GlobalConstants.AnalyticsEvents.CancelTripSecondScreenOpen, GetAnalyticsParams());
            }
            catch (Exception ex)
            {
                Logger.Error(nameof(TrackSecondScreenOpen), ex.Message, ex);
            }
        }

        /// <summary>
        /// Sent when a cancel or void request starts, before the outcome is known.
        /// </summary>
        private void TrackCancelTrip()
        {
            try
            {
                Tracker.TrackEvent(GlobalConstants.AnalyticsEvents.CancelTripLastPageTripCancelled,
                                   GetAnalyticsParams());
            }
            catch (Exception ex)
            {
                Logger.Error(nameof(TrackCancelTrip), ex.Message, ex);
            }
        }

        private void TrackCancelSuccess()
        {
            try
            {
                Tracker.TrackEvent(GlobalConstants.AnalyticsEvents.CancelTripSuccess, GetAnalyticsParams());
            }
            catch (Exception ex)
            {
                Logger.Error(nameof(TrackCancelTrip), ex.Message, ex);
            }
        }

        /// <summary>
        /// isException selects the error type: exception for thrown failures, could_not_cancel for
        /// a false response.
        /// </summary>
        private void TrackCancelTripFailed(bool isException)
        {
            try
            {
                var eventParams = GetAnalyticsParams();
                eventParams.Add(GlobalConstants.AnalyticsEvents.CancellationErrorParam,
                                isException
                                    ? GlobalConstants.AnalyticsEvents.error_type.exception.ToString()
                                    : GlobalConstants.AnalyticsEvents.error_type.could_not_cancel.ToString());
                Tracker.TrackEvent(GlobalConstants.AnalyticsEvents.CancelTripFailed, eventParams);
            }
            catch (Exception ex)
            {
                Logger.Error(nameof(TrackCancelTripFailed), ex.Message, ex);
            }
        }

        /// <summary>
        /// Shares the CancelTripFailed event with other failures but carries the given account
        /// error type as its error parameter.
        /// </summary>
        private void TrackAccountError(GlobalConstants.AnalyticsEvents.error_type errorType)
        {
            try
            {
                var eventParams = GetAnalyticsParams();
                eventParams.Add(GlobalConstants.AnalyticsEvents.CancellationErrorParam, errorType.ToString());
                Tracker.TrackEvent(GlobalConstants.AnalyticsEvents.CancelTripFailed, eventParams);
            }
            catch (Exception ex)
            {
                Logger.Error(nameof(TrackCancelTripFailed), ex.Message, ex);
            }
        }

        /// <summary>
        /// Records an order that was already cancelled as not_cancellable_from_the_start.
        /// </summary>
        private void TrackAlreadyCancelledError()
        {
            try
            {
                var eventParams = GetAnalyticsParams();
                eventParams.Add(GlobalConstants.AnalyticsEvents.CancellationErrorParam,
                                GlobalConstants.AnalyticsEvents.error_type.not_cancellable_from_the_start.ToString());
                Tracker.TrackEvent(GlobalConstants.AnalyticsEvents.CancelTripFailed, eventParams);
            }
            catch (Exception ex)
            {
                Logger.Error(nameof(TrackAlreadyCancelledError), ex.Message, ex);
            }
        }

        /// <summary>
        /// A new dictionary is created on each call, so the Add calls made by the failure trackers
        /// never leak into other events.
        /// </summary>
        private Dictionary<string, string> GetAnalyticsParams()
        {
            return new Dictionary<string, string>
                   {
                       {GlobalConstants.AnalyticsEvents.CancellationTypeParam, GetCancellationType()}
                   };
        }

        /// <summary>
        /// Void eligibility takes precedence; otherwise the type follows IsRefundable, which is
        /// true for a missing penalty.
        /// </summary>
        private string GetCancellationType()
        {
            if (IsVoidEligible)
            {
                return GlobalConstants.AnalyticsEvents.cancellation_type.void_eligible.ToString();
            }

            return IsRefundable
                       ? GlobalConstants.AnalyticsEvents.cancellation_type.refundable.ToString()
                       : GlobalConstants.AnalyticsEvents.cancellation_type.non_refundable.ToString();
        }

        /// <summary>
        /// Without a positive change fee this uses the non-changeable text. Otherwise it formats
        /// the changeable text with the change fee and an empty second argument. A waiver line
        /// follows after an HTML break when applicable. Example: fee present and waiver applicable
        /// gives changeable text + "&lt;br&gt;" + waiver text.
        /// </summary>
        private string GetFirstOptionText()
        {
            var builder = new StringBuilder(string.Empty);

            if (IsChangePenaltiesPerPersonEmpty)
            {
                builder.Append(AppStrings.TripCancellation_1stScreen__OtherOptions_1st_Non_changeable_tickets);
            }
            else
            {
                builder.AppendFormat(AppStrings.TripCancellation_1stScreen__OtherOptions_1st_Changeable_tickets,
                                     ChangePenaltiesPerPerson,
                                     string.Empty);
            }

            if (IsWaiverOptionVisible)
            {
                builder.Append(
                    "<br>");
                builder.Append(AppStrings.TripCancellation_1stScreen__OtherOptions_WaiverFee);
            }

            return builder.ToString();
        }
    }
}
