/*
 * Drives the reservation itinerary details screen. InitData checks the navigation parameter, loads
 * the reservation by its code on a background task, stores the returned translator and its cache
 * key, and fills the price and short-info properties through TranslateResult. Continuing runs the
 * base warning check, then goes to checkout either directly or after sign-in. Fare rules and
 * favorites reuse the ReservationCacheKey from the load, so they depend on InitData having
 * finished. Each user action and state change is also reported through IReservationAnalytics and
 * its shared offer analytics.
 */
using Dormevel.Mobile.Core.AL.Notifications.Contracts;
using Dormevel.Mobile.Core.AL.Notifications;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Analytics;
using System;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FavoriteItineraryDetails;
using Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils.Extentions;
using Newtonsoft.Json;
using static Dormevel.Mobile.Core.GlobalConstants.AnalyticsEvents;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.ReservationItineraryDetails
{
    public class ReservationItineraryDetailsViewModel : BaseItineraryDetailsViewModel<ConfidenceViewModel, ReservationItineraryDetailsNavigationParameter, ReservationItineraryDetailsTranslator>
    {
        /// <summary>
        /// Tag for log entries written by this view model.
        /// </summary>
        private const string _caller = nameof(ReservationItineraryDetailsViewModel);
        /// <summary>
        /// Passed with each offer analytics call so the events are filed under reservation details.
        /// </summary>
        private const ItineraryDetailsType _itineraryDetailsType = ItineraryDetailsType.reservation;

        private readonly ILocalNotificationManager _localNotificationManager;
        private readonly IReservationAnalytics _analyticTracker;
        private readonly IReservationItineraryDetailsManager _reservationManager;

        private ReservedItineraryNavigationPattern _itnyStateNavigation;

        protected override FlowType FlowType => FlowType.Regular;
        protected override Confidence.screen_type ConfidenceScreenType => Confidence.screen_type.reservation_details;
        protected override analytics_screen_source AnalyticsScreenSource => analytics_screen_source.reservation_details;
        public override checkout_source Source => checkout_source.purchase_reminder;

        public ItnyInfoViewModel ItnyShortInfo { get; private set; }
        public string PriceTotalTitleText { get; private set; }
        public string PriceTotalValueText { get; private set; }

        /// <summary>
        /// True only when the price breakdown counts more than one passenger; the total labels are
        /// filled only in that case.
        /// </summary>
        public bool ShowTotalPrice { get; private set; }
        public string PriceValueText { get; private set; }

        public string ProceedButtonTitle { get; private set; }

        public ReservationItineraryDetailsViewModel(
            IReservationItineraryDetailsManager reservationManager,
            IItineraryFavoritesManager itineraryFavoritesManager,
            ILocalNotificationManager localNotificationManager,
            IReservationAnalytics reservationAnalytics) : base(itineraryFavoritesManager)
        {
            _reservationManager = reservationManager;
            _localNotificationManager = localNotificationManager;
            _analyticTracker = reservationAnalytics;

            ProceedButtonTitle = AppStrings.OfferDetails_ContinueBtnTitle;
        }

        public void ProceedButtonClick()
        {
            // Analytics is sent once the warning check has started; BannerViewModel.Visible is
            // passed as whether confidence applies.
            CheckWarningsAndProceed();
            _analyticTracker.OnContinueSelected(ValueTag, BannerViewModel.Visible);
        }

        public override void ShowPriceBreakdown()
        {
            base.ShowPriceBreakdown();
            _analyticTracker.OfferAnalytics.OnPriceBreakdownOpened(PriceBreakdown, FlowType, _itineraryDetailsType);
        }

        public override async void NavigateToFareRules()
        {
            // Analytics is tracked only when the helper reports that the screen opened; the cache
            // key comes from the last InitData load.
            var fareRulesOpened = await NavigateToSearchResultsFareRules(ReservationCacheKey, Translator.GetItineraryHash());
            if (fareRulesOpened)
            {
                _analyticTracker.OfferAnalytics.OnFareRulesOpened(FlowType, _itineraryDetailsType);
            }
        }

        public override async Task OnFavoriteClick()
        {
            // Uses the cache key and itinerary id from the loaded DTO; the click is tracked only
            // when the favorite state actually switched.
            var favoriteTagSwitched = await ToggleFavorite(ReservationCacheKey, Translator.OfferDetailsDTO.ItineraryId);
            if (favoriteTagSwitched)
            {
                _analyticTracker.OfferAnalytics.OnFavoriteButtonClicked(IsFavoriteItinerary, Favorites.source.reservation_details);
            }
        }

        public override void InitData()
        {
            // The parameter check runs on the calling thread, and everything else runs in Task.Run
            // so the network request does not block that thread.
            CheckNavigationParameter();
            
            Task.Run(async () =>
            {
                try
                {
                    IsLoading = true;

                    // The title fields are reset before the request, so while loading the title is
                    // built from the UNDEFINED type with no alternative dates.
                    IsAlternativeDates = false;
                    ItineraryType = AirItineraryTypeNativeApiResponse.UNDEFINED;
                    ScreenTitle = ItineraryType.GetItineraryTypeTitle(IsAlternativeDates).ToUpper();

                    var offerDetailsDTO = await _reservationManager.GetReservationDetails(NavigationParameter.ReservationCode).ConfigureAwait(false);
                    Translator = offerDetailsDTO;

                    // The cache key is read right after the translator is set and before
                    // validation, so it is already in place even when CanProceed ends the load.
                    ReservationCacheKey = Translator.ReservationCacheKey;

                    // When the response is invalid or sold out, the load ends here: IsDataReady
                    // stays false and the open event is not tracked, but the finally block still
                    // runs.
                    if (!CanProceed(Translator.OfferDetailsDTO))
                    {
                        return;
                    }

                    // The warnings flag is reset before TranslateResult, so each load starts with
                    // no warning marked as shown.
                    await InitShownWarningsState();

                    TranslateResult();

                    IsDataReady = true;

                    // Tracked only after a successful load; ReservationAnalytics sends this event
                    // at most once per instance.
                    _analyticTracker.OnReservationDetailsOpened();
                }
                catch (Exception e)
                {
                    HandleInitDataException(e);
                }
                finally
                {
                    // Published on every path (success, early return or exception), so listeners
                    // always learn that the load has ended.
                    EventHub.Publish(new ReservationItineraryDetailsObtained());

                    if (IsLoading)
                    {
                        IsLoading = false;
                    }
                }
            });
        }

        /// <summary>
        /// Logs the error, then shows a dialog that navigates back when dismissed. Network errors
        /// show their own message under the network title; any other error gets the generic
        /// something-went-wrong dialog.
        /// </summary>
        private void HandleInitDataException(Exception ex)
        {
            Logger.Error(_caller, ex.Message, ex);

            if (ex is NetworkException)
            {
                AlertHelper.ShowOkDialog(ex.Message, AppStrings.Error_Network_Issue_Title, AppStrings.Message_Ok, HandleInitError);
            }
            else
            {
                ShowSomethingWentWrong(HandleInitError, ex);
            }
        }

        protected override void TranslateResult()
        {
            base.TranslateResult();

            var priceBreakdownModel = PriceBreakdown;

            // Example: 2 adults and 1 child give TotalPassengersCount 3, so ShowTotalPrice is true
            // and both the per-adult and total labels are filled. A single adult shows only the
            // per-adult price and leaves the total labels unset.
            if (PriceBreakdownExists)
            {
                ShowTotalPrice = priceBreakdownModel.TotalPassengersCount > 1;

                PriceValueText = priceBreakdownModel.PerAdultAmount.ToMoneyString(priceBreakdownModel.CurrencyISOCode, true, true);
                if (ShowTotalPrice)
                {
                    SetupTotalPriceLabels(priceBreakdownModel);
                }
            }

            // Without a breakdown the short info is built for 0 passengers. RaisePropertyChanged
            // is needed because the auto-property's private setter raises no notification.
            var paxCount = PriceBreakdownExists ? PriceBreakdown.TotalPassengersCount : 0;
            ItnyShortInfo = TranslateItnyShortInfo(paxCount);
            RaisePropertyChanged(() => ItnyShortInfo);
        }

        protected override void ShowPendingWarning(WarningDialogContent warningDialogContent)
        {
            base.ShowPendingWarning(warningDialogContent);
            _analyticTracker.OfferAnalytics.OnWarning(warningDialogContent, FlowType, _itineraryDetailsType);
        }

        protected override void SetWarningsAsShown()
        {
            // A single flag stands for all warnings: any shown warning marks them all as shown,
            // and InitShownWarningsState clears it on each load.
            IsAnyWarningShown = true;
        }

        protected override Task InitShownWarningsState()
        {
            IsAnyWarningShown = false;
            return Task.CompletedTask;
        }

        protected override void ContinueAfterWarning()
        {
            // Signed-out users go to auth first, and UserAuthenticated then continues to checkout,
            // so both paths end in GoToCheckout.
            if (!AuthManager.IsLoggedIn)
            {
                ProceedToAuth();
                return;
            }

            GoToCheckout();
        }

        protected override void PrepareErrorNavigationPattern(AirItineraryResponseBase itnyDto)
        {
            // The navigation pattern is chosen from the itinerary's State and executed straight
            // away.
            _itnyStateNavigation = new ReservedItineraryNavigationPattern(itnyDto.State);

            _itnyStateNavigation.ExecutePattern();
        }

        protected override void ProceedToAuth()
        {
            base.ProceedToAuth();
            _analyticTracker.OfferAnalytics.OnSigninRequired(FlowType, _itineraryDetailsType);
        }

        /// <summary>
        /// Sealed, so subclasses cannot change the post-sign-in path; checkout starts before the
        /// sign-in completion is tracked.
        /// </summary>
        protected sealed override void UserAuthenticated()
        {
            base.UserAuthenticated();

            GoToCheckout();
            _analyticTracker.OfferAnalytics.OnSigninCompleted(FlowType, _itineraryDetailsType);
        }

        /// <summary>
        /// Validates NavigationParameter. On failure it logs, then shows an error dialog that
        /// navigates back when closed.
        /// </summary>
        private void CheckNavigationParameter()
        {
            void ParameterErrorHandler(string log)
            {
                Logger.Error(this, log);
                ShowSomethingWentWrong(NavigateBack);
            }

            var parameter = NavigationParameter;

            if (parameter == null)
            {
				ParameterErrorHandler($"Navigation parameter is null. Navigating back");
				// Returning here keeps the ReservationCode check from dereferencing a null
				// parameter.
				return;
			}
			
            if (string.IsNullOrEmpty(parameter.ReservationCode))
            {
				ParameterErrorHandler($"ReservationCode is null or empty. Navigating back");
			}
        }

        /// <summary>
        /// Child and infant counts are read only when their flags are set, and 0 is passed
        /// otherwise. For example, 2 adults and 1 infant pass (2, 0, 1).
        /// </summary>
        private void SetupTotalPriceLabels(PriceBreakdownViewModel priceBreakdownModel)
        {
            PriceTotalTitleText = GetTotalLabelWithPaxInfo(
                priceBreakdownModel.Adults.PassengersCount,
                priceBreakdownModel.IsChildren ? priceBreakdownModel.Children.PassengersCount : 0,
                priceBreakdownModel.IsInfants ? priceBreakdownModel.Infants.PassengersCount : 0);

            PriceTotalValueText = priceBreakdownModel.TotalAmount.ToMoneyString(priceBreakdownModel.CurrencyISOCode, true, true);
        }

        private void HandleInitError()
        {
            NavigateBack();
        }

        private void SchedulePurchaseReminderNotification()
        {
            var payload = NavigationParameter.Payload;
            if (payload == null)
            {
                Logger.Error(_caller, $"Cannot schedule PR notification: Payload is null");
                return;
            }

            var (purchaseReminderPayload, errorMessage) = PurchaseReminderPayload.FromPayload(payload);

            if (purchaseReminderPayload == null)
            {
                Logger.Error(_caller, $"{errorMessage} couldn't be parsed from payload");
                return;
            }

            var message = string.Format(
                purchaseReminderPayload.IsMultiPax
                    ? AppStrings.LocalNotification_PurchaseReminder_Message_MultiPax
                    : AppStrings.LocalNotification_PurchaseReminder_Message_SinglePax,
                purchaseReminderPayload.Origin,
                purchaseReminderPayload.Destination,
                purchaseReminderPayload.TripDates,
                purchaseReminderPayload.PricePerPerson);

            _localNotificationManager.AddLocalNotification(new LocalNotificationModel
            {
                Title = AppStrings.LocalNotification_PurchaseReminder_Title,
                Message = message,
                NotificationType = LocalNotificationTypeEnum.PurchaseReminder,
                FireDateUtc = System.DateTime.UtcNow.AddSeconds(1),
                Data = JsonConvert.SerializeObject(payload)
            });
        }

        /// <summary>
        /// Returns false for responses that IsResponseValid rejects, and for sold-out itineraries
        /// after showing their errors; any other state passes.
        /// </summary>
        private bool CanProceed(AirItineraryResponseBase responseBase)
        {
            if (!IsResponseValid(responseBase))
            {
                return false;
            }

            if (responseBase.State == AirItineraryState.SoldOut)
            {
                ShowItnyErrors(Translator.OfferDetailsDTO);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Re-runs translation on the current Translator without a new request and republishes the
        /// obtained event; errors are only logged.
        /// </summary>
        protected override void ReloadDataAndScreen()
        {
            try
            {
                TranslateResult();
                EventHub.Publish(new ReservationItineraryDetailsObtained());
            }
            catch (Exception ex)
            {
                Logger.Error(_caller, ex.Message, ex);
            }
        }

        /// <summary>
        /// The entry rules banner is always hidden on this screen.
        /// </summary>
        protected override void InitEntryRulesBanner()
        {
            EntryRulesModel = new EntryRulesBannerViewModel
            {
                Visible = false
            };
        }
    }
}
