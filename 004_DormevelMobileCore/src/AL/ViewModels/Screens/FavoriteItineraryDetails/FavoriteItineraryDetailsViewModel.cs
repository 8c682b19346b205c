/*
 * Loads a saved itinerary's details in the background, turns its price breakdown into per-adult
 * and total price labels plus passenger counts, and lets the user continue to checkout. Continuing
 * goes straight to checkout when the translator is already repriced; otherwise the base warning
 * check runs, and ContinueAfterWarning and UserAuthenticated both lead to GetRepricingInfo. That
 * method needs a login and a reachable API, re-selects the itinerary on the server with the stored
 * passenger counts, updates the translator in place, then opens checkout, shows errors or
 * refreshes the total price. The passenger counts and _needsTotalPriceUpdate are written by
 * TranslateResult and read by the repricing path, so translation must run before repricing.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails.Messages;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Extentions;
using Dormevel.Mobile.Core.Utils.WebClient;
using System;
using System.Collections.Immutable;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FavoriteItineraryDetails
{
	/// <summary>
	/// Класс ViewModel, отвечающий за Details-экран сохранённого итинерария
	/// </summary>
	/// <seealso cref="Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.BaseItineraryDetailsViewModel{Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.TrackedItnyConfidenceBannerViewModel,
	/// Dormevel.Mobile.Core.AL.ViewModels.Screens.FavoriteItineraryDetails.FavoriteItineraryDetailsNavigationParameter,
	/// Dormevel.Mobile.Core.AL.ViewModels.Screens.FavoriteItineraryDetails.FavoriteOfferDetailsTranslator}" />
	public sealed class FavoriteItineraryDetailsViewModel : BaseItineraryDetailsViewModel<TrackedItnyConfidenceBannerViewModel, FavoriteItineraryDetailsNavigationParameter, FavoriteOfferDetailsTranslator>
	{
		private const string _caller = nameof(FavoriteItineraryDetailsViewModel);
		private const GlobalConstants.AnalyticsEvents.ItineraryDetailsType _analyticsScreen = GlobalConstants.AnalyticsEvents.ItineraryDetailsType.favorite;

		// Используется для расчёта цены
		private byte _adultsCount;
		/// <summary>
		/// ResetPassengers sets these to 1, 0 and 0 before each translation, and only a present
		/// price breakdown overrides them; SelectFavoriteItinerary receives these values.
		/// </summary>
		private byte _childrenCount;
		private byte _infantsCount;

		/// <summary>
		/// Set only inside SetupTotalPriceLabels; when true, the total shows a no-info text, the
		/// breakdown is disabled, the button reads "update prices", and HandleTotalPriceUpdate
		/// handles the repricing result instead of HandleRegularRepricing.
		/// </summary>
		private bool _needsTotalPriceUpdate;
		private FavoriteItineraryNavigationPattern _itnyStateNavigation;
		/// <summary>
		/// Copied from Translator.DateUpdated on every TranslateResult, before the price labels are
		/// built, and passed on in the error creation params.
		/// </summary>
		private DateTime _lastKnownPriceDate;

		/// <summary>
		/// Интерфейс <see cref="IFavoriteOfferDetailsManager"/> нужен для получения деталей отфильтрованного итинерария,
		/// проверки с сервера его валидности и покупки
		/// </summary>
		private readonly IFavoriteOfferDetailsManager _favoriteOfferDetailsManager;

		/// <summary>
		/// Backing field for AnalyticsTracker, which resolves it from the IoC container on first
		/// access and reuses it afterwards.
		/// </summary>
		private IFavoritesAnalytics _analyticsTracker;

		/// <summary>
		/// Последний пришедший с сервера результат <see cref="FavoriteItinerarySelectNativeApiResponse.OfferDetailsDTO"/>.
		/// Нужно на случай если <see cref="NavigationParameter.ItinerarySignature"/> устарел/не найден
		/// </summary>
		private AirItineraryResponseBase _itnyDtoCachedCopy;

		/// <summary>
		/// Get analytics tracker for tracking clicks
		/// </summary>
		private IFavoritesAnalytics AnalyticsTracker =>
			_analyticsTracker ?? (_analyticsTracker = App.IoCContainer.Resolve<IFavoritesAnalytics>());

		/// <summary>
		/// Тип детализации экрана
		/// </summary>
		protected override FlowType FlowType => FlowType.Regular;

		/// <summary>
		/// Тип экрана для анелитики
		/// </summary>
		protected override GlobalConstants.AnalyticsEvents.Confidence.screen_type ConfidenceScreenType => GlobalConstants.AnalyticsEvents.Confidence.screen_type.tracked_itny;

		/// <summary>
		/// Источник детальных экранов для аналитики
		/// </summary>
		protected override GlobalConstants.AnalyticsEvents.analytics_screen_source AnalyticsScreenSource => GlobalConstants.AnalyticsEvents.analytics_screen_source.tracked_itny;

		/// <summary>
		/// Источник попадания в checkout
		/// </summary>
		public override GlobalConstants.AnalyticsEvents.checkout_source Source => GlobalConstants.AnalyticsEvents.checkout_source.favorite_itny;

		/// <summary>
		/// Короткая информация о сохранённом итинерарии (даты, кабина, пассажиры)
		/// </summary>
		public ItnyInfoViewModel ItnyShortInfo { get; private set; }

		/// <summary>
		/// Текст лейбла с заголовком для цены за всех пассажиров
		/// </summary>
		public string PriceTotalTitleText { get; private set; }

		/// <summary>
		/// Текст лейбла со значением цены за всех пассажиров
		/// </summary>
		public string PriceTotalValueText { get; private set; }

		/// <summary>
		/// Флаг, обозначает нужно-ли показывать <see cref="PriceTotalTitleText"/> и <see cref="PriceTotalValueText"/>
		/// </summary>
		public bool ShowTotalPrice { get; private set; }

		/// <summary>
		/// Текст лейбла с указанием цены за 1 взрослого
		/// </summary>
		public string PriceValueText { get; private set; }

		/// <summary>
		/// Текст с указанием даты, с которой цена акутальна
		/// </summary>
		public string LastKnownPriceValueText { get; private set; }

		/// <summary>
		/// Флаг, обозначающий возможность перехода на экран с разбивкой цен по пассажирам
		/// </summary>
		public bool CanNavigateToPriceBreakdown { get; private set; }

		/// <summary>
		/// Содержимое заголовка кнопки "Продолжить"
		/// </summary>
		public string ProceedButtonTitle { get; private set; }

		/// <summary>
		/// Флаг, обозначающий необходимость показа текста в случае, если нет новых цен на рейс
		/// </summary>
		public bool ShowNoPriceDescription { get; private set; }

		/// <summary>
		/// Текст с информацией о том, почему нет цены
		/// </summary>
		public string NoPriceDescriptionText => AppStrings.FavoriteItnyDetails_NoPriceDescription;

		/// <summary>
		/// Защита от спама нажатиями на кнопку с обновлением цен
		/// </summary>
		private bool _proceedButtonBusy;

		/// <summary>
		/// Защита от спама нажатиями на кнопку с обновлением цен
		/// </summary>
		public bool ProceedButtonBusy
		{
			get => _proceedButtonBusy;
			private set
			{
				_proceedButtonBusy = value;
				// Unlike the auto-properties, this setter raises the change notification itself,
				// so the background repricing task can toggle it directly.
				RaisePropertyChanged(() => ProceedButtonBusy);
			}
		}

		/// <summary>
		/// Нужно ли мигнуть ценой
		/// </summary>
		public bool PriceBlink { get; private set; }

		public FavoriteItineraryDetailsViewModel(IItineraryFavoritesManager favoritesManager, IFavoriteOfferDetailsManager favoriteOfferDetailsManager) : base(favoritesManager)
		{
			_favoriteOfferDetailsManager = favoriteOfferDetailsManager;
			// Shows the plain continue title until TranslateResult decides whether prices need
			// updating.
			ProceedButtonTitle = AppStrings.OfferDetails_ContinueBtnTitle;
		}

		public override void ViewAppeared()
		{
			base.ViewAppeared();
			AnalyticsTracker.OnOpenFavoriteDetails(NavigationParameter);
		}

		public void ProceedButtonClick()
		{
			// A repriced translator goes straight to checkout without another server check;
			// otherwise warnings are checked first and repricing follows from
			// ContinueAfterWarning.
			if (Translator.IsRepriced)
			{
				GoToCheckout();
			}
			else
			{
				CheckWarningsAndProceed();
			}

			// Tracked after either branch, whatever the branch did.
			AnalyticsTracker.OnContinueClick();
		}

		public override async Task OnFavoriteClick()
		{
			// The favorite is removed only after the user confirms; declining leaves the screen
			// unchanged.
			var answer = await AlertHelper.IsActionConfirmed(AppStrings.FavoriteItnyDetails_MarkAsUnfavorite_AlertTitle,
				AppStrings.FavoriteItnyDetails_MarkAsUnfavorite_AlertMessage,
				true)
				.ConfigureAwait(false);

			if (answer)
			{
				await MarkAsUnfavorite();
			}
		}

		public override async void NavigateToFareRules()
		{
			// The loader runs only during the reachability check; when the API is unreachable,
			// nothing is opened and nothing is tracked.
			var apiIsReachable = await ConnectionHelper.CheckIsApiReachableWithAlarm(LoaderOption.StartAndStop);
			if (!apiIsReachable)
			{
				return;
			}

			// The fare rules screen gets only the signature and loads its rules by itself.
			Navigator.NavigateTo(new SingleScreen(typeof(FavoriteItineraryFareRulesViewModel), new FavoriteItineraryFareRulesNavigationParameter
			{
				ItinerarySignature = Translator.Signature
			}));
			AnalyticsTracker.OfferAnalytics.OnFareRulesOpened(FlowType, GlobalConstants.AnalyticsEvents.ItineraryDetailsType.favorite);
		}

		public override void HandleEvent(OfferErrorOptionSelected message)
		{
			base.HandleEvent(message);
			// PriceBlink is never assigned in this class; raising its change notification for
			// price drop or rise is the signal the view reacts to.
			if (message.ViewModel.ItitneraryState == AirItineraryState.PriceDrop || message.ViewModel.ItitneraryState == AirItineraryState.PriceRise)
			{
				RaisePropertyChanged(() => PriceBlink);
			}
		}

		public override void InitData()
		{
			// Runs synchronously, so a missing parameter or signature throws to the caller before
			// any background work starts.
			CheckNavigationParameter();
			Task.Run(async () =>
			{
				try
				{
					IsLoading = true;
					IsAlternativeDates = false;
					ItineraryType = NavigationParameter.ItineraryType;
					ScreenTitle = ItineraryType.GetItineraryTypeTitle(IsAlternativeDates).ToUpper();
					// The manager returns a whole new translator, which replaces the current one.
					Translator = await _favoriteOfferDetailsManager.GetItineraryDetails(NavigationParameter.ItinerarySignature, RequestPriority.UserInitiated).ConfigureAwait(false);
					if (IsResponseValid(Translator.OfferDetailsDTO))
					{
						// Warning state is loaded before translation; if the response is invalid,
						// neither runs and IsDataReady stays false.
						await InitShownWarningsState();
						TranslateResult();
						IsDataReady = true;
					}
				}
				catch (NetworkException exc)
				{
					Logger.Error(_caller, exc.Message, exc);
					// On a network error, the dialog's OK button navigates back; any other
					// exception shows the generic error, also navigating back.
					AlertHelper.ShowOkDialog(
						exc.Message,
						AppStrings.Error_Network_Issue_Title,
						AppStrings.Message_Ok,
						NavigateBack);
				}
				catch (Exception exc)
				{
					Logger.Error(_caller, exc.Message, exc);
					ShowSomethingWentWrong(NavigateBack, exc);
				}
				finally
				{
					// Published in finally, so listeners are notified on failure as well as on
					// success.
					EventHub.Publish(new FavoriteItineraryDetailsObtained());
					if (IsLoading)
					{
						IsLoading = false;
					}
				}
			});
		}

		protected override void TranslateResult()
		{
			base.TranslateResult();
			// The date must be set before TranslatePricesAndPassengers, which formats it into the
			// "price from" label.
			_lastKnownPriceDate = Translator.DateUpdated;
			TranslatePricesAndPassengers();
			// Counts come from the breakdown, for example 2 adults, 1 child and 0 infants give 3;
			// with no breakdown the reset values give 1.
			int passengersTotalCount = _adultsCount + _childrenCount + _infantsCount;
			ItnyShortInfo = TranslateItnyShortInfo(passengersTotalCount);
			RaisePropertyChanged(() => ItnyShortInfo);
			// Runs last, because SetupTotalPriceLabels may just have changed
			// _needsTotalPriceUpdate.
			SetupProceedButtonTitle();
		}

		protected override void InitConfidenceBanner()
		{
			base.InitConfidenceBanner();

			if (Translator == null)
			{
				return;
			}

			// The banner gets the signature only once details are loaded.
			BannerViewModel.Signature = Translator.Signature;
		}

		protected override void PrepareErrorNavigationPattern(AirItineraryResponseBase itnyDto)
		{
			// A response without an itinerary falls back to the copy cached just before the
			// repricing request, while the state still comes from the new response.
			var itnyDtoToBeUsed = itnyDto?.AirItinerary == null
				? _itnyDtoCachedCopy
				: itnyDto;
			_itnyStateNavigation = new FavoriteItineraryNavigationPattern(itnyDto.State, itnyDtoToBeUsed);
			_itnyStateNavigation.ExecutePattern();
		}

		protected override ErrorCreationParams GetErrorCreationParams(AirItineraryResponseBase itnyDto)
		{
			var result = base.GetErrorCreationParams(itnyDto);
			// Adds the favorites offer type and the last known price date to the base parameters.
			result.OfferType = OfferType.Favorites;
			result.LastKnownPriceDate = _lastKnownPriceDate;

			return result;
		}

		protected override void UserAuthenticated()
		{
			base.UserAuthenticated();
			AnalyticsTracker.OfferAnalytics.OnSigninCompleted(FlowType, GlobalConstants.AnalyticsEvents.ItineraryDetailsType.favorite);
			// After sign-in, repricing resumes at once, so the user does not have to press
			// continue again.
			GetRepricingInfo();
		}

		public override void ShowPriceBreakdown()
		{
			// Blocked while the total price is incomplete, matching the menu option being hidden.
			if (!CanNavigateToPriceBreakdown)
			{
				return;
			}

			base.ShowPriceBreakdown();
			AnalyticsTracker.OfferAnalytics.OnPriceBreakdownOpened(PriceBreakdown, FlowType, GlobalConstants.AnalyticsEvents.ItineraryDetailsType.favorite);
		}

		protected sealed override void PutMenuOptions(System.Collections.Generic.List<DialogOption> options)
		{
			if (CanNavigateToPriceBreakdown)
			{
				// The breakdown option appears only when allowed; fare rules are always offered.
				PutNavigateToPriceBreakdown(options);
			}

			PutNavigateToFareRules(options);
		}

		protected override void InitEntryRulesBanner()
		{
			// В избранном не обрабатываем Entry rules
			EntryRulesModel = new EntryRulesBannerViewModel { Visible = false };
		}

		/// <summary>
		/// Переключает статус избранного на его противоположную и закрывает экран
		/// </summary>
		private async Task MarkAsUnfavorite()
		{
			try
			{
				// Only after a successful dislike does the screen track it and close; on failure
				// it stays open and shows the generic error without navigating back.
				await DislikeItinerary().ConfigureAwait(false);
				AnalyticsTracker.OnFavoriteButtonClicked(false, GlobalConstants.AnalyticsEvents.Favorites.source.favorite_details);
				NavigateBack();
			}
			catch (Exception exc)
			{
				Logger.Error(_caller, exc.Message, exc);
				ShowSomethingWentWrong(null, exc);
			}
		}

		/// <summary>
		/// Проверяет наличие необходимых параметров (безопасность)
		/// </summary>
		private void CheckNavigationParameter()
		{
			if (NavigationParameter == null)
			{
				throw new ArgumentNullException(nameof(NavigationParameter));
			}

			if (string.IsNullOrEmpty(NavigationParameter.ItinerarySignature))
			{
				throw new ArgumentException(nameof(NavigationParameter.ItinerarySignature));
			}
		}

		/// <summary>
		/// Формирует цены по пассажирам
		/// </summary>
		private void TranslatePricesAndPassengers()
		{
			var priceBreakdownModel = PriceBreakdown;

			// Without a price breakdown, the counts stay at one adult and the price labels keep
			// their previous text.
			ResetPassengers();

			if (PriceBreakdownExists)
			{
				// The total row appears only for more than one passenger; for example, a single
				// adult sees only the per-adult price.
				ShowTotalPrice = priceBreakdownModel.TotalPassengersCount > 1;
				PriceValueText = priceBreakdownModel.PerAdultAmount.ToMoneyString(priceBreakdownModel.CurrencyISOCode, true, true);
				LastKnownPriceValueText = string.Format(AppStrings.Favorite_Details_PriceFrom, _lastKnownPriceDate.FormattedDateAllowingYear());

				if (priceBreakdownModel.IsAdults)
				{
					// Each count is narrowed to a byte for storage and for the select request.
					_adultsCount = (byte)priceBreakdownModel.Adults.PassengersCount;
				}

				if (priceBreakdownModel.IsChildren)
				{
					_childrenCount = (byte)priceBreakdownModel.Children.PassengersCount;
				}

				if (priceBreakdownModel.IsInfants)
				{
					_infantsCount = (byte)priceBreakdownModel.Infants.PassengersCount;
				}

				if (ShowTotalPrice)
				{
					SetupTotalPriceLabels(priceBreakdownModel);
				}
			}
		}

		private void SetupTotalPriceLabels(PriceBreakdownViewModel priceBreakdownModel)
		{
			PriceTotalTitleText = GetTotalLabelWithPaxInfo(_adultsCount, _childrenCount, _infantsCount);
			// For example, 1 adult plus 1 infant whose breakdown has no accounting lines makes
			// this true; children or infants lacking accounting lines trigger it, while adults
			// never do.
			_needsTotalPriceUpdate = (priceBreakdownModel.IsChildren && !priceBreakdownModel.Children.HasAccountingLines) || (priceBreakdownModel.IsInfants && !priceBreakdownModel.Infants.HasAccountingLines);

			if (_needsTotalPriceUpdate)
			{
				PriceTotalValueText = AppStrings.FavoriteItnyDetails_TotalPrice_NoInfo;
			}
			else
			{
				PriceTotalValueText = priceBreakdownModel.TotalAmount.ToMoneyString(priceBreakdownModel.CurrencyISOCode, true, true);
			}

			// Both flags follow the same condition, so a missing total hides the breakdown link
			// and shows the no-price explanation.
			CanNavigateToPriceBreakdown = !_needsTotalPriceUpdate;
			ShowNoPriceDescription = _needsTotalPriceUpdate;
		}

		/// <summary>
		/// Выполняет проверку рейса на сервере.
		/// В случае успеха сразу переходит на экран <see cref="CheckoutViewModel"/>
		/// </summary>
		private void GetRepricingInfo()
		{
			if (Translator == null)
			{
				return;
			}

			// When logged out, the user is sent to authentication, and UserAuthenticated calls
			// this method again afterwards.
			if (!AuthManager.IsLoggedIn)
			{
				ProceedToAuth();
				AnalyticsTracker.OfferAnalytics.OnSigninRequired(FlowType, GlobalConstants.AnalyticsEvents.ItineraryDetailsType.favorite);
				return;
			}

			Task.Run(async () =>
			{
				try
				{
					// The busy flag and the empty title stand in for a loader on the button, which
					// is why the reachability check below runs without one.
					ProceedButtonBusy = true;
					ProceedButtonTitle = string.Empty;
					RaisePropertyChanged(() => ProceedButtonTitle);
					// Cleared first, so a failed or invalid request leaves no reservation key from
					// an earlier attempt.
					ReservationCacheKey = string.Empty;
					var apiIsReachable = await ConnectionHelper.CheckIsApiReachableWithAlarm(LoaderOption.WithoutLoader);
					if (!apiIsReachable)
					{
						// Returning here still runs finally, which restores the button.
						return;
					}

					// Cached before the request so that error navigation still has an itinerary if
					// the response lacks one.
					_itnyDtoCachedCopy = Translator.OfferDetailsDTO;
					var proceedResult = await _favoriteOfferDetailsManager.SelectFavoriteItinerary(Translator.Signature, _adultsCount, _childrenCount, _infantsCount, RequestPriority.UserInitiated)
						.ConfigureAwait(false);
					AnalyticsTracker.OnCheckPrice();

					if (!IsResponseValid(proceedResult))
					{
						return;
					}

					Translator.TranslateFromDto(proceedResult, FlowType, GlobalConstants.AnalyticsEvents.ItineraryDetailsType.favorite);

					// Captured before ReloadDataAction, because reloading reruns TranslateResult
					// and may reset _needsTotalPriceUpdate; the captured value chooses the handler
					// below.
					var isTotalPriceNeededToLoad = _needsTotalPriceUpdate;
					if (proceedResult.State.CanProceedWithState() || proceedResult.State == AirItineraryState.OK)
					{
						// Что-бы не перебивать ошибку sold out не перезагружаем данные в случае когда запрос был сделан с < 100%
						ReloadDataAction();
					}

					ReservationCacheKey = proceedResult?.ReservationCacheKey;

					if (isTotalPriceNeededToLoad)
					{
						HandleTotalPriceUpdate(proceedResult);
					}
					else
					{
						HandleRegularRepricing(proceedResult);
					}
				}
				catch (NetworkException exc)
				{
					// Unlike InitData, a network failure here keeps the user on the screen.
					Logger.Error(_caller, exc.Message, exc);
					AlertHelper.ShowOkDialog(
						exc.Message,
						AppStrings.Error_Network_Issue_Title,
						AppStrings.Message_Ok,
						null);
				}
				catch (Exception exc)
				{
					Logger.Error(_caller, exc.Message, exc);
					ShowSomethingWentWrong(null, exc);
				}
				finally
				{
					if (ProceedButtonBusy)
					{
						// Always restored at the end, whether the request succeeded, returned
						// early or threw.
						ProceedButtonBusy = false;
					}

					// Recomputed from the flag, which a reload may have cleared, so the button can
					// change from "update prices" to "continue".
					SetupProceedButtonTitle();
				}
			});
		}

		private void HandleRegularRepricing(FavoriteItinerarySelectNativeApiResponse proceedResult)
		{
			// OK means nothing changed on the server, so checkout proceeds directly; every
			// other state is shown as an itinerary error.
			if (proceedResult.State == AirItineraryState.OK)
			{
				GoToCheckout();
				return;
			}

			ShowItnyErrors(proceedResult);
			AnalyticsTracker.OfferAnalytics.OnContinueError(proceedResult, FlowType);
		}

		private void HandleTotalPriceUpdate(FavoriteItinerarySelectNativeApiResponse proceedResult)
		{
			// OK, PriceRise and PriceDrop count as the price update having succeeded, so no
			// error dialog is shown for them; OK still skips error analytics in the other
			// branch.
			var hasPriceChangedState = proceedResult.State == AirItineraryState.OK
				|| proceedResult.State == AirItineraryState.PriceRise
				|| proceedResult.State == AirItineraryState.PriceDrop;

			if (!hasPriceChangedState)
			{
				ShowItnyErrors(proceedResult);
				if (proceedResult.State != AirItineraryState.OK)
				{
					AnalyticsTracker.OfferAnalytics.OnContinueError(proceedResult, FlowType);
				}
			}

			// Any state that is not sold out, error states included, makes the price blink.
			if (!proceedResult.State.IsSoldOut())
			{
				RaisePropertyChanged(() => PriceBlink);
			}
		}

		private void SetupProceedButtonTitle()
		{
			// The title depends only on whether the total price still needs a server update.
			ProceedButtonTitle = _needsTotalPriceUpdate
				? AppStrings.FavoriteItnyDetails_ProceedButton_UpdatePrices
				: AppStrings.OfferDetails_ContinueBtnTitle;

			RaisePropertyChanged(() => ProceedButtonTitle);
		}

		private void ResetPassengers()
		{
			// One adult is the default when the breakdown lists no passengers.
			_adultsCount = 1;
			_childrenCount = 0;
			_infantsCount = 0;
		}

		protected override void ContinueAfterWarning()
		{
			// Once warnings are accepted, the flow continues with the server price check.
			GetRepricingInfo();
		}

		protected override async Task InitShownWarningsState()
		{
			try
			{
				// Keyed by the signature with an empty first argument; on failure the error is
				// only logged and IsAnyWarningShown keeps its current value.
				var isShown = await _favoriteOfferDetailsManager.IsWarningsShown(string.Empty, Translator.Signature)
					.ConfigureAwait(false);
				IsAnyWarningShown = isShown;
			}
			catch (Exception exc)
			{
				Logger.Error($"{nameof(FavoriteItineraryDetailsViewModel)}.{nameof(InitShownWarningsState)}", exc.Message, exc);
			}
		}

		protected override async void SetWarningsAsShown()
		{
			if (IsAnyWarningShown)
			{
				return;
			}

			try
			{
				await _favoriteOfferDetailsManager.SetWarningsShown(string.Empty, Translator.Signature)
					.ConfigureAwait(false);
			}
			catch (Exception exc)
			{
				Logger.Error($"{nameof(FavoriteItineraryDetailsViewModel)}.{nameof(SetWarningsAsShown)}", exc.Message, exc);
			}

			// Set even if saving failed, so warnings are not shown again while this screen is
			// open.
			IsAnyWarningShown = true;
		}

		protected override void ShowPendingWarning(WarningDialogContent warningDialogContent)
		{
			base.ShowPendingWarning(warningDialogContent);
			// Tracked with the favorite details type after the base has shown the warning.
			AnalyticsTracker.OnWarning(warningDialogContent, FlowType.Regular, GlobalConstants.AnalyticsEvents.ItineraryDetailsType.favorite);
		}

		/// <summary>
		/// Перезагружает данные на экрана. Выполняется когда перепроверка цен на сервере закончилась с
		/// результатом <see cref="AirItineraryState.OK"/>
		/// </summary>
		private void ReloadDataAction()
		{
			try
			{
				// Retranslates from the translator that repricing updated in place, and then
				// notifies listeners as InitData does.
				TranslateResult();

				EventHub.Publish(new FavoriteItineraryDetailsObtained());
			}
			catch (Exception exc)
			{
				Logger.Error(_caller, exc.Message, exc);
				// A failed reload shows the generic error but keeps the screen open.
				ShowSomethingWentWrong(null, exc);
			}
		}

		/// <summary>
		/// The base reload hook uses the same path as the reload after repricing.
		/// </summary>
		protected override void ReloadDataAndScreen() => ReloadDataAction();
	}
}
