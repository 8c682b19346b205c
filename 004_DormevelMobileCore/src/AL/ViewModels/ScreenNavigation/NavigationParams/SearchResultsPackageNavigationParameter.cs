/*
 * Adds nothing to its base search results parameter: one constructor forwards a search process
 * parameter to the base, and the other calls the base's parameterless constructor.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams {
    public sealed class SearchResultsPackageNavigationParameter : SearchResultsNavigationParameter {
        public SearchResultsPackageNavigationParameter() {
        }

        public SearchResultsPackageNavigationParameter(AL.ViewModels.ScreenNavigation.Contracts.ISearchProcessNavigationParameter searchProcessNavigation) : base(searchProcessNavigation) {
        }
    }
}
