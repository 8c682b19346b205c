/*
 * Holds the shared state and flows of the itinerary details screens. Derived screens load the
 * itinerary and call TranslateResult, which fills the rows, value tag, price breakdown, favorite
 * flag and banners from Translator. Before going on, CheckWarningsAndProceed queues the offer
 * warning groups, shows them as dialogs one at a time, and only then calls ContinueAfterWarning.
 * Sign-in is a round trip: ProceedToAuth sets AuthInProgress and a one-shot way back, and
 * ViewAppeared ends it. Error and warning dialogs subscribe to their answer event just before they
 * show and unsubscribe when the answer comes, so the screen listens only while such a dialog is
 * open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails.Messages;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.PatternHolders;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FavoriteItineraryDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.FareRules;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ValueTags;
using Dormevel.Mobile.Core.AL.WebView.Analytics;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Formatters;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer
{
	/// <summary>
	/// Base of the itinerary details screens (search offer, favorite, held reservation): the
	/// translated rows, price breakdown, value tag and banners, the favorite toggle, the offer
	/// warnings shown one by one before going on, sign-in before checkout, the itinerary error
	/// dialogs and the checkout web view.
	/// </summary>
	public abstract class BaseItineraryDetailsViewModel<TBanner, TNavParam, TTranslator> : BaseScreenViewModel<TNavParam>,
		ICheckoutSource,
		ISubscriber<OfferErrorOptionSelected>,
		ISubscriber<OfferWarningOptionSelected>,
		ISubscriber<OfferAmenitiesFareRulesSelected>
		where TBanner : ConfidenceViewModel
		where TNavParam : class
		where TTranslator : OfferDetailsTranslator
	{
		private IAuthenticationManager _authManager;
		private ISearchResultWebLauncher _webLauncher;
		private ErrorFactoryHub _errorsFactory;
		private WarningFactoryHub _warningsFactory;
		/// <summary>
		/// Warning groups still to show. CheckWarningsAndProceed refills it, and a Cancel answer
		/// empties it.
		/// </summary>
		private Queue<WarningDialogContent> _pendingWarnings = new Queue<WarningDialogContent>();
		private bool _isLoading;
		private bool _isFavoriteItinerary;

		/// <summary>
		/// These services are resolved from the container on first use and then kept.
		/// </summary>
		protected IAuthenticationManager AuthManager => _authManager ?? (_authManager = IoCContainer.Resolve<IAuthenticationManager>());
		protected IItineraryFavoritesManager FavoritesManager { get; }
		private ISearchResultWebLauncher WebLauncher => _webLauncher ?? (_webLauncher = IoCContainer.Resolve<ISearchResultWebLauncher>());
		private ErrorFactoryHub ErrorsFactory => _errorsFactory ?? (_errorsFactory = IoCContainer.Resolve<ErrorFactoryHub>());
		private WarningFactoryHub WarningsFactory => _warningsFactory ?? (_warningsFactory = IoCContainer.Resolve<WarningFactoryHub>());

		protected abstract FlowType FlowType { get; }
		protected abstract GlobalConstants.AnalyticsEvents.Confidence.screen_type ConfidenceScreenType { get; }
		protected abstract GlobalConstants.AnalyticsEvents.analytics_screen_source AnalyticsScreenSource { get; }
		public abstract GlobalConstants.AnalyticsEvents.checkout_source Source { get; }

		protected TTranslator Translator { get; set; }

		/// <summary>
		/// Key of the reservation that checkout opens.
		/// </summary>
		protected string ReservationCacheKey { get; set; }

		/// <summary>
		/// Set once the warnings of this itinerary have been shown, so they are not shown again.
		/// </summary>
		protected bool IsAnyWarningShown { get; set; }

		/// <summary>
		/// True from the sign-in request until the screen appears again.
		/// </summary>
		protected bool AuthInProgress { get; private set; }

		public List<IOfferDetailsRow> OfferDetails { get; protected set; }
		public TBanner BannerViewModel { get; protected set; }
		public EntryRulesBannerViewModel EntryRulesModel { get; protected set; }
		public PriceBreakdownViewModel PriceBreakdown { get; private set; }
		public bool PriceBreakdownExists => PriceBreakdown != null;
		public IOfferValueTag ValueTag { get; private set; }
		public bool ValueTagExists => ValueTag != null;
		public AirItineraryTypeNativeApiResponse ItineraryType { get; protected set; }
		public bool IsAlternativeDates { get; protected set; }
		public bool IsDataReady { get; protected set; }
		public string ScreenTitle { get; protected set; }

		public bool IsLoading
		{
			get => _isLoading;
			protected set
			{
				_isLoading = value;
				RaisePropertyChanged(() => IsLoading);
			}
		}

		public bool IsFavoriteItinerary
		{
			get => _isFavoriteItinerary;
			protected set
			{
				_isFavoriteItinerary = value;
				RaisePropertyChanged(() => IsFavoriteItinerary);
			}
		}

		#region ICheckoutSource

		/// <summary>
		/// Set by UserAuthenticated when a sign-in this screen waited for ends logged in.
		/// </summary>
		public bool SigninRequestCompleted { get; private set; }
		public bool CheckoutTracked { get; set; }
		public FlowType CheckoutMode => FlowType;

		#endregion

		protected BaseItineraryDetailsViewModel(IItineraryFavoritesManager favoritesManager)
		{
			FavoritesManager = favoritesManager;
			// Activator.CreateInstance needs a public parameterless constructor on TBanner. It
			// gives a banner that is not null before any translation.
			BannerViewModel = Activator.CreateInstance<TBanner>();
			// Stays hidden until InitEntryRulesBanner runs during TranslateResult.
			EntryRulesModel = new EntryRulesBannerViewModel { Visible = false };
		}

		public abstract void InitData();
		public abstract Task OnFavoriteClick();
		public abstract void NavigateToFareRules();
		protected abstract void ContinueAfterWarning();
		protected abstract Task InitShownWarningsState();
		protected abstract void SetWarningsAsShown();
		protected abstract void PrepareErrorNavigationPattern(AirItineraryResponseBase itnyDto);
		protected abstract void InitEntryRulesBanner();
		protected abstract void ReloadDataAndScreen();

		#region Lifecycle

		public override void ViewCreated()
		{
			base.ViewCreated();
			// Fare-rules requests are handled only while the view exists; ViewDestroy removes the
			// subscription.
			EventHub.Subscribe<OfferAmenitiesFareRulesSelected>(this);
		}

		public override void ViewDestroy()
		{
			base.ViewDestroy();
			EventHub.Unsubscribe<OfferAmenitiesFareRulesSelected>(this);
		}

		/// <summary>
		/// Coming back from the sign-in screens ends the sign-in: a signed-in user goes on.
		/// </summary>
		public override void ViewAppeared()
		{
			base.ViewAppeared();

			// When no sign-in is pending, appearing does nothing more.
			if (!AuthInProgress)
				return;

			// A sign-in left without logging in must not leave the way back armed.
			IoCContainer.Resolve<LoginPatternHolder>().ClearOneShotPattern();
			// The flags are reset whether or not the user logged in, so a later appearance does
			// not repeat this.
			ResetAuthFlags();
			if (AuthManager.IsLoggedIn)
				UserAuthenticated();
		}

		#endregion

		#region Translation

		protected virtual void TranslateResult()
		{
			// Set on the translator before any rows are read from it, so the rows read next use
			// it.
			Translator.SetIsAlternativeDates(IsAlternativeDates);
			OfferDetails = Translator.GetFlatDetailsRows();
			ValueTag = Translator.GetValueTag();
			// Without passenger data there is no breakdown. A null response, itinerary or
			// passenger list leaves PriceBreakdown null, and ShowPriceBreakdown then does nothing.
			PriceBreakdown = Translator.OfferDetailsDTO?.AirItinerary?.Passengers == null ? null : Translator.GetPricebreakdown();
			IsFavoriteItinerary = FavoritesManager.GetIsFavorite(Translator.Signature);

			InitConfidenceBanner();
			InitEntryRulesBanner();
		}

		/// <summary>
		/// The banner comes from remote config and shows only for itineraries under a waiver.
		/// </summary>
		protected virtual void InitConfidenceBanner()
		{
			// Falls back to a new TBanner when remote config gives none, so BannerViewModel is not
			// null after this.
			BannerViewModel = ConfidenceViewModel.GetConfidenceBanner<TBanner>(ConfidenceScreenType) ?? Activator.CreateInstance<TBanner>();
			// &= keeps the banner visible only if config showed it and a waiver applies. With no
			// translator it is hidden.
			BannerViewModel.Visible &= Translator?.IsWaiverApplicable() ?? false;
		}

		/// <summary>
		/// Dates, cabin and passengers of the itinerary in one line each.
		/// </summary>
		protected ItnyInfoViewModel TranslateItnyShortInfo(int passengersCount)
		{
			// One date per leg, from its first sector. Legs without sectors or with a default date
			// are dropped, so legs dated A, none and B give [A, B]. With no translator or legs,
			// the array is empty.
			var dates = Translator?.Legs?
				.Select(l => l.Sectors?.FirstOrDefault()?.DepartureDate ?? default(DateTime))
				.Where(d => d != default(DateTime))
				.ToArray() ?? new DateTime[0];

			return new ItnyInfoViewModel
			{
				DatesText = DateFormatter.GetDatesTitle(false, 5, dates),
				CabinText = Translator?.GetCabinName(),
				PassengersAmountText = $"{passengersCount} {AppStrings.SearchSummary_Passengers}"
			};
		}

		protected string GetTotalLabelWithPaxInfo(int adults, int children, int infants)
		{
			// Fills the summary format with the adult, child and infant counts in that order, in
			// parentheses after the total label.
			return $"{AppStrings.Total} ({string.Format(AppStrings.PassengersControl_SummaryText, adults, children, infants)})";
		}

		#endregion

		#region Responses and errors

		/// <summary>
		/// An expired or unavailable itinerary is handled here and gives false.
		/// </summary>
		protected bool IsResponseValid(AirItineraryResponseBase dto)
		{
			// A null response counts as a failure rather than an invalid itinerary, so it throws
			// instead of returning false.
			if (dto == null)
				throw new DormevelException("Itinerary response is empty");

			if (!dto.State.ItnyIsInvalid())
				return true;

			// Invalid states go through HandleInvalidResponse, which derived screens may override
			// instead of showing the dialog.
			HandleInvalidResponse(dto);
			return false;
		}

		protected virtual void HandleInvalidResponse(AirItineraryResponseBase response)
		{
			ShowItnyErrors(response);
		}

		protected virtual ErrorCreationParams GetErrorCreationParams(AirItineraryResponseBase itnyDto)
		{
			return new ErrorCreationParams
			{
				ProceedResultDTO = itnyDto,
				OfferType = OfferType.SearchResults
			};
		}

		/// <summary>
		/// Shows the dialog of the itinerary state, if it has one, after arming the navigation
		/// that follows it.
		/// </summary>
		protected void ShowItnyErrors(AirItineraryResponseBase itnyDto)
		{
			var dialogViewModel = ErrorsFactory.GetDialogViewModel(GetErrorCreationParams(itnyDto));
			// A state without a dialog shows nothing and sets up no navigation.
			if (dialogViewModel == null)
				return;

			// The pattern is prepared and the subscription made before the dialog opens, so the
			// answer finds both ready.
			PrepareErrorNavigationPattern(itnyDto);
			EventHub.Subscribe<OfferErrorOptionSelected>(this);
			Navigator.NavigateTo(new DialogNavigationPoint(dialogViewModel));
		}

		public virtual void HandleEvent(OfferErrorOptionSelected message)
		{
			// The base only stops listening. Overrides act on the chosen option.
			EventHub.Unsubscribe<OfferErrorOptionSelected>(this);
		}

		#endregion

		#region Warnings

		/// <summary>
		/// Shows the offer warnings one group at a time, then goes on; once shown they are skipped.
		/// </summary>
		protected void CheckWarningsAndProceed()
		{
			// If the warnings were already shown, or there is no translator, the flow goes
			// straight on.
			if (IsAnyWarningShown || Translator == null)
			{
				ContinueAfterWarning();
				return;
			}

			// A new queue on each call drops any groups left from an earlier run.
			_pendingWarnings = new Queue<WarningDialogContent>(Translator.GetOfferWarnings().GetWarningGroups());
			ShowNextWarningOrContinue();
		}

		protected virtual void ShowPendingWarning(WarningDialogContent warningDialogContent)
		{
			var dialogViewModel = WarningsFactory.GetDialogViewModel(new WarningCreationParams(warningDialogContent));
			// A group with no dialog is skipped and the next one is tried through
			// ShowNextWarningOrContinue.
			if (dialogViewModel == null)
			{
				ShowNextWarningOrContinue();
				return;
			}

			// Subscribes before the dialog opens so its answer comes back here.
			EventHub.Subscribe<OfferWarningOptionSelected>(this);
			Navigator.NavigateTo(new DialogNavigationPoint(dialogViewModel));
		}

		/// <summary>
		/// Option 0 is Cancel, option 1 is Continue.
		/// </summary>
		public void HandleEvent(OfferWarningOptionSelected message)
		{
			EventHub.Unsubscribe<OfferWarningOptionSelected>(this);

			// In the base handling, Cancel ends the chain: warnings are not marked shown and
			// ContinueAfterWarning is not called.
			if (message.OptionIndex == 0)
			{
				OnNegativeWarningOptionClick(message.ViewModel.WarningType);
				return;
			}

			ShowNextWarningOrContinue();
		}

		protected virtual void OnNegativeWarningOptionClick(WarningGroup warningType)
		{
			// Drops the remaining groups, so no further warning dialog follows this Cancel.
			_pendingWarnings.Clear();
		}

		private void ShowNextWarningOrContinue()
		{
			// Warnings are marked shown and the flow goes on only after the last group is answered
			// or skipped. For two groups: show the first, Continue, show the second, Continue,
			// then go on.
			if (_pendingWarnings.Count == 0)
			{
				SetWarningsAsShown();
				ContinueAfterWarning();
				return;
			}

			ShowPendingWarning(_pendingWarnings.Dequeue());
		}

		#endregion

		#region Sign-in

		/// <summary>
		/// Opens sign-in; after a sign-in the login flow returns to this screen.
		/// </summary>
		protected virtual void ProceedToAuth()
		{
			// Set first so that ViewAppeared knows, on return, that a sign-in was started.
			SetAuthFlag();

			// Targets the runtime type, so each derived screen comes back to itself.
			IoCContainer.Resolve<LoginPatternHolder>()
				.SetOneShotPattern(new BackToScreenNavigation(new SingleScreen(GetType())));

			var authPattern = IoCContainer.Resolve<AuthenticationOnOfferNeeded>();
			// The screen source goes to the sign-in flow as the enum's name.
			authPattern.NavigationParameter.AnalyticsScreenSourceCode = AnalyticsScreenSource.ToString();
			authPattern.ExecutePattern();
		}

		protected virtual void SetAuthFlag()
		{
			AuthInProgress = true;
		}

		protected virtual void ResetAuthFlags()
		{
			AuthInProgress = false;
		}

		protected virtual void UserAuthenticated()
		{
			SigninRequestCompleted = true;
		}

		#endregion

		#region Navigation

		protected void GoToCheckout()
		{
			// Registers this screen as the checkout source before the web view opens.
			CheckoutTracker.Instance.Setup(this);
			// The URL is the checkout format filled with ReservationCacheKey, so derived screens
			// set the key before calling this.
			WebLauncher.OpenCheckout(string.Format(GlobalConstants.WebSite.CheckoutUrlFormat, ReservationCacheKey), ItineraryType, IsAlternativeDates);
		}

		public virtual void ShowPriceBreakdown()
		{
			if (PriceBreakdownExists)
				Navigator.NavigateTo(new DialogNavigationPoint(PriceBreakdown));
		}

		protected async Task<bool> NavigateToSearchResultsFareRules(string cacheKey, string itineraryHash)
		{
			// Returns false with no navigation when the reachability check fails.
			if (!await ConnectionHelper.CheckIsApiReachableWithAlarm(LoaderOption.StartAndStop))
				return false;

			Navigator.NavigateTo(new SingleScreen(typeof(FareRulesViewModel), new SearchResultFareRulesNavigationParameters
			{
				CacheKey = cacheKey,
				ItitneraryHash = itineraryHash
			}));
			return true;
		}

		/// <summary>
		/// Fare rules picked from the amenities go through the same derived NavigateToFareRules as
		/// the menu option.
		/// </summary>
		public void HandleEvent(OfferAmenitiesFareRulesSelected message)
		{
			NavigateToFareRules();
		}

		protected virtual void PutMenuOptions(List<DialogOption> options)
		{
			// The order here is the menu order: the price breakdown comes first, then the fare
			// rules.
			PutNavigateToPriceBreakdown(options);
			PutNavigateToFareRules(options);
		}

		protected void PutNavigateToPriceBreakdown(List<DialogOption> options)
		{
			options.Add(new DialogOption
			{
				Title = AppStrings.Offer_Menu_FareBreakdown,
				Kind = DialogOptionKind.Neutral,
				OptionAction = ShowPriceBreakdown
			});
		}

		protected void PutNavigateToFareRules(List<DialogOption> options)
		{
			options.Add(new DialogOption
			{
				Title = AppStrings.Offer_Menu_FareRules,
				Kind = DialogOptionKind.Neutral,
				OptionAction = NavigateToFareRules
			});
		}

		#endregion

		#region Favorites

		/// <summary>
		/// Adds or removes the itinerary; true when the server took the change.
		/// </summary>
		protected async Task<bool> ToggleFavorite(string cacheKey, string itineraryId)
		{
			// Without translated data there is no signature, so nothing is toggled.
			if (Translator == null)
				return false;

			try
			{
				// The current state picks the call. A favorite is removed by signature; anything
				// else is added with the cache key, itinerary id and signature.
				var changed = IsFavoriteItinerary
					? await FavoritesManager.MarkAsUnfavorite(Translator.Signature).ConfigureAwait(false)
					: await FavoritesManager.MarkAsFavorite(cacheKey, itineraryId, Translator.Signature).ConfigureAwait(false);

				// The flag flips only when the manager reports a change. A false result leaves it
				// as it is.
				if (changed)
					IsFavoriteItinerary = !IsFavoriteItinerary;

				return changed;
			}
			catch (NetworkException ex)
			{
				// Network failures show their own message in an OK dialog. Any other failure gets
				// the generic error.
				Logger.Error(GetType().Name, ex.Message, ex);
				AlertHelper.ShowOkDialog(ex.Message, AppStrings.Error_Network_Issue_Title, AppStrings.Message_Ok);
			}
			catch (Exception ex)
			{
				Logger.Error(GetType().Name, ex.Message, ex);
				ShowSomethingWentWrong(null, ex);
			}

			// The toggle failed, so the current state is raised again for the view to restore.
			IsFavoriteItinerary = IsFavoriteItinerary;
			return false;
		}

		protected async Task DislikeItinerary()
		{
			// Only removes the favorite; a false result leaves the flag unchanged. Exceptions are
			// not caught here.
			if (await FavoritesManager.MarkAsUnfavorite(Translator.Signature).ConfigureAwait(false))
				IsFavoriteItinerary = false;
		}

		#endregion
	}
}
