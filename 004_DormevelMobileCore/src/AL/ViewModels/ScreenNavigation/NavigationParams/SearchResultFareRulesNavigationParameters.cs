/*
 * Holds the cache key and itinerary hash that identify whose fare rules to show.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams
{
    public class SearchResultFareRulesNavigationParameters
    {
        public string CacheKey;
        public string ItitneraryHash;
    }
}
