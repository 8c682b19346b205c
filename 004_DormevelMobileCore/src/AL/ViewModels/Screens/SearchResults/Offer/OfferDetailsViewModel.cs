/*
 * Drives the screen for one offer. InitData reads the cache key and offer id from the navigation
 * parameter and fetches the offer on a background task. It then turns the offer into footer and
 * banner state and starts a separate background repricing check. Continue runs the base warning
 * check, whose continuation checks login and calls ContinueWithOffer. That call either stores the
 * reservation cache key and goes to checkout, or retranslates the returned state and shows its
 * errors. Baggage updates arrive through the event hub between ViewCreated and ViewDestroy, and
 * OfferDetailsResultObtained is published after every load, reload or baggage update.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchFlights;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Extentions;
using Dormevel.Mobile.Core.Utils.WebClient;
using Dormevel.Mobile.Core.Resources;
using AppStrings = Dormevel.Mobile.Core.Resources.AppStrings;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Analytics;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails.Messages;
using GlobalConstants = Dormevel.Mobile.Core.GlobalConstants;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer
{
    /// <summary>
    /// Abstract; subclasses fix the navigation parameter type and may override favorite button
    /// visibility, tutorial setup and the back navigation used after the itinerary was altered.
    /// </summary>
    public abstract class OfferDetailsViewModel<TNavParam> : BaseItineraryDetailsViewModel<OfferConfidenceBannerViewModel, TNavParam, OfferDetailsTranslator>,
        ISubscriber<OfferDetailsBaggageUpdated>
        where TNavParam : SearchResultDetailsNavigationParameters
    {
        private const GlobalConstants.AnalyticsEvents.ItineraryDetailsType _analyticsScreen = GlobalConstants.AnalyticsEvents.ItineraryDetailsType.offer;

        /// <summary>
        /// Read from the analytics singleton on each access rather than stored.
        /// </summary>
        private OfferDetailsAnalytics _analyticTracker => OfferDetailsAnalytics.Instance;

        private readonly IOfferDetailsManager _flightDetailsManager;
        private IOneShotActionManager _oneShotActionManager;

        /// <summary>
        /// Resolved from the IoC container on first use and cached in the backing field afterwards.
        /// </summary>
        private IOneShotActionManager OneShotActionManager => _oneShotActionManager ?? (_oneShotActionManager = App.IoCContainer.Resolve<IOneShotActionManager>());

        /// <summary>
        /// Both set by ExtractNavigationParameter before any manager call; they key every request
        /// this class makes.
        /// </summary>
        private string _cacheKey;
        /// <summary>
        /// Replaced by the response's ItineraryId when ContinueWithOffer returns a non-OK state, so
        /// later requests use the new id.
        /// </summary>
        private string _offerId;

        protected readonly ISearchWizard _searchWizard;
        private readonly string _caller = nameof(OfferDetailsViewModel<TNavParam>);

        /// <summary>
        /// Set as soon as Continue is pressed; a repricing result that arrives afterwards is then
        /// discarded.
        /// </summary>
        private bool _checkoutStarted;
        private SearchStateNavigation _itnyStateNavigation;

        /// <summary>
        /// Set when an error option that allows proceeding is chosen; NavigateBack then returns to
        /// search results instead of the previous screen.
        /// </summary>
        protected bool _isItineraryWasAltered;

        public override GlobalConstants.AnalyticsEvents.checkout_source Source => GlobalConstants.AnalyticsEvents.checkout_source.offer_details;
        /// <summary>
        /// Falls back to Regular when no navigation parameter is set yet.
        /// </summary>
        protected override FlowType FlowType => ((SearchResultDetailsNavigationParameters)NavigationParameter)?.InputFlow ?? FlowType.Regular;

        protected override GlobalConstants.AnalyticsEvents.Confidence.screen_type ConfidenceScreenType => GlobalConstants.AnalyticsEvents.Confidence.screen_type.offer_details;
        protected override GlobalConstants.AnalyticsEvents.analytics_screen_source AnalyticsScreenSource => GlobalConstants.AnalyticsEvents.analytics_screen_source.offer_details;
        public string ContinueButtonTitle => AppStrings.OfferDetails_ContinueBtnTitle;

        /// <summary>
        /// A counter rather than a bool, so overlapping busy sources nest. For example, setting
        /// true twice and false once leaves it at 1, and the button still reads busy.
        /// </summary>
        private int _isContinueButtonBusy;

        public bool IsContinueButtonBusy
        {
            get
            {
                return _isContinueButtonBusy > 0;
            }

            set
            {
                if (value)
                {
                    _isContinueButtonBusy++;
                }
                else
                {
                    _isContinueButtonBusy--;
                }

                // Runs on every set, even when the visible value is unchanged, so the banners are
                // re-synced each time.
                OnContinueButtonBusyChanged();
            }
        }

        public string FooterTopLabelText { get; private set; }

        public string FooterAverageWithCountText { get; private set; }

        public string FooterTotalPriceLabelText { get; private set; }

        public bool ShowFavoritesTutorial { get; protected set; }
        public string FavoritesTutorialDescription { get; private set; }

        public virtual bool ShowFavoriteButton => true;

        protected OfferDetailsViewModel(IOfferDetailsManager flightDetailsManager, ISearchWizard searchWizard, IItineraryFavoritesManager favoritesManager) : base(favoritesManager)
        {
            _flightDetailsManager = flightDetailsManager;
            _searchWizard = searchWizard;
        }

        public override void ViewCreated()
        {
            base.ViewCreated();
            // Paired with the unsubscribe in ViewDestroy so that only a live view receives baggage
            // updates.
            EventHub.Subscribe<OfferDetailsBaggageUpdated>(this);
        }

        public override void ViewDestroy()
        {
            base.ViewDestroy();
            EventHub.Unsubscribe(this);
        }

        public void OnContinueButtonSelected()
        {
            // Set before the warning check starts so an in-flight repricing cannot overwrite the
            // offer during checkout.
            _checkoutStarted = true;
            CheckWarningsAndProceed();

            _analyticTracker.OnContinueSelected((SearchResultDetailsNavigationParameters)NavigationParameter, ValueTag,
                BannerViewModel.Visible, _searchWizard.GetSearchModel().Flights.TripType, NavigationParameter.InputFlow);
        }

        public override void ShowPriceBreakdown()
        {
            base.ShowPriceBreakdown();
            _analyticTracker.OnPriceBreakdownOpened(PriceBreakdown, NavigationParameter.InputFlow, GlobalConstants.AnalyticsEvents.ItineraryDetailsType.offer);
        }

        public override async Task OnFavoriteClick()
        {
            // Analytics is logged only when ToggleFavorite returns true.
            bool isFavorite = await ToggleFavorite(_cacheKey, _offerId);
            if (isFavorite)
            {
                _analyticTracker.OnFavoriteButtonClicked(IsFavoriteItinerary, GlobalConstants.AnalyticsEvents.Favorites.source.offer_details);
            }
        }

        public override async void NavigateToFareRules()
        {
            // Analytics is logged only when navigation to the fare rules succeeded.
            var success = await NavigateToSearchResultsFareRules(_cacheKey, Translator.GetItineraryHash());
            if (success)
            {
                _analyticTracker.OnFareRulesOpened(NavigationParameter.InputFlow, GlobalConstants.AnalyticsEvents.ItineraryDetailsType.offer);
            }

        }

        public void HandleEvent(OfferDetailsBaggageUpdated message)
        {
            // Ignores updates that arrive before the offer has been loaded into a Translator.
            if (message == null || Translator == null)
                return;

            try
            {
                // The new response replaces the translator's data, and TranslateResult rebuilds
                // the screen and footer from it; failures are logged and swallowed.
                Translator.TranslateFromDto(message.AirItineraryResponse, NavigationParameter.InputFlow, GlobalConstants.AnalyticsEvents.ItineraryDetailsType.offer);
                TranslateResult();
                EventHub.Publish(new OfferDetailsResultObtained
                {

                });
            }
            catch (Exception e)
            {
                Logger.Error(_caller, e.Message, e);
            }
        }

        /// <summary>
        /// Confirming marks the one-shot action done, while dismissing sets the skipped flag;
        /// InitFavoritesTutorial checks both, so either choice stops the tutorial from showing
        /// again.
        /// </summary>
        public void SetFavoritesTutorialAsShown(bool tutorialConfirmed)
        {
            if (tutorialConfirmed)
            {
                OneShotActionManager.SetActionAsDone(OneShotActionType.OfferDetailsFavoritesTutorial);
                _analyticTracker.OnFavoriteTutorialGotIt();
            }
            else
            {
                FavoritesManager.TutorialShownAndSkipped = true;
                _analyticTracker.OnFavoriteTutorialDismissed();
            }

            ShowFavoritesTutorial = false;
        }

        public override void InitData()
        {
            // The whole load runs off the calling thread, and every exception is handled inside,
            // so nothing escapes the task.
            Task.Run(async () =>
            {
                try
                {
                    IsLoading = true;

                    // Throws when the cache key or id is missing, which lands in the generic catch
                    // and shows the error with NavigateBack as its action.
                    ExtractNavigationParameter();
                    ScreenTitle = NavigationParameter.ItineraryType.GetItineraryTypeTitle(NavigationParameter.IsAlternativeDateItinerary).ToUpper();

                    Translator = await _flightDetailsManager.GetOfferDetails(
                        _cacheKey, _offerId, NavigationParameter.InputFlow,
                        RequestPriority.UserInitiated).ConfigureAwait(false);

                    // When the response is not valid, none of the steps below run, but the finally
                    // block still publishes the result event.
                    if (IsResponseValid(Translator.OfferDetailsDTO))
                    {
                        // Loads whether warnings were already shown for this itinerary hash before
                        // the result is translated.
                        await InitShownWarningsState();
                        TranslateResult();
                        IsDataReady = true;

                        // Repricing starts only once data is ready, and it runs in its own
                        // background task, so the screen does not wait for it.
                        GetOfferRepricingInfo();
                        InitFavoritesTutorial();

                        _analyticTracker.OnOpenOfferDetails((SearchResultDetailsNavigationParameters)NavigationParameter, ValueTag,
                            BannerViewModel.Visible, _searchWizard.GetSearchModel().Flights.TripType, NavigationParameter.InputFlow);
                    }
                }
                catch (NetworkException coneEx)
                {
                    Logger.Error(_caller, coneEx.Message, coneEx);

                    // On a network failure the screen is left first, and then the alert is shown.
                    NavigateBack();
                    AlertHelper.ShowOkDialog(coneEx.Message, AppStrings.Error_Network_Issue_Title, AppStrings.Message_Ok);
                }
                catch (Exception e)
                {
                    Logger.Error(_caller, e.Message, e);
                    ShowSomethingWentWrong(NavigateBack, e);
                }
                finally
                {
                    // Publishes on success, on an invalid response and on failure alike, so
                    // listeners always learn that loading ended.
                    if (IsLoading)
                    {
                        IsLoading = false;
                    }

                    EventHub.Publish(new OfferDetailsResultObtained());
                }
            });
        }

        protected override void TranslateResult()
        {
            base.TranslateResult();
            // The footer reads PriceBreakdown, so it is rebuilt after the base translation
            // refreshes it.
            InitPriceFooter();
        }

        protected virtual void InitFavoritesTutorial()
        {
            // Shown only when the tutorial was neither confirmed nor skipped before.
            ShowFavoritesTutorial = !OneShotActionManager.GetIsDone(OneShotActionType.OfferDetailsFavoritesTutorial)
                                    && !FavoritesManager.TutorialShownAndSkipped;

            FavoritesTutorialDescription = AppStrings.OfferDetails_FavoriteTutorial_UnfavoriteState;
        }

        private void GetOfferRepricingInfo()
        {
            // Skipped when no offer is loaded or the offer is already repriced.
            if (Translator == null || Translator.IsRepriced)
                return;

            Task.Run(async () =>
            {
                try
                {
                    var repriceInfo = await _flightDetailsManager.GetRepricingResult(_cacheKey, _offerId, Translator.GetItineraryHash(), RequestPriority.UserInitiated).ConfigureAwait(false);

                    if (repriceInfo == null)
                        return;

                    // Checked after the await, because Continue may have been pressed while the
                    // request was running.
                    if (_checkoutStarted)
                        return;

                    if (!IsResponseValid(repriceInfo))
                        return;

                    // Only a repricing state updates the translator, notifies search results,
                    // shows the errors and logs analytics; any other state is ignored.
                    if (repriceInfo.State.IsThisRepricing())
                    {
                        Translator.TranslateFromDto(repriceInfo, NavigationParameter.InputFlow, GlobalConstants.AnalyticsEvents.ItineraryDetailsType.offer);
                        RequestSearchResultUpdate(repriceInfo);
                        ShowItnyErrors(repriceInfo);
                        _analyticTracker.OnRepricingError(repriceInfo, NavigationParameter.InputFlow);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(_caller, e.Message, e);
                }
            });
        }

        private void ExtractNavigationParameter()
        {
            // Both the cache key and the itinerary id must be non-empty.
            if (NavigationParameter == null || string.IsNullOrEmpty(NavigationParameter.CacheKey) ||
                string.IsNullOrEmpty(NavigationParameter.ItitneraryID))
                throw new DormevelException("Couldn't retrieve itinerary Id from navigation parameters");

            _cacheKey = NavigationParameter.CacheKey;
            _offerId = NavigationParameter.ItitneraryID;
            ItineraryType = NavigationParameter.ItineraryType;
            IsAlternativeDates = NavigationParameter.IsAlternativeDateItinerary;
        }

        private void InitPriceFooter()
        {
            // Without a breakdown, all three footer texts are cleared so no stale price remains.
            if (!PriceBreakdownExists)
            {
                FooterTopLabelText = string.Empty;
                FooterAverageWithCountText = string.Empty;
                FooterTotalPriceLabelText = string.Empty;
                return;
            }

            FooterAverageWithCountText = PriceBreakdown.PerPersonDescriptionText;

            // For three passengers the top line shows the per-adult amount, and the bottom line
            // shows the total label followed by the formatted total. For one passenger the total
            // moves to the top line, and the bottom line keeps only the label.
            if (PriceBreakdown.TotalPassengersCount > 1)
            {
                FooterTopLabelText = PriceBreakdown.PerAdultAmount.ToMoneyString(PriceBreakdown.CurrencyISOCode, true, true);
                FooterTotalPriceLabelText = $"{PriceBreakdown.TotalAmountLabelText} {PriceBreakdown.TotalAmount.ToMoneyString(PriceBreakdown.CurrencyISOCode, true, true)}";
            }
            else
            {
                FooterTopLabelText = PriceBreakdown.TotalAmount.ToMoneyString(PriceBreakdown.CurrencyISOCode, true, true);
                FooterTotalPriceLabelText = PriceBreakdown.TotalAmountLabelText;
            }
        }

        private void OnContinueButtonBusyChanged()
        {
            RaisePropertyChanged(() => IsContinueButtonBusy);
            // Banners are clickable only while the Continue button is not busy.
            SetupBannersClickability(!IsContinueButtonBusy);
        }

        private void SetupBannersClickability(bool enabled)
        {
            BannerViewModel.Enabled = enabled;
            EntryRulesModel.Enabled = enabled;
        }

        protected override async Task InitShownWarningsState()
        {
            try
            {
                // On failure the error is logged and IsAnyWarningShown keeps its previous value.
                var isWarningsShown = await _flightDetailsManager.IsWarningsShown(_cacheKey, Translator.GetItineraryHash()).ConfigureAwait(false);
                IsAnyWarningShown = isWarningsShown;
            }
            catch (Exception e)
            {
                Logger.Error($"{_caller}.{nameof(InitShownWarningsState)}", e.Message, e);
            }
        }

        /// <summary>
        /// Once the flag is true, this returns early. The flag is set even when persisting fails,
        /// so the call is not retried while this view model lives.
        /// </summary>
        protected override async void SetWarningsAsShown()
        {
            if (IsAnyWarningShown)
                return;

            try
            {
                await _flightDetailsManager.SetWarningsShown(_cacheKey, Translator.GetItineraryHash()).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Logger.Error($"{_caller}.{nameof(SetWarningsAsShown)}", e.Message, e);
            }

            IsAnyWarningShown = true;
        }

        protected override void ShowPendingWarning(WarningDialogContent warningDialogContent)
        {
            base.ShowPendingWarning(warningDialogContent);
            _analyticTracker.OnWarning(warningDialogContent, NavigationParameter.InputFlow, GlobalConstants.AnalyticsEvents.ItineraryDetailsType.offer);
        }

        protected override void ContinueAfterWarning()
        {
            // Reached once warnings are accepted; it goes on to the login check and the continue
            // request.
            CheckErrorsAndProceed();
        }

        private void CheckErrorsAndProceed()
        {
            // A user who is not signed in is sent to auth, and UserAuthenticated re-enters this
            // method afterwards.
            if (!AuthManager.IsLoggedIn)
            {
                ProceedToAuth();
                return;
            }

            Task.Run(async () =>
            {
                try
                {
                    // Cleared before the request so that a key from an earlier attempt never
                    // reaches checkout.
                    ReservationCacheKey = string.Empty;
                    // Raised here and lowered in the finally block, so each attempt adds and
                    // removes exactly one from the busy count.
                    IsContinueButtonBusy = true;

                    var isConnectionAvailable = await ConnectionHelper.CheckIsApiReachableWithAlarm(LoaderOption.WithoutLoader);

                    // Returning here still runs the finally block, which releases the busy state.
                    if (!isConnectionAvailable)
                    {
                        return;
                    }

                    var response = await _flightDetailsManager.ContinueWithOffer(_cacheKey, Translator.GetItineraryHash(),
                        Translator.Signature, RequestPriority.Background).ConfigureAwait(false);

                    if (!IsResponseValid(response))
                        return;

                    // Only an OK state stores the reservation key and goes to checkout.
                    if(response.State == AirItineraryState.OK)
                    {
                        ReservationCacheKey = response.ReservationCacheKey;
                        GoToCheckout();
                        return;
                    }
                    
                    // For any other state, the search results update still carries the old offer
                    // id, because _offerId is replaced only after that call.
                    Translator.TranslateFromDto(response, NavigationParameter.InputFlow, GlobalConstants.AnalyticsEvents.ItineraryDetailsType.offer);
                    RequestSearchResultUpdate(response);
                    _offerId = response.ItineraryId;
                    ShowItnyErrors(response);
                    _analyticTracker.OnContinueError(response, NavigationParameter.InputFlow);                    
                }
                catch (NetworkException coneEx)
                {
                    Logger.Error(_caller, coneEx.Message, coneEx);
                    AlertHelper.ShowOkDialog(coneEx.Message, AppStrings.Error_Network_Issue_Title, AppStrings.Message_Ok);
                }
                catch (Exception e)
                {
                    Logger.Error(_caller, e.Message, e);
                    // A null action means the user stays on this screen after the error.
                    ShowSomethingWentWrong(null, e);
                }
                finally
                {
                    IsContinueButtonBusy = false;
                }
            });
        }

        protected sealed override void HandleInvalidResponse(AirItineraryResponseBase response)
        {
            // Search results are told about the invalid response before the base handling runs.
            RequestSearchResultUpdate(response);

            base.HandleInvalidResponse(response);
        }

        protected sealed override void PrepareErrorNavigationPattern(AirItineraryResponseBase itnyDto)
        {
            // Builds the navigation from the response state and runs it immediately.
            _itnyStateNavigation = new SearchStateNavigation(NavigationParameter.InputFlow, itnyDto.State, NavigationParameter.SearchResultsType, App.IoCContainer.Resolve<ISearchWizard>());
            _itnyStateNavigation.ExecutePattern();
        }
        
        protected sealed override ErrorCreationParams GetErrorCreationParams(AirItineraryResponseBase itnyDto)
        {
            var dialogEvent = base.GetErrorCreationParams(itnyDto);
            // Marks the error as belonging to a search-results offer.
            dialogEvent.OfferType = OfferType.SearchResults;
            return dialogEvent;
        }

        public sealed override void HandleEvent(OfferErrorOptionSelected message)
        {
            base.HandleEvent(message);
            // Only states that allow proceeding mark the itinerary as altered and redraw the
            // screen from the translator's current data.
            if (message.ViewModel.ItitneraryState.CanProceedWithState())
            {
                _isItineraryWasAltered = true;
                ReloadDataAction();
            }
        }

        protected override void OnNegativeWarningOptionClick(WarningGroup warningType)
        {
            base.OnNegativeWarningOptionClick(warningType);
            // Choosing the negative option on a warning leaves the screen.
            NavigateBack();
        }

        protected sealed override void ResetAuthFlags()
        {
            base.ResetAuthFlags();

            // Lowers the busy count raised by ProceedToAuth; banner clickability then follows the
            // auth state.
            IsContinueButtonBusy = false;
            BannerViewModel.Enabled = !AuthInProgress;
        }

        protected sealed override void ProceedToAuth()
        {
            base.ProceedToAuth();

            // Keeps Continue busy while auth runs; ResetAuthFlags lowers it again.
            IsContinueButtonBusy = true;
            _analyticTracker.OnSigninRequired(NavigationParameter.InputFlow, GlobalConstants.AnalyticsEvents.ItineraryDetailsType.offer);
        }

        protected sealed override void SetAuthFlag()
        {
            base.SetAuthFlag();
            BannerViewModel.Enabled = !AuthInProgress;
        }

        protected sealed override void UserAuthenticated()
        {
            base.UserAuthenticated();
            // Resumes the continue request once sign-in succeeds.
            CheckErrorsAndProceed();

            _analyticTracker.OnSigninCompleted(NavigationParameter.InputFlow, GlobalConstants.AnalyticsEvents.ItineraryDetailsType.offer);
        }

        private void ReloadDataAction()
        {
            try
            {
                // An alternative itinerary gets its own title. No new request is made here; the
                // screen is rebuilt from the data already in Translator.
                if (Translator.OfferDetailsDTO.State.IsAltItny())
                {
                    ScreenTitle = AppStrings.OfferDetails_ScreenTitle_AltItny.ToUpper();
                }
                    
                TranslateResult();
                EventHub.Publish(new OfferDetailsResultObtained());
            }
            catch (Exception e)
            {
                Logger.Error(_caller, e.Message, e);
                ShowSomethingWentWrong(null, e);
            }
        }

        private void RequestSearchResultUpdate(AirItineraryResponseBase offerDto)
        {
            // Carries whatever offer id is current when it is published.
            EventHub.Publish(new RequestSearchResultUpdate(offerDto, _offerId));
        }
        
        public override void NavigateBack()
        {
            // An altered itinerary returns to search results rather than to the previous screen.
            if (_isItineraryWasAltered)
            {
                AlteredItnyNavigateBack(_searchWizard.GetSearchModel().Flights.TripType);
                return;
            }
            base.NavigateBack();
            
        }

        protected virtual void AlteredItnyNavigateBack(TripType tripType)
        {
            SearchStateNavigation.BackToSearchResults(NavigationParameter.InputFlow, NavigationParameter.SearchResultsType, _searchWizard, Navigator);
        }

        protected sealed override void InitConfidenceBanner()
        {
            base.InitConfidenceBanner();

            if (Translator == null)
                return;

            BannerViewModel.CacheKey = _cacheKey;
            BannerViewModel.ItnyHash = Translator.GetItineraryHash();
            // Hidden in the ChangeDates flow; the &= keeps it hidden if the base already hid it.
            BannerViewModel.Visible &= !(NavigationParameter.InputFlow == FlowType.ChangeDates);
            // Follows the same busy rule as SetupBannersClickability.
            BannerViewModel.Enabled = !IsContinueButtonBusy;
        }

        protected override void InitEntryRulesBanner()
        {
            EntryRulesModel = EntryRulesBannerViewModel.GetOfferBannerModel();
            EntryRulesModel.CacheKey = _cacheKey;
            EntryRulesModel.ItineraryId = _offerId;
            // Shown only if both the base model and the translator's flag allow it.
            EntryRulesModel.Visible &= Translator.ShowCovidRestrictionsBanner;
            EntryRulesModel.Enabled = !IsContinueButtonBusy;
        }

        protected override void ReloadDataAndScreen()
        {
            ReloadDataAction();
        }
    }
}
