/*
 * Similar-flights list for exchanges. Selecting an itinerary opens the exchange offer details
 * screen in place of the standard one, then records the selection through the base tracking
 * method.
 */
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.ItineraryDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.SimilarFlights;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Exchanges
{
	public sealed class ExchangeSimilarFlightsViewModel : SimilarFlightsViewModel
	{
		protected override string _caller => nameof(ExchangeSimilarFlightsViewModel);

		public ExchangeSimilarFlightsViewModel(ISearchResultsManager searchResultsManager,
			IFavoriteStateSwitcherFactory favoriteStateSwitcherFactory)
			: base(searchResultsManager, favoriteStateSwitcherFactory)
		{
		}

		public override void OnSelectedItinerary(IItineraryViewModel itinerary)
		{
			// The parameter reuses the current cache key and alternative-dates flag and forces the
			// change-dates flow. It preselects every leg of the chosen itinerary by signature and
			// shows the change-legs button.
			Navigator.NavigateTo(new SingleScreen(typeof(ExchangeItineraryOfferDetailsViewModel),
				new OfferDetailsForPerLegNavigationParamter(_searchResultsManager.CurrentSearchResultsType)
				{
					CacheKey = NavigationParameter.CacheKey,
					ItitneraryID = itinerary.Id,
					ItineraryType = itinerary.ItineraryType.Convert(),
					IsAlternativeDateItinerary = NavigationParameter.IsAlternativeDates,
					InputFlow = BL.SearchFlights.Contracts.FlowType.ChangeDates,
					SelectedLegIds = itinerary.Legs.Select(l => l.Signature).ToList(),
					IsChangeLegsButtonVisible = true,
				}));

			// Tracking is issued after the navigation call, for the same itinerary.
			TrackItinerarySelected(itinerary);
		}
	}
}
