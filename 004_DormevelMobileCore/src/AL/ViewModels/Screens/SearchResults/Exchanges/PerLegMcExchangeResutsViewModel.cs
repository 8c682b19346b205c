/*
 * Multi-city per-leg results for exchanges. Tapping a leg either advances to the next leg's
 * selection or, when no further step is available, opens the exchange offer details, then logs the
 * choice. Previously chosen legs are enabled only when the wizard says they can still be changed
 * and are not fixed. The selection bar gains the exchange price sub-message.
 */
using System;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.ItineraryDetails;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Exchanges
{
	public class PerLegMcExchangeResutsViewModel : PerLegMcSearchResutsViewModel
	{
		protected override Type OfferDetailsScreenType => typeof(ExchangeItineraryOfferDetailsViewModel);

		protected override Type LegDetailsScreenType => typeof(ExchangeItineraryLegDetailsViewModel);

		protected override Type BaggageOptionsScreenType => typeof(ExchangeBaggageOptionsScreenViewModel);

		public override bool IsSearchResultsWasShownBefore => true;

		public PerLegMcExchangeResutsViewModel(ISearchResultsFiltersManager filtersManager,
			IDeviceInfoService deviceInfo, IFavoriteStateSwitcherFactory favoriteStateSwitcherFactory)
			: base(filtersManager, deviceInfo, favoriteStateSwitcherFactory)
		{
		}

		/// <summary>
		/// Left empty, so these results never load a last-known price, whatever the force flag.
		/// </summary>
		public override void LoadLastKnownPriceIfNeeded(bool force = false)
		{
		}

		public override void OnSelectedSearch(IItineraryViewModel itinerary)
		{
			// Items other than per-leg itineraries are ignored, and nothing is logged for them.
			if (!(itinerary is PerLegItineraryViewModel legItinerary))
			{
				return;
			}

			if (SearchWizard.GetNextStepIndex(StepHolder.StepIndex).Available)
			{
				NavigateToNextLegSelection(legItinerary);
			}
			else
			{
				NavigateToOfferDetails(legItinerary);
			}

			// Step and position are sent 1-based, so step index 0 and the first result are both
			// reported as 1. An item not found in Results gives IndexOf −1, which is sent as 0.
			MulticitySummaryAnalytics.OnMulticityResultsSelectFlight(StepHolder.StepIndex + 1,
				Results.IndexOf(legItinerary) + 1, NavigationParameter.InputFlow, itinerary.Penalty);
		}

		protected override SelectedLegViewModel GetSelectedLeg(int index, ItineraryLegViewModel leg,
			BL.Data.Models.Search.LegSearchModel searchLeg, Action<int> tapAction)
		{
			var selectedLeg = base.GetSelectedLeg(index, leg, searchLeg, tapAction);
			selectedLeg.Enabled = SearchWizard.CanModifyLeg(index) && !SearchWizard.IsLegFixed(index);

			return selectedLeg;
		}

		protected override void RefreshResultsList()
		{
			// The selection bar and the selected-leg block are rebuilt after the base refresh.
			// Both the summary block and the bar are then announced to the view.
			base.RefreshResultsList();
			RefreshSelectionBar();
			RefreshSelectedLegBlock();
			RaisePropertyChanged(() => SummaryBlock);
			RaisePropertyChanged(() => SelectionBar);
		}

		protected override void RefreshSelectionBar()
		{
			base.RefreshSelectionBar();
			SelectionBarViewModelUtils.SetExchangesSubMessage(SelectionBar, IsMixedPaxSearch,
				SearchWizard.IsInPenaltyFreePeriod());
		}

		protected override BaseWaiverModel GetConfidenceModel() => new ExchangeSearchResultWaiverModel { Visible = false };
	}
}
