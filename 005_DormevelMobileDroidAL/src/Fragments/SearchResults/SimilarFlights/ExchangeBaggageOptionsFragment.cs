/*
 * Screen for exchange baggage options that builds on the similar-flights fragment base and lists
 * results with a BaggageOptionsAdapter.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Exchanges;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.SimilarFlights
{
    public class ExchangeBaggageOptionsFragment : BaseSimilarFlightsFragment<
        ExchangeBaggageOptionsScreenViewModel, 
        SearchResultsBaggageOptionsNavigationParameter, 
        PerLegItineraryViewModel>
    {
        public static ExchangeBaggageOptionsFragment NewInstance()
        {
            return new ExchangeBaggageOptionsFragment();
        }

        protected override BaseSearchResultsAdapter GetAdapter()
        {
            // BaggageOptionsAdapter takes a BaggageOptionsScreenViewModel, so the exchange
            // screen's view model has to be of that type for this call to compile.
            return new BaggageOptionsAdapter(ViewModel, Logger);
        }
    }
}
