/*
 * Per-leg search results parameter that adds a step holder. It can be built empty, or from another
 * search-process parameter to carry over the four shared values.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams
{
    public sealed class SearchResultsPerLegNavigationParameter : SearchResultsNavigationParameter
    {
        public StepHolder StepHolder;

        public SearchResultsPerLegNavigationParameter() : base() { }

        public SearchResultsPerLegNavigationParameter(ISearchProcessNavigationParameter searchProcessNavigation) : base(searchProcessNavigation) { }
    }
}
