/*
 * Abstract base for search results navigation parameters. It holds four values: where a failed
 * search should navigate, the analytics screen source, whether the open event was already tracked,
 * and the input flow. Its copy constructor lets one screen's parameter pass these values on to the
 * next screen's parameter.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams
{
    public abstract class SearchResultsNavigationParameter : ISearchProcessNavigationParameter, IAnalyticsScreenSourceContainer
    {
        protected SearchResultsNavigationParameter() { }

        protected SearchResultsNavigationParameter(ISearchProcessNavigationParameter searchProcessNavigation)
        {
            // A null source leaves all four properties at their defaults instead of throwing,
            // which matches the parameterless constructor.
            if (searchProcessNavigation == null)
            {
                return;
            }

            AnalyticsScreenSource = searchProcessNavigation.AnalyticsScreenSource;
            OpenEventTracked = searchProcessNavigation.OpenEventTracked;
            FailedSearchNavigation = searchProcessNavigation.FailedSearchNavigation;
            InputFlow = searchProcessNavigation.InputFlow;
        }

        public FailedSearchNavigation FailedSearchNavigation { get; set; }
        public string AnalyticsScreenSource { get; set; }
        public bool OpenEventTracked { get; set; }
        public FlowType InputFlow { get; set; }
    }
}
