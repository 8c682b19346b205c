/*
 * Baggage-options screen parameter that adds an itinerary ID, a step holder and an analytics
 * position index. Its only constructor copies the shared search-process values from another
 * parameter, or leaves them at defaults when given null.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams
{
    public class SearchResultsBaggageOptionsNavigationParameter : SearchResultsNavigationParameter
    {
        public string ItineraryId;
        public StepHolder StepHolder;
        public int AnalyticsGroupPositionIndex;

        public SearchResultsBaggageOptionsNavigationParameter(ISearchProcessNavigationParameter searchProcessNavigation) : base(searchProcessNavigation) { }
    }
}
