/*
 * Search-results list screen for package itineraries. Its rows come from the search results
 * manager's package results. The screen removes earlier screens from the navigation stack on one
 * device type and tracks a search-open event each time it appears. Selecting a row opens offer
 * details, and the similar-flights button opens a grouped screen keyed by the manager's cache key.
 * Both actions report the row's position to analytics, and going back clears the manager's
 * results.
 */
using System;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.SimilarFlights;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults
{
    public class PackageSearchResultsViewModel :
        BaseSearchResultsListViewModel<SearchResultsPackageNavigationParameter, PackageItineraryViewModel>
    {
        private readonly IDeviceInfoService _deviceInfo;

        protected override string Caller => nameof(PackageSearchResultsViewModel);

        /// <summary>
        /// Virtual so a subclass can send the similar-flights button to a different screen type.
        /// </summary>
        protected virtual Type SimilarFlightsScreenType => typeof(SimilarFlightsViewModel);

        internal override SearchResultsType SearchResultsType => SearchResultsType.Package;

        public PackageSearchResultsViewModel(
                ISearchResultsFiltersManager filtersManager,
                IDeviceInfoService deviceInfo,
                IFavoriteStateSwitcherFactory favoriteStateSwitcherFactory) : base(filtersManager, favoriteStateSwitcherFactory)
        {
            _deviceInfo = deviceInfo;
        }
        
        protected override SearchResultModel<PackageItineraryViewModel> GetResultsListFromManager()
        {
            var results = SearchResultsManager.GetPackageResults();
            return results;
        }

        public override void ViewCreated()
        {
            base.ViewCreated();

            // Only when the device type equals the Apple device constant are earlier screens
            // dropped from the stack.
            if (_deviceInfo.GetDeviceType() == GlobalConstants.Application.AppleDevice)
            {
                Navigator.RemovePreviousScreensFromStack();
            }
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            TrackSearchOpenEvent();
        }

        public override void OnSelectedSearch(IItineraryViewModel itinerary)
        {
            // Navigation happens first and is not conditional; analytics is sent only for package
            // rows while Results is not null.
            NavigateToOfferDetails(itinerary);

            if (itinerary is PackageItineraryViewModel currentItinerary &&
                Results != null)
            {
                SearchResultAnalytics.OnItinerarySelected(SearchResultsType, currentItinerary, Results.IndexOf(currentItinerary), 0, NavigationParameter.InputFlow);
            }
        }
        
        public void OnSimilarFlightsButtonClick(PackageItineraryViewModel packageItinerary)
        {
            if (packageItinerary == null)
            {
                return;
            }

            // The same position feeds both the navigation parameters and the OnOpenGroup analytics
            // call.
            var index = Results.IndexOf(packageItinerary);
            Navigator.NavigateTo(new SingleScreen(SimilarFlightsScreenType, 
                new SearchResultSimilarFlightsParameters
                {
                    CacheKey = SearchResultsManager.CacheKey,
                    GroupId = packageItinerary.GroupId,
                    IsAlternativeDates = packageItinerary.IsAlternativeDate,
                    AnalyticsGroupPositionIndex = index
                }));
            
            SearchResultAnalytics.OnOpenGroup(SearchResultsType, index, packageItinerary.SimilarFlightsCount, NavigationParameter.InputFlow);
        }

        public override void NavigateBack()
        {
            // Results are cleared before base navigation runs.
            SearchResultsManager.ClearResults();
            base.NavigateBack();
        }

        protected override SearchResultsHeaderBarViewModel GetHeaderBarViewModel()
        {
            var headerBarViewModel = base.GetHeaderBarViewModel();
            // The base header uses an arrow back button; this screen turns it off and keeps the
            // base's hidden edit button.
            headerBarViewModel.BackButtonAsArrow = false;
            return headerBarViewModel;
        }
    }
}
