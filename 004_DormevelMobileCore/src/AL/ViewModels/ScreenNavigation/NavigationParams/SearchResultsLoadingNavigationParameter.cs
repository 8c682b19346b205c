/*
 * Loading-screen parameter with no fields of its own. It is built empty with its shared values set
 * by an initializer, as SearchStateNavigation does, or it is copied from another search-process
 * parameter.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams
{
    public sealed class SearchResultsLoadingNavigationParameter : SearchResultsNavigationParameter
    {
        public SearchResultsLoadingNavigationParameter() : base() { }

        public SearchResultsLoadingNavigationParameter(ISearchProcessNavigationParameter searchProcessNavigation) : base(searchProcessNavigation) { }
    }
}
