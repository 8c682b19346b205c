/*
 * Drives the screen that explains what exchanging an existing order would cost before the user
 * starts a new flight search for it. On creation it asks the eligibility manager about the order.
 * It then builds the binding state (title, waiver banner, content lines, contact-us block) from
 * that result and from the lazily loaded order. Warnings reported by the result appear through a
 * dialog viewer whose option handling either closes the screen or opens the order-note screen;
 * severe warnings skip building the content altogether. The menu, contact-us and continue actions
 * navigate onward and report each step to the analytics tracker together with the stored
 * eligibility result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BRIRIBEX.Web.ApiMessaging;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Exchanges;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Exchanges;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes;
using Dormevel.Mobile.Core.AL.WebView;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.SL.Exceptions.Auth;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;
using Dormevel.Mobile.Core.Utils.Extentions;
using static Dormevel.Mobile.Core.GlobalConstants;
using static Dormevel.Mobile.Core.GlobalConstants.AnalyticsEvents;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{

    /// <summary>
    /// Banner model whose click is delegated to OnClickAction; clicking does nothing while that
    /// action is unset.
    /// </summary>
    public sealed class ExchangeInfoScreenWaiver : BaseWaiverModel, IClickable
    {
        public Action OnClickAction { get; set; }
        public void OnClick() => OnClickAction?.Invoke();
    }
    /// <summary>
    /// One line of the explanatory text. The generators set BoldText equal to Text when the whole
    /// line is to be bold. They leave it unset for plain lines, which makes HasBoldPart false.
    /// </summary>
    public sealed class ContentLine
    {
        public bool HasBoldPart => !string.IsNullOrEmpty(BoldText);
        public string Text { get; set; }
        public string BoldText { get; set; }
    }
    public sealed class ExchangeInfoScreen : BaseScreenViewModel<ExchangeInfoNavigationParams>
    {
        /// <summary>
        /// Values derived once in Init from the order and the eligibility result; the binding
        /// properties below read them.
        /// </summary>
        private int _passengersCount;
        private bool _isWaiverApplicable;
        private SeasonalityDates _seasonalityDates;
        /// <summary>
        /// Set by CheckEligibility; every analytics call in this class passes it along.
        /// </summary>
        private IExchangeEligibilityResult _eligibilityResult;
        private OrderViewModel _order;

        /// <summary>
        /// Fetched from the order manager by the navigation parameter's order id on first access,
        /// and reused afterwards.
        /// </summary>
        private OrderViewModel Order => _order ??= _orderManager.Get(NavigationParameter.OrderId);

        private readonly IOrderManager _orderManager;
        private readonly ISearchWizard _searchWizard;
        private readonly IWebViewLauncher _webviewLauncher;
        private readonly IExchangeEligibilityManager _eligibilityManager;
        private readonly IExchangeInfoAnalytics _analyticsTracker;

        /// <summary>
        /// Resolved from the IoC container on first use rather than injected through the
        /// constructor.
        /// </summary>
        public ExchangePrecheckWarningFactoryHub WarningsFactory =>
            _warningsFactory ??= App.IoCContainer.Resolve<ExchangePrecheckWarningFactoryHub>();

        private ExchangePrecheckWarningFactoryHub _warningsFactory;

        /// <summary>
        /// Created on first use, with OnWarningOptionSelected as the handler for the option the
        /// user picks in a warning dialog.
        /// </summary>
        private IDialogViewer<PrecheckExchangeWarningState, ExchangePrecheckWarningOptionSelected>
            DialogViewer =>
            _dialogViewer ??=
                new DialogViewer<PrecheckExchangeWarningState, ExchangePrecheckWarningOptionSelected>(
                    OnWarningOptionSelected);

        private IDialogViewer<PrecheckExchangeWarningState, ExchangePrecheckWarningOptionSelected> _dialogViewer;

        private bool _isLoading;

        #region Binding Properties

        public string ScreenTitle => AppStrings.ExchangeInfo_ScreenTitle;

        /// <summary>
        /// Switches between the waiver and regular headings using the eligibility result's
        /// HasWaiver, copied in Init.
        /// </summary>
        public string ContentTitle => _isWaiverApplicable
                                          ? AppStrings.ExchangeInfo_WaiverExchange_ContentTitle
                                          : AppStrings.ExchangeInfo_RegularExchange_ContentTitle;

        public bool ShowConfidenceBanner{ get; private set; }
        public ExchangeInfoScreenWaiver BannerModel{ get; private set; }

        public IEnumerable<ContentLine> ContentLines { get; private set; }

        public string ContinueButtonTitle => AppStrings.Message_Continue;
        /// <summary>
        /// Shown only for orders with more than one passenger. An order without passenger data
        /// counts as zero, so the block stays hidden.
        /// </summary>
        public bool ShowContactUsBlock => _passengersCount > 1;
        public string ContactUsText => ShowContactUsBlock
                                           ? AppStrings.ExchangeInfo_ContactUsBlockText
                                           : string.Empty;
        public string ContactUsButtonTitle => AppStrings.ScheduleChangeAlert_ContactUs_Title;

        /// <summary>
        /// The only binding property here whose setter raises a change notification on every
        /// assignment.
        /// </summary>
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                RaisePropertyChanged(() => IsLoading);
            }
        }
        public bool DataPrepared { get; private set; }

        #endregion

        public ExchangeInfoScreen(
            IOrderManager orderManager,
            ISearchWizard searchWizard,
            IWebViewLauncher webviewLauncher,
            IExchangeEligibilityManager eligibilityManager,
            IExchangeInfoAnalytics exchangeInfoAnalytics)
        {
            _orderManager = orderManager;
            _searchWizard = searchWizard;
            _webviewLauncher = webviewLauncher;
            _eligibilityManager = eligibilityManager;
            _analyticsTracker = exchangeInfoAnalytics;
        }

        #region View Model Logic

        /// <summary>
        /// Loading is switched on before the eligibility check starts. CheckEligibility is started
        /// without being awaited, so this method returns while the request is still running, and
        /// the check itself clears the flag.
        /// </summary>
        public override void ViewCreated()
        {
            base.ViewCreated();
            IsLoading = true;
            CheckEligibility();
        }

        /// <summary>
        /// Reports the screen opening on appearance; the eligibility check is tied to ViewCreated
        /// instead.
        /// </summary>
        public override void ViewAppeared()
        {
            base.ViewAppeared();
            _analyticsTracker.OnOpenExchangeInfoScreen();
        }

        /// <summary>
        /// Builds the options list through PutMenuOptions and shows it in a menu dialog, with both
        /// leading arguments passed as null.
        /// </summary>
        public void ShowMenu()
        {
            List<DialogOption> menuOptions = new List<DialogOption>();

            PutMenuOptions(menuOptions);

            AlertHelper.ShowMenuOptionsDialog(null, null, menuOptions);
        }

        /// <summary>
        /// Opens the order notes list for this order. The order id is read null-conditionally here,
        /// unlike in the other actions.
        /// </summary>
        public void OnContactUsClick()
        {
            _analyticsTracker.OnOpenContactUs(_eligibilityResult);
            Navigator.NavigateTo(
                new SingleScreen(
                    typeof(OrderNoteListViewModel),
                    new OrderNotesNavigationParameters(NavigationParameter?.OrderId)));
        }

        /// <summary>
        /// Logs the choice, then hands the order to the search wizard and opens the search summary.
        /// </summary>
        public void OnContinueClick()
        {
            _analyticsTracker.OnContinueSelected(_eligibilityResult);
            OpenSearchSummaryScreen();
        }

        #endregion

        /// <summary>
        /// Handles the option picked in a precheck warning dialog, keyed by the warning flag of the
        /// dialog's view model. For the purged-reservation and airline-support cases, and for the
        /// non-blocking agent-support and no-show cases, only the negative option closes the
        /// screen; any other option leaves the user here. An already-refunded reservation closes
        /// the screen whatever is picked. The blocking cases always close the screen, and their
        /// positive option also opens the add-note screen. Flags not listed cause no action.
        /// </summary>
        private void OnWarningOptionSelected(ExchangePrecheckWarningOptionSelected message)
        {
            switch (message.ViewModel.WarningStateFlag)
            {
                case PrecheckExchangeWarningState.PurgedPNR:
                case PrecheckExchangeWarningState.AirlineSupportRequired:
                {
                    if (!message.OptionIndex.Equals(ExchangeWarningFactoryHub.NegativeOptionIndex))
                        return;

                    NavigateBack();
                    break;
                }
                case PrecheckExchangeWarningState.ReservationAlreadyRefunded:
                {
                    NavigateBack();
                    break;
                }
                case PrecheckExchangeWarningState.NonBlockingAgentSupportRequired:
                case PrecheckExchangeWarningState.NoShow:
                {
                    if (!message.OptionIndex.Equals(ExchangeWarningFactoryHub.NegativeOptionIndex))
                        return;

                    NavigateBack();
                    break;
                }
                case PrecheckExchangeWarningState.BlockingAgentSupportRequired:
                case PrecheckExchangeWarningState.TicketFareDecreaseIncreaseUpdateAccounting:
                case PrecheckExchangeWarningState.SynchronizationRequirement:
                {
                    // The back navigation is requested first, and the add-note screen only after
                    // it.
                    NavigateBack();

                    if (message.OptionIndex == ExchangeWarningFactoryHub.PositiveOptionIndex)
                        OpenAddOrderNoteScreen();

                    break;
                }
            }
        }

        /// <summary>
        /// Loads the eligibility result for the order, builds the screen state and then shows any
        /// warnings, clearing the loading flag on every path. A service-unavailable exception shows
        /// its own message in an OK dialog that navigates back when dismissed. Any other exception
        /// shows the generic error and also navigates back.
        /// </summary>
        private async Task CheckEligibility()
        {
            try
            {
                _eligibilityResult =
                    await _eligibilityManager.CheckExchangeEligibility(NavigationParameter.OrderId);
                // Init runs before warnings are shown, so the screen state is already built behind
                // the dialogs unless ShouldSkipInitialization stops it.
                Init();

                if (_eligibilityResult.HasWarning)
                    ShowExchangeWarnings(_eligibilityResult.WarningState, _eligibilityResult.SynchronizationRequirement);

                // Cleared only after the warning dialogs have been requested.
                IsLoading = false;
            }
            catch (DormevelServiceUnavailableException ex)
            {
                IsLoading = false;
                Logger.Error(nameof(CheckEligibility), ex.Message, ex);
                AlertHelper.ShowOkDialog(ex.Message, AppStrings.Error_SomethingWentWrong, AppStrings.Message_Ok,
                    NavigateBack);
            }
            catch (Exception ex)
            {
                IsLoading = false;
                Logger.Error(nameof(CheckEligibility), ex.Message, ex);
                ShowSomethingWentWrong(NavigateBack, ex);
            }
        }

        /// <summary>
        /// Logs the warning flags and wires the dialog viewer before asking it to show dialogs for
        /// them. The opened-dialog callback and the unconditional option callback feed analytics.
        /// The per-option handling stays in OnWarningOptionSelected, which was set when the viewer
        /// was created.
        /// </summary>
        private void ShowExchangeWarnings(PrecheckExchangeWarningState states,
            SynchronizationRequirementOutcome synchronizationRequirement)
        {
            Logger.Warning(nameof(ShowExchangeWarnings), states.ToString());
            DialogViewer.OnDialogOpened = (state) =>
            {
                _analyticsTracker.OnOpenEligibilityWarning(state, synchronizationRequirement, _eligibilityResult);
            };
            DialogViewer.OptionSelectedNonConditional = AnalyticsWarningOptionSelected;
            // For each flag the viewer asks for, builds a dialog view model from the warning
            // factory. The passenger id comes from the first leg's primary fare owner and is null
            // when any link in that chain is missing.
            DialogViewer.ShowDialogs(states, (stateFlag) =>
            {
                var passengerBOID = Order.Air?.AirItineraryBest?.Legs?.FirstOrDefault()?.PrimaryFareOwnerID;

                var parameters = new ExchangePrecheckWarningCreationParams(passengerBOID, stateFlag,
                    synchronizationRequirement);
                var dialogViewModel = WarningsFactory.GetDialogViewModel(parameters);

                return dialogViewModel;
            });
        }

        #region Initialization

        /// <summary>
        /// Fills the binding state from the order and the eligibility result, so it must run after
        /// _eligibilityResult is set. Any exception while building shows the generic error and
        /// navigates back.
        /// </summary>
        private void Init()
        {
            // For the blocking warnings checked in ShouldSkipInitialization, the content is never
            // built and DataPrepared stays false.
            if (ShouldSkipInitialization())
                return;

            try
            {
                _passengersCount = Order.Air?.AirItineraryBest?.Passengers?.Length ?? 0;
                _isWaiverApplicable = _eligibilityResult.HasWaiver;

                _seasonalityDates = _eligibilityResult.GetSeasonalityDates();
                // Example: a waiver whose seasonality dates report IsWaiverActive false still gets
                // the waiver content lines, but no banner.
                ShowConfidenceBanner = _isWaiverApplicable && _seasonalityDates.IsWaiverActive;
                // Must follow the line above, since InitWaiverBanner reads ShowConfidenceBanner.
                InitWaiverBanner();

                // ToList evaluates the lazy generators once, here, so they read the fields as they
                // are now rather than each time the view enumerates the lines.
                ContentLines = GenerateContent(_isWaiverApplicable).ToList();

                // Of the values set in this block, only DataPrepared raises a change notification.
                DataPrepared = true;
                RaisePropertyChanged(() => DataPrepared);
            }
            catch (Exception ex)
            {
                ShowSomethingWentWrong(NavigateBack, ex);
            }
        }

        /// <summary>
        /// Assigns a BannerModel on both paths; the hidden one carries no text and no click action.
        /// </summary>
        private void InitWaiverBanner()
        {
            if (!ShowConfidenceBanner)
            {
                BannerModel = new ExchangeInfoScreenWaiver
                {
                    Visible = false
                };
                return;
            }

            string bannerText = AppStrings.ExchangeInfo_WaiverBannerText;
            BannerModel = new ExchangeInfoScreenWaiver
            {
                Visible = true,
                Description = bannerText,
                DescriptionBoldPart = bannerText,
                OnClickAction = () =>
                {
                    OpenWaiverInfo();
                    _analyticsTracker.OnOpenWaiverInfo(ExchangeInfo.WaiverInfoSource.waiver_banner, _eligibilityResult);
                }
            };
        }

        /// <summary>
        /// Appends options in display order: waiver info only when a waiver applies, then fare
        /// rules and the exchange FAQ in every case.
        /// </summary>
        private void PutMenuOptions(List<DialogOption> options)
        {
            if (_isWaiverApplicable)
            {
                options.Add(new DialogOption()
                {
                    Kind = DialogOptionKind.Neutral,
                    Title = AppStrings.ExchangeInfo_WaiverInfoTitle,
                    OptionAction = () =>
                    {
                        OpenWaiverInfo();
                        _analyticsTracker.OnOpenWaiverInfo(ExchangeInfo.WaiverInfoSource.menu_item,
                            _eligibilityResult);
                    }
                });
            }

            options.Add(new DialogOption()
            {
                Kind = DialogOptionKind.Neutral,
                Title = AppStrings.Offer_Menu_FareRules,
                OptionAction = OpenFareRules
            });

            options.Add(new DialogOption()
            {
                Kind = DialogOptionKind.Neutral,
                Title = AppStrings.ExchangeInfo_ExchangeFaqTitle,
                OptionAction = OpenExchangeFaq
            });
        }

        #endregion

        #region Actions

        /// <summary>
        /// Opens the waiver details web view for this order; callers log analytics themselves, with
        /// the source that triggered it.
        /// </summary>
        private void OpenWaiverInfo()
        {
            _webviewLauncher.LoadWaiverMoreInfoData(WaiverInfo.ExchangeWaiverInfo, NavigationParameter.OrderId);
        }

        private void OpenExchangeFaq()
        {
            _analyticsTracker.OnOpenExchangeFAQ(_eligibilityResult);
            _webviewLauncher.LoadFAQInfoData(Api.FAQKeys.Exchanges);
        }

        /// <summary>
        /// Logs the action, then opens the fare rules screen for the same order.
        /// </summary>
        private void OpenFareRules()
        {
            _analyticsTracker.OnOpenFareRules(_eligibilityResult);

            Navigator.NavigateTo(
                new SingleScreen(
                    typeof(OrderFareRulesViewModel),
                    new OrderFareRulesViewModelNavigationParameter()
                    {
                        OrderId = NavigationParameter.OrderId
                    }));
        }

        /// <summary>
        /// The wizard is reset before being filled from the order and the eligibility result. The
        /// summary then opens in the change-dates flow, with trips as the analytics source.
        /// </summary>
        private void OpenSearchSummaryScreen()
        {
            _searchWizard.ResetModel();
            _searchWizard.SetSearchModelFromOrder(Order, _eligibilityResult);

            Navigator.NavigateTo(
                new SingleScreen(
                    typeof(SearchSummaryViewModel),
                    new SearchWizardNavigationParameter()
                    {
                        AnalyticsScreenSource = analytics_screen_source.trips.ToString(),
                        InputFlow = FlowType.ChangeDates,
                        PassengersCabinHelperType = PassengersCabinHelperType.SearchWizard
                    }));
        }

        /// <summary>
        /// Logs the action and opens the add-note screen for this order.
        /// </summary>
        private void OpenAddOrderNoteScreen()
        {
            _analyticsTracker.OnOpenAddOrderNote(_eligibilityResult);
            Navigator.NavigateTo(new SingleScreen(
                typeof(AddOrderNoteViewModel),
                new OrderNoteNavigationParameter(0, NavigationParameter.OrderId)));
        }

        #endregion

        #region Content generation

        /// <summary>
        /// Picks the waiver or the regular line set; both are lazy iterators evaluated when Init
        /// calls ToList.
        /// </summary>
        private IEnumerable<ContentLine> GenerateContent(bool waiverApplicable)
        {
            return waiverApplicable
                       ? GenerateWaiverContent()
                       : GenerateRegularContent();
        }

        /// <summary>
        /// Yields an optional bold penalty line followed by the regular fare-difference line.
        /// Example: with a non-zero penalty, two lines come out, the per-person penalty in bold and
        /// then the plain fare-difference text. Without any exchange penalty, only the
        /// fare-difference line appears.
        /// </summary>
        private IEnumerable<ContentLine> GenerateRegularContent()
        {
            if (_eligibilityResult.HasExchangePenalty)
            {
                // A zero penalty is shown with the no-penalty wording rather than as a formatted
                // zero amount.
                if (_eligibilityResult.IsZeroPenalty)
                {
                    var noPenalty = GetNoChangePenaltyText();
                    yield return new ContentLine()
                    {
                        Text = noPenalty, // whole line is bold
                        BoldText = noPenalty
                    };
                }
                else
                {
                    var penalty = GetPerPersonPenaltyText();
                    yield return new ContentLine()
                    {
                        Text = penalty, // whole line is bold
                        BoldText = penalty
                    };
                }
            }

            yield return new ContentLine()
            {
                Text = AppStrings.ExchangeInfo_RegularFareDiffLine
            };
        }

        /// <summary>
        /// Yields up to three lines. The bold first line appears when GetWaiverContent1stLine
        /// returns text, and the plain waiver fare-difference line appears always. The bold third
        /// line appears when free fare-difference dates exist. Empty strings drop the optional
        /// lines.
        /// </summary>
        private IEnumerable<ContentLine> GenerateWaiverContent()
        {
            string firstLine = GetWaiverContent1stLine();
            if (!string.IsNullOrEmpty(firstLine))
            {
                yield return new ContentLine()
                {
                    Text = firstLine, // whole line is bold
                    BoldText = firstLine
                };
            }

            yield return new ContentLine()
            {
                Text = AppStrings.ExchangeInfo_WaiverFareDiffLine
            };

            string thirdLine = GetWaiverContent3rdLine();
            if (!string.IsNullOrEmpty(thirdLine))
            {
                yield return new ContentLine()
                {
                    Text = thirdLine, // whole line is bold
                    BoldText = thirdLine
                };
            }
        }

        /// <summary>
        /// Chooses the first waiver line through a fixed order of checks. A zero penalty wins
        /// first. An inactive waiver falls back to the per-person penalty, which is empty when
        /// there is no penalty. An active waiver with dates inside the booking range formats both
        /// seasonality dates together with the penalty. Any other active waiver gets the no-penalty
        /// wording.
        /// </summary>
        private string GetWaiverContent1stLine()
        {
            if (_eligibilityResult.IsZeroPenalty)
                return GetNoChangePenaltyText();

            if (!_seasonalityDates.IsWaiverActive)
                return GetPerPersonPenaltyText();

            if (_seasonalityDates.DatesWithinBookingRange)
            {
                // Requires Dates to hold at least two entries.
                return string.Format(
                    AppStrings.ExchangeInfo_WaiverSeasonalityDatesLine,
                    _seasonalityDates.Dates[0].FormattedDateFull(),
                    _seasonalityDates.Dates[1].FormattedDateFull(),
                    GetPerPersonPenaltyText()
                );
            }

            return GetNoChangePenaltyText();
        }

        /// <summary>
        /// Returns a line naming the free fare-difference period only when exactly two dates come
        /// back. Null or any other count yields an empty string, which drops the line.
        /// </summary>
        private string GetWaiverContent3rdLine()
        {
            DateTime[] diffDifferenceDates = _eligibilityResult.GetFreeFareDiffDates();

            if (diffDifferenceDates == null || diffDifferenceDates.Length != 2)
                return string.Empty;

            return string.Format(
                AppStrings.ExchangeInfo_WaiverNoFareDiffOnDatesLine,
                diffDifferenceDates[0].FormattedDateFull(),
                diffDifferenceDates[1].FormattedDateFull()
            );
        }

        #endregion

        /// <summary>
        /// True when the warning flags contain any of these four states. They are the same states
        /// that OnWarningOptionSelected answers by always navigating back.
        /// </summary>
        private bool ShouldSkipInitialization()
        {
            var flags = _eligibilityResult.WarningState;

            var isWarningScreenPresenting =
                flags.HasFlag(PrecheckExchangeWarningState.SynchronizationRequirement) ||
                flags.HasFlag(PrecheckExchangeWarningState.ReservationAlreadyRefunded) ||
                flags.HasFlag(PrecheckExchangeWarningState.TicketFareDecreaseIncreaseUpdateAccounting) ||
                flags.HasFlag(PrecheckExchangeWarningState.BlockingAgentSupportRequired);

            return isWarningScreenPresenting;
        }

        #region Centralized Texts
        private string GetNoChangePenaltyText()
        {
            return AppStrings.ExchangeInfo_WaiverNoPenaltyLine;
        }
        /// <summary>
        /// Formats the penalty line from the eligibility result's penalty for the order's passenger
        /// count. It returns empty when there is no exchange penalty.
        /// </summary>
        private string GetPerPersonPenaltyText()
        {
            if (!_eligibilityResult.HasExchangePenalty)
                return string.Empty;

            // Unlike in Init, this chain has no null checks, so it relies on the order having an
            // air itinerary with passengers.
            var paxCount = Order.Air.AirItineraryBest.Passengers.Length;
            var penaltyAmount = _eligibilityResult.GetPenalty(paxCount);
            return string.Format(
                AppStrings.ExchangeInfo_RegularPenaltyLine,
                penaltyAmount.AmountValue.ToMoneyString(penaltyAmount.Currency));
        }

        #endregion

        /// <summary>
        /// Set as the viewer's unconditional option callback. It logs the warning flag, the
        /// synchronization requirement and the chosen index together with the eligibility result.
        /// </summary>
        private void AnalyticsWarningOptionSelected(ExchangePrecheckWarningOptionSelected message)
        {
            _analyticsTracker.OnWarningOptionClick(
                message.ViewModel.WarningStateFlag,
                message.ViewModel.SynchronizationRequirement,
                message.OptionIndex,
                _eligibilityResult);
        }
    }
}
