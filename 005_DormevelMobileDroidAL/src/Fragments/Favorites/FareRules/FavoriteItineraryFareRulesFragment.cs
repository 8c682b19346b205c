/*
 * Declares the fare-rules screen for a saved itinerary by binding the shared fare-rules fragment
 * to the favorite view model and navigation parameter types, and gives it a factory method.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FavoriteItineraryDetails;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails.FareRules;

namespace Dormevel.Mobile.Droid.AL.Fragments.Favorites.FareRules
{
    public class FavoriteItineraryFareRulesFragment : BaseFareRulesFragment<FavoriteItineraryFareRulesViewModel,
        FavoriteItineraryFareRulesNavigationParameter>
    {
        public static FavoriteItineraryFareRulesFragment NewInstance()
        {
            return new FavoriteItineraryFareRulesFragment();
        }
    }
}
