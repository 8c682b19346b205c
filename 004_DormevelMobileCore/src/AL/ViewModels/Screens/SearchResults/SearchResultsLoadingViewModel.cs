/*
 * Runs the loading screen while a flight search is in progress. ViewCreated subscribes to restart
 * messages and starts a search. RunSearch subscribes to cached-result and final-result events,
 * resets the spinner and awaits the results manager; each failure type becomes a dialog or a
 * direct return to an earlier screen. Cached results refresh the last-known title. The final
 * result leads to a per-leg, package or exchange results screen; if the app was not in the
 * foreground, this step waits for ViewAppeared. A counter of running searches makes sure the
 * result subscriptions are added once, and a restart is ignored while a search is running.
 */
using System;
using System.Linq;
using System.Threading;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Core.AL.Device.Enums;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchFlights;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.PassengersInfo;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.SpinnerControl;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Managers.SearchResults;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.SL.Exceptions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults
{
	public class SearchResultsLoadingViewModel : BaseSearchResultsViewModel<SearchResultsLoadingNavigationParameter>,
		ISubscriber<CachedSearchResultObtained>, ISubscriber<SearchResultObtained>, ISubscriber<RestartSearchMessage>
	{
		private readonly IDeviceInfoService _deviceInfo;
		private readonly IMulticityAnalytics _multicitySummaryAnalytics;

		private IAppState _appState;
		/// <summary>
		/// Set when the final result arrives while the app is not in the foreground. ViewAppeared
		/// reads it, together with the stored results type, to complete the deferred navigation.
		/// </summary>
		private bool _searchResultIsReadyOnBackground;
		private SearchResultsType _backgroundResultsABTestMode;
		/// <summary>
		/// The number of RunSearch calls that have not finished yet; zero means no search is
		/// running and a new one may start.
		/// </summary>
		private int _interlockedSubscriptionCounter;

		private IAppState AppState => _appState ?? (_appState = App.IoCContainer.Resolve<IAppState>());

		public PassengersInfoEditorWidget PassengersEditor;

		private SearchSpinnerControlViewModel _spinnerViewModel;
		public SearchSpinnerControlViewModel SpinnerViewModel => _spinnerViewModel ?? (_spinnerViewModel = App.IoCContainer.Resolve<SearchSpinnerControlViewModel>());

		public bool IsExchangeSearch => NavigationParameter?.InputFlow == BL.SearchFlights.Contracts.FlowType.ChangeDates;
		/// <summary>
		/// The second format argument is always empty. When there is no last known price, the date
		/// slot is empty as well.
		/// </summary>
		public string LastKnownPriceTitle => string.Format(
			Resources.AppStrings.SearchResult_LastKnownPriceTitle,
			LastKnownPrice?.FoundDate.ToLocalTime().FormattedDate() ?? string.Empty,
			string.Empty);
		public string LastKnownCachedPricesTitle { get; private set; }
		public string PricesPerAdultTitle => Resources.AppStrings.SearchResult_PricesArePerAdult;
		public CachedSearchResults CachedResults => SearchResultsManager.CachedResults;
		public bool IsExistsLastKnownPastSearhPrice => LastKnownPrice != null && LastKnownPrice.HasPrice;
		public bool IsAnyCachedResults => CachedResults?.Itineraries != null && CachedResults.Itineraries.Count > 0;
		/// <summary>
		/// The last-search container is needed when there are cached itineraries, or a past price,
		/// or both.
		/// </summary>
		public bool IsLastSearchContainerNeeded => IsAnyCachedResults || IsExistsLastKnownPastSearhPrice;

		/// <summary>
		/// Guards ViewAppeared and ViewDisappeared, so the base calls and the spinner start and
		/// stop run once for each appear and disappear pair even if the platform repeats them.
		/// </summary>
		private bool _appeared;

		public SearchResultsLoadingViewModel(IDeviceInfoService deviceInfo, IMulticityAnalytics multicitySummaryAnalytics)
		{
			_deviceInfo = deviceInfo;
			_multicitySummaryAnalytics = multicitySummaryAnalytics;
		}

		public override void ViewCreated()
		{
			base.ViewCreated();

			// The restart subscription lasts for the screen's whole life and is removed in
			// ViewDestroy. The result subscriptions belong only to a running search.
			EventHub.Subscribe<RestartSearchMessage>(this);
			InitAndRunSearchIfNeeded();
		}

		public override void ViewAppeared()
		{
			if (_appeared)
			{
				return;
			}

			_appeared = true;
			base.ViewAppeared();
			// A result that arrived in the background is handled here, and the flag is cleared
			// first so it cannot navigate twice.
			if (_searchResultIsReadyOnBackground)
			{
				_searchResultIsReadyOnBackground = false;
				NavigateToSearchResults(_backgroundResultsABTestMode);
			}

			SpinnerViewModel.StartSpinner();
		}

		public override void ViewDisappeared()
		{
			if (!_appeared)
			{
				return;
			}

			_appeared = false;
			base.ViewDisappeared();

			SpinnerViewModel.StopSpinner();
		}

		public override void ViewDestroy()
		{
			// The current search is stopped before unsubscribing, so a late result cannot navigate
			// away from a screen that is being destroyed.
			SearchResultsManager.StopCurrentSearch();
			SpinnerViewModel.StopSpinner();
			EventHub.Unsubscribe(this);
			base.ViewDestroy();
		}

		protected override string Caller => nameof(SearchResultsLoadingViewModel);

		public async void RunSearch()
		{
			// This check runs outside the try, so its exception is not handled by the error
			// dialogs below.
			if (NavigationParameter == null)
			{
				throw new NullReferenceException(nameof(NavigationParameter));
			}

			// Example: the first call raises the counter from 0 to 1 and subscribes; a second call
			// that overlaps it raises the counter to 2 and skips subscribing. The finally blocks
			// then lower it to 1 and 0, and only the last one unsubscribes.
			Interlocked.Increment(ref _interlockedSubscriptionCounter);

			if (_interlockedSubscriptionCounter == 1)
			{
				EventHub.Subscribe<CachedSearchResultObtained>(this);
				EventHub.Subscribe<SearchResultObtained>(this);
			}

			SpinnerViewModel.Reset();
			SpinnerViewModel.StartSpinner();
			// Progress is set to zero after the reset and start, so each run begins from an empty
			// indicator.
			SpinnerViewModel.CurrentProgress = 0;

			SearchResultAnalytics.OnStartSearch(SearchWizard, NavigationParameter);
			if (SearchModel.Flights.TripType == TripType.MultiCity)
			{
				// Multi-city searches also report their leg count and input flow to the multi-city
				// analytics.
				_multicitySummaryAnalytics.OnStartMulticitySearch(SearchModel.Flights.Legs.Count,
					NavigationParameter.InputFlow);
			}

			// Every failure is logged, and its dialog returns to an earlier screen through
			// NavigateBack when confirmed. A progress cancellation skips the dialog and navigates
			// back directly; a cancelled operation is shown as a timeout.
			try
			{
				await SearchResultsManager.LoadSearchWizardResults(NavigationParameter.InputFlow);
			}
			catch (NetworkException networkException)
			{
				Logger.Error(Caller, networkException.Message, networkException);

				AlertHelper.ShowOkDialog(networkException.Message,
					Resources.AppStrings.Error_Network_Issue_Title,
					Resources.AppStrings.Message_Ok,
					NavigateBack);
			}
			catch (OperationCanceledException operationEx)
			{
				Logger.Error(Caller, $"Exception during {nameof(RunSearch)}() method work. Message : {operationEx.Message}", operationEx);
				AlertHelper.ShowOkDialog(Resources.AppStrings.SearchResult_TimeOutText,
					Resources.AppStrings.SearchResults_ErrorDialogEmptyStateTitle,
					Resources.AppStrings.Message_Ok,
					NavigateBack);
			}
			catch (AirSearchProgressCancelledException cancelEx)
			{
				Logger.Debug(Caller, cancelEx?.Message ?? nameof(AirSearchProgressCancelledException));
				NavigateBack();
			}
			catch (DormevelException airSearchDormevelExceptions)
			{
				Logger.Error(Caller, $"Exception during {nameof(RunSearch)}() method work. Message : {airSearchDormevelExceptions.Message}", airSearchDormevelExceptions);

				AlertHelper.ShowOkDialog(airSearchDormevelExceptions.Message,
					Resources.AppStrings.SearchResults_ErrorDialogEmptyStateTitle,
					Resources.AppStrings.Message_Ok,
					NavigateBack);
			}
			catch (AirSearchValidationException airSearchValidationException)
			{
				Logger.Error(Caller, $"Exception during {nameof(RunSearch)}() method work. Message : {airSearchValidationException.Message}", airSearchValidationException);

				AlertHelper.ShowOkDialog(airSearchValidationException.Message,
					Resources.AppStrings.SearchWizard_ValidationAlertTitle,
					Resources.AppStrings.Message_Ok,
					NavigateBack);
			}
			catch (Exception e)
			{
				Logger.Error(Caller, $"Exception during {nameof(RunSearch)}() method work. Message : {e.Message}", e);
				ShowSomethingWentWrong(NavigateBack, e);
			}
			finally
			{
				// The counter is lowered whether the search succeeded or failed, so a failed run
				// does not block later restarts.
				Interlocked.Decrement(ref _interlockedSubscriptionCounter);

				// Only the last search to finish stops the spinner and drops the result
				// subscriptions.
				if (_interlockedSubscriptionCounter <= 0)
				{
					SpinnerViewModel.StopSpinner();
					EventHub.Unsubscribe<CachedSearchResultObtained>(this);
					EventHub.Unsubscribe<SearchResultObtained>(this);
				}
			}
		}

		public override void LoadLastKnownPriceIfNeeded(bool force = false)
		{
			// The change-dates flow never loads a last known price; other flows defer to the base
			// behaviour.
			if (NavigationParameter?.InputFlow == BL.SearchFlights.Contracts.FlowType.ChangeDates)
			{
				return;
			}

			base.LoadLastKnownPriceIfNeeded(force);
		}

		public void HandleEvent(CachedSearchResultObtained message)
		{
			TranslateCachedSearchResult();
		}

		public void HandleEvent(SearchResultObtained message)
		{
			// In the background, only the result type is stored. Navigation waits for the next
			// ViewAppeared.
			if (AppState.ApplicationState != ApplicationState.Foreground)
			{
				_searchResultIsReadyOnBackground = true;
				_backgroundResultsABTestMode = message.ResultsType;
				return;
			}

			_searchResultIsReadyOnBackground = false;
			NavigateToSearchResults(message.ResultsType);
		}

		public void HandleEvent(RestartSearchMessage message)
		{
			InitAndRunSearchIfNeeded();
		}

		private void InitAndRunSearchIfNeeded()
		{
			// A restart that arrives while a search is running is dropped, because the counter is
			// above zero.
			if (_interlockedSubscriptionCounter == 0)
			{
				InitSearchState();
				RunSearch();
			}
		}

		private async void NavigateToSearchResults(SearchResultsType searchResultsType)
		{
			// On Android, the earlier screens are removed from the stack before the results screen
			// is opened.
			if (_deviceInfo.GetDeviceType() == GlobalConstants.Application.AndroidDevice)
			{
				await Navigator.RemovePreviousScreensFromStack();
			}

			var type = GetSearchResultsType(searchResultsType, SearchModel.Flights.TripType, NavigationParameter.InputFlow);
			var param = GetSearchResultsParameter(searchResultsType, SearchModel.Flights.TripType);

			await Navigator.NavigateTo(new SingleScreen(type, param));
		}

		/// <summary>
		/// Example: a round trip with PerLeg results in the ChangeDates flow gives
		/// PerLegRtExchangeResutsViewModel. Multi-city trips ignore the results type, and any
		/// non-PerLeg type gives a package screen.
		/// </summary>
		private Type GetSearchResultsType(SearchResultsType searchResultsType, TripType tripType, BL.SearchFlights.Contracts.FlowType flowType)
		{
			var isExchange = flowType == BL.SearchFlights.Contracts.FlowType.ChangeDates;

			if (tripType == TripType.MultiCity)
			{
				if (!isExchange)
				{
					return typeof(PerLegMcSearchResutsViewModel);
				}

				return typeof(Exchanges.PerLegMcExchangeResutsViewModel);
			}

			if (searchResultsType == SearchResultsType.PerLeg)
			{
				if (!isExchange)
				{
					return typeof(PerLegRtSearchResutsViewModel);
				}

				return typeof(Exchanges.PerLegRtExchangeResutsViewModel);
			}

			if (!isExchange)
			{
				return typeof(PackageSearchResultsViewModel);
			}

			return typeof(Exchanges.PackageExchangeResultsViewModel);
		}

		private object GetSearchResultsParameter(SearchResultsType searchResultsType, TripType tripType)
		{
			// Multi-city and PerLeg results both use the per-leg parameter, matching the screen
			// types chosen in GetSearchResultsType; everything else gets the package parameter.
			if (tripType == TripType.MultiCity)
			{
				return new SearchResultsPerLegNavigationParameter(NavigationParameter);
			}

			if (searchResultsType == SearchResultsType.PerLeg)
			{
				return new SearchResultsPerLegNavigationParameter(NavigationParameter);
			}

			return new SearchResultsPackageNavigationParameter(NavigationParameter);
		}

		public override void NavigateBack()
		{
			// A missing parameter is treated like BackToRoot.
			if (NavigationParameter == null || NavigationParameter.FailedSearchNavigation == FailedSearchNavigation.BackToRoot)
			{
				Navigator.BackToRoot();
			}
			else if (NavigationParameter.FailedSearchNavigation == FailedSearchNavigation.BackToCalendar)
			{
				// BackToCalendar returns to the dates input screen.
				Navigator.BackTo(new SingleScreen(typeof(TripDatesInputViewModel), new SearchWizardNavigationParameter(NavigationParameter)));
			}
			else
			{
				// Any other failed-search navigation value returns to the search summary.
				Navigator.BackTo(new SingleScreen(typeof(SearchSummaryViewModel), new SearchWizardNavigationParameter(NavigationParameter)));
			}
		}

		/// <summary>
		/// Example: two adults with every cached itinerary priced for one passenger gives true; one
		/// adult with no children or infants gives false; an empty cache always gives false.
		/// </summary>
		public bool IsPricePerAdultTitleNedeed()
		{
			if (!IsSinglePaxCachedResults())
			{
				return false;
			}

			var hasAdditionalPax = SearchModel.Children > 0 || SearchModel.Infants > 0;
			var hasMultiPax = SearchModel.Adults > 1;

			return hasAdditionalPax || hasMultiPax;
		}

		private bool IsSinglePaxCachedResults()
		{
			if (IsAnyCachedResults)
			{
				// All is only reached with a non-empty list, so an empty cache does not count as
				// single-passenger.
				return CachedResults.Itineraries.All(i => i.PaxCount == 1);
			}

			return false;
		}

		private void InitSearchState()
		{
			_searchResultIsReadyOnBackground = false;
			// Each new search gets a fresh passengers editor bound to this view model.
			PassengersEditor = new PassengersInfoEditorWidget(this);
		}

		private void TranslateCachedSearchResult()
		{
			if (IsAnyCachedResults)
			{
				// The title shows how long ago the cached results were posted; the second argument
				// is left empty.
				LastKnownCachedPricesTitle = string.Format(
					Resources.AppStrings.SearchResult_LastKnownPricesTitle,
					CachedResults.DatePosted.GetFormattedSpan(),
					string.Empty);
			}
			else
			{
				LastKnownCachedPricesTitle = string.Empty;
			}

			// The change is raised for CachedResults, the computed property that reads from the
			// manager, so bindings fetch the new cache.
			RaisePropertyChanged(() => CachedResults);
		}

		protected override void Dispose(bool disposing)
		{
			// The spinner is disposed only if it was ever created. Clearing the field means any
			// later access through SpinnerViewModel resolves a new instance.
			if (disposing && _spinnerViewModel != null)
			{
				_spinnerViewModel.Dispose();
				_spinnerViewModel = null;
			}

			base.Dispose(disposing);
		}
	}
}
