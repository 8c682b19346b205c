/*
 * Similar-flights screen parameter that adds a group ID, a cache key, an alternative-dates flag
 * and an analytics position index to the shared search results fields.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams
{
    public class SearchResultSimilarFlightsParameters : SearchResultsNavigationParameter
    {
        public int GroupId;
        public string CacheKey;
        public bool IsAlternativeDates;
        public int AnalyticsGroupPositionIndex;
    }
}
