/*
 * Reports that the baggage options screen was opened, along with the results type, the group's
 * position index, the number of itineraries in that group, and the input flow.
 */
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using static Dormevel.Mobile.Core.GlobalConstants.AnalyticsEvents;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Analytics
{
    public interface IBaggageOptionsAnalytics
    {
        void TrackScreenOpenIfNeeded(
            SearchResultsType resultsType,
            int groupPositionIndex,
            int itniesInGroup,
            FlowType inputFlow);
    }
}
