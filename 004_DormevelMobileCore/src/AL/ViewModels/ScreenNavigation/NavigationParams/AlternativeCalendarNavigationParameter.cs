/*
 * Search results navigation parameter that adds two analytics values, an alt_dates source and a
 * search results type. The search process parameter is passed on to the base constructor.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using static Dormevel.Mobile.Core.GlobalConstants.AnalyticsEvents;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams
{
    public sealed class AlternativeCalendarNavigationParameter : SearchResultsNavigationParameter
    {
        public FullResults.alt_dates AnalyticsSource;
        public BL.ABTesting.Enums.SearchResultsType AnalyticsResultsType;

        public AlternativeCalendarNavigationParameter(ISearchProcessNavigationParameter searchProcessNavigation, FullResults.alt_dates analyticsSource, BL.ABTesting.Enums.SearchResultsType analyticsResultsType) : base(searchProcessNavigation)
        {
            AnalyticsSource = analyticsSource;
            AnalyticsResultsType = analyticsResultsType;
        }
    }
}
