/*
 * Reuses the baggage options screen for exchange flows. It overrides only the caller name it
 * reports and the details screen type. All dependencies pass straight to the base class.
 */
using System;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Analytics;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.ItineraryDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.SimilarFlights;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Exchanges
{
	public sealed class ExchangeBaggageOptionsScreenViewModel : BaggageOptionsScreenViewModel
	{
		/// <summary>
		/// Identifies this subclass to the base class by its own type name.
		/// </summary>
		protected override string _caller => nameof(ExchangeBaggageOptionsScreenViewModel);

		/// <summary>
		/// The base class uses this type as its details screen, here the exchange leg details view
		/// model.
		/// </summary>
		protected override Type DetailsScreenType => typeof(ExchangeItineraryLegDetailsViewModel);

		public ExchangeBaggageOptionsScreenViewModel(ISearchResultsManager searchResultsManager,
			ISearchWizard searchWizard, IBaggageOptionsAnalytics baggageOptionsAnalytics,
			IFavoriteStateSwitcherFactory favoriteStateSwitcherFactory) : base(searchResultsManager, searchWizard,
			baggageOptionsAnalytics, favoriteStateSwitcherFactory)
		{
		}
	}
}
