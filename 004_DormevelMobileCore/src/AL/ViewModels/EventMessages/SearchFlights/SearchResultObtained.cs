/*
 * Event message giving subscribers the search results flow as a SearchResultsType, fixed at
 * construction.
 */
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.EventsHub;

namespace Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchFlights
{
    public sealed class SearchResultObtained : EventMessage
    {
        public SearchResultObtained(SearchResultsType resultsFlow)
        {
            ResultsType = resultsFlow;
        }

        public SearchResultsType ResultsType { get; }
    }
}
