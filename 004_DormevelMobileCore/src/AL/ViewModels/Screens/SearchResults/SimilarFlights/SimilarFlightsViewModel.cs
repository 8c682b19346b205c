/*
 * Concrete similar-flights screen. It fetches the similar itineraries for the navigation
 * parameter's group from the search results manager. On selection it opens the package offer
 * details screen, passing the cache key, itinerary id and type, and the alternative-dates flag. It
 * then records an analytics selection event, but only for package itineraries.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;
using Dormevel.Mobile.Core.Resources;
using System.Collections.Generic;
using System.Linq;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.SimilarFlights
{
    public class SimilarFlightsViewModel : BaseSimilarFlightsViewModel<SearchResultSimilarFlightsParameters, IItineraryViewModel>
    {
        protected override string _caller => nameof(SimilarFlightsViewModel);

        public override string HeaderTitle => AppStrings.FullSearchResults_SimilarFlights_ScreenTitle;

        public SimilarFlightsViewModel(ISearchResultsManager searchResultsManager,
                                       IFavoriteStateSwitcherFactory favoriteStateSwitcherFactory) : base(searchResultsManager, favoriteStateSwitcherFactory)
        {
            _searchResultsManager = searchResultsManager;
        }

        protected override List<IItineraryViewModel> GetResults()
        {
            // NavigationParameter is non-null here, because InitData returns before the fetch when
            // it is missing.
            var results = _searchResultsManager.GetSimilarItineraries(NavigationParameter.GroupId);

            // A null result is passed on, so Results stays null and selection tracking is skipped
            // later.
            if (results == null)
            {
                return null;
            }

            // Copies the items into a new list typed as the interface.
            return results.ToList<IItineraryViewModel>();
        }

        public override void OnSelectedItinerary(IItineraryViewModel itinerary)
        {
            // The search results type comes from the manager's current state when the item is
            // selected, not from the navigation parameter.
            Navigator.NavigateTo(new SingleScreen(typeof(OfferDetailsForPackageViewModel), new OfferDetailsForPackageNavigationParamter(_searchResultsManager.CurrentSearchResultsType)
            {
                CacheKey = NavigationParameter.CacheKey,
                ItitneraryID = itinerary.Id,
                ItineraryType = itinerary.ItineraryType.Convert(),
                IsAlternativeDateItinerary = NavigationParameter.IsAlternativeDates
            }));

            TrackItinerarySelected(itinerary);
        }

        protected void TrackItinerarySelected(IItineraryViewModel itinerary)
        {
            var packageItinerary = itinerary as PackageItineraryViewModel;
            // Only package itineraries are tracked, and only once Results has been loaded.
            if (packageItinerary == null || Results == null) return;

            // Position is 1-based. The item at index 2 reports 3, and an item not found in Results
            // (IndexOf −1) reports 0.
            SearchResultAnalytics.OnItinerarySelected(SearchResultsType.Package,
                                                        packageItinerary,
                                                        NavigationParameter.AnalyticsGroupPositionIndex,
                                                        Results.IndexOf(packageItinerary) + 1,
                                                        NavigationParameter.InputFlow
                                                        );
        }
    }
}
