/*
 * Shows the baggage-option itineraries for one step of a per-leg selection and opens a details
 * screen when one is chosen. GetResults asks the results manager for items by itinerary id and
 * step holder, and tracks a screen-open event only when the list is not empty. OnSelectedItinerary
 * records the chosen leg, itinerary, checked-bag count and price in a new step holder. It then
 * navigates to a details screen chosen by trip type and logs the tap with its position in the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Analytics;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.SimilarFlights
{
	public class
		BaggageOptionsScreenViewModel : BaseSimilarFlightsViewModel<SearchResultsBaggageOptionsNavigationParameter,
			PerLegItineraryViewModel>
	{
		private readonly ISearchWizard _searchWizard;
		private readonly IBaggageOptionsAnalytics _baggageOptionsAnalytics;

		/// <summary>
		/// Multi-city trips open the itinerary leg details screen; all other trip types open the
		/// single leg details screen.
		/// </summary>
		protected virtual Type DetailsScreenType => _searchWizard.GetSearchModel().Flights.TripType == BL.Data.Enums.TripType.MultiCity
			? typeof(ItineraryDetails.ItineraryLegDetailsViewModel)
			: typeof(LegDetails.LegDetailsScreenViewModel);

		protected override string _caller => nameof(BaggageOptionsScreenViewModel);

		public override string HeaderTitle => Resources.AppStrings.SearchResults_BaggageOptionsTitle;

		public BaggageOptionsScreenViewModel(
			ISearchResultsManager searchResultsManager,
			ISearchWizard searchWizard,
			IBaggageOptionsAnalytics baggageOptionsAnalytics,
			IFavoriteStateSwitcherFactory favoriteStateSwitcherFactory) : base(searchResultsManager, favoriteStateSwitcherFactory)
		{
			_searchWizard = searchWizard;
			_baggageOptionsAnalytics = baggageOptionsAnalytics;
		}

		protected override List<PerLegItineraryViewModel> GetResults()
		{
			var items = _searchResultsManager.GetBaggageOptionsItineraries(NavigationParameter.ItineraryId, NavigationParameter.StepHolder);
			// A null or empty result skips the analytics, and the list is still returned as it is.
			if (items != null && items.Count > 0)
			{
				_baggageOptionsAnalytics.TrackScreenOpenIfNeeded(BL.ABTesting.Enums.SearchResultsType.PerLeg,
					NavigationParameter.AnalyticsGroupPositionIndex, items.Count,
					NavigationParameter.InputFlow);
			}

			return items;
		}

		public override void OnSelectedItinerary(PerLegItineraryViewModel itinerary)
		{
			// The selection is added to a new StepHolder built from the one in the navigation
			// parameter.
			var stepHolder = new StepHolder(NavigationParameter.StepHolder);
			stepHolder.SelectedInfo.Add(new ItnyInfo()
			{
				LegId = itinerary.Legs.FirstOrDefault().Signature, ItnyId = itinerary.Id, BaggageCnt = itinerary.Legs.FirstOrDefault().Amenities.CheckedBaggage.Pieces,
			});

			stepHolder.PreselectedPrice = itinerary.PassengerPrice.AmountValue;
			stepHolder.Currency = itinerary.PassengerPrice.Currency;
			// The formatted total is passed on only when the itinerary shows a total price;
			// otherwise it stays as the holder had it.
			if (itinerary.ShowTotalPrice)
			{
				stepHolder.TotalPriceFormatted = itinerary.TotalPriceFormatted;
			}

			// LegToHighlight is the step index minus one; for example, step index 2 highlights the
			// leg at index 1.
			Navigator.NavigateTo(new SingleScreen(DetailsScreenType,
				new LegDetailsScreenNavigationParameter(NavigationParameter)
				{
					StepHolder = stepHolder, LegToHighlight = stepHolder.StepIndex - 1,
					BottomButtonAction = LegDetailsBottomButtonAction.Continue
				}));

			// The position is one-based: the first result, at list index 0, is reported as 1.
			SearchResultAnalytics.OnPerLegTap(itinerary,
				NavigationParameter.AnalyticsGroupPositionIndex, Results.IndexOf(itinerary) + 1, NavigationParameter.InputFlow);
		}
	}
}
