/*
 * Screen for exchange similar flights that builds on the similar-flights fragment base and lists
 * results with a SimilarFlightsAdapter.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Exchanges;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.SimilarFlights
{
    public class ExchangeSimilarFlightsFragment : BaseSimilarFlightsFragment<
        ExchangeSimilarFlightsViewModel, SearchResultSimilarFlightsParameters, IItineraryViewModel>
    {
        public static ExchangeSimilarFlightsFragment NewInstance()
        {
            return new ExchangeSimilarFlightsFragment();
        }

        protected override BaseSearchResultsAdapter GetAdapter()
        {
            // The exchange view model is passed where SimilarFlightsAdapter takes a
            // SimilarFlightsViewModel, so it has to be of that type.
            return new SimilarFlightsAdapter(ViewModel, Logger);
        }
    }
}
