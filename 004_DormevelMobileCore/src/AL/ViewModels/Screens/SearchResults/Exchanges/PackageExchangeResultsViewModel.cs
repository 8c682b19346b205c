/*
 * Results list for exchanges built on the package results view model. It swaps in the exchange
 * offer-details and similar-flights screens, reports the results as already shown, and hides the
 * waiver model. A plain selection bar's sub-message is rebuilt after each list refresh from the
 * mixed-passenger flag and the wizard's penalty-free period.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.ItineraryDetails;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Exchanges
{
	public class PackageExchangeResultsViewModel : PackageSearchResultsViewModel
	{
		protected override Type OfferDetailsScreenType => typeof(ExchangeItineraryOfferDetailsViewModel);

		protected override Type SimilarFlightsScreenType => typeof(ExchangeSimilarFlightsViewModel);

		public override bool IsSearchResultsWasShownBefore => true;

		public SelectionBarViewModel SelectionBar { get; private set; }

		public PackageExchangeResultsViewModel(ISearchResultsFiltersManager filtersManager,
			IDeviceInfoService deviceInfo, IFavoriteStateSwitcherFactory favoriteStateSwitcherFactory)
			: base(filtersManager, deviceInfo, favoriteStateSwitcherFactory)
		{
			// The headline is set once here; only the sub-message changes on refresh.
			SelectionBar = new SelectionBarViewModel
			{
				SelectLegMessage = AppStrings.Exchange_Select_flight.ToUpper()
			};
		}

		protected override void RefreshResultsList()
		{
			// The bar is updated after the base refresh, and the property notice then tells the
			// view to rebind it.
			base.RefreshResultsList();
			RefreshSelectionBar();
			RaisePropertyChanged(() => SelectionBar);
		}

		protected override SearchResultDetailsNavigationParameters GetOfferDetailsNavigationParameter(
			IItineraryViewModel itinerary)
		{
			// Wraps the base parameters in a per-leg variant that highlights leg 0 and selects the
			// itinerary's single leg. With no legs, the list holds one null entry, and more than
			// one leg makes SingleOrDefault throw.
			var parameters = new OfferDetailsForPerLegNavigationParamter(base.GetOfferDetailsNavigationParameter(
				itinerary))
			{
				IsChangeLegsButtonVisible = true,
				LegToHighlight = 0,
				SelectedLegIds = new List<string>
				{
					itinerary.Legs.SingleOrDefault()?.Signature
				},
				InputFlow = NavigationParameter.InputFlow
			};

			return parameters;
		}

		/// <summary>
		/// Exchange results use a waiver model that is hidden.
		/// </summary>
		protected override BaseWaiverModel GetConfidenceModel() => new ExchangeSearchResultWaiverModel { Visible = false };

		private void RefreshSelectionBar()
		{
			SelectionBarViewModelUtils.SetExchangesSubMessage(SelectionBar, IsMixedPaxSearch,
				SearchWizard.IsInPenaltyFreePeriod());
		}
	}
}
