/*
 * Tracks opening and changing the alternative dates calendar. Both calls take the same pair: the
 * alt_dates source and whether the results are PerLeg or Package.
 */
using Dormevel.Mobile.Core.BL.ABTesting.Enums;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Analytics
{
    public interface IAltDatesCalendarAnalytics
    {
        void TrackCalendarOpen(
            GlobalConstants.AnalyticsEvents.FullResults.alt_dates source,
            SearchResultsType resultsType);

        void TrackCalendarChange(
            GlobalConstants.AnalyticsEvents.FullResults.alt_dates source,
            SearchResultsType resultsType);
    }
}
