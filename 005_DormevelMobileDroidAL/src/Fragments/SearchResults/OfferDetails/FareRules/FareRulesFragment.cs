/*
 * Concrete fare rules screen for search results: it binds BaseFareRulesFragment to
 * FareRulesViewModel with its navigation parameter type and adds a factory method.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.FareRules;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;


namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails.FareRules
{
    public sealed class FareRulesFragment : BaseFareRulesFragment<FareRulesViewModel, SearchResultFareRulesNavigationParameters>
    {
        public static FareRulesFragment NewInstance()
        {
            var fragment = new FareRulesFragment();

            return fragment;
        }
    }
}
