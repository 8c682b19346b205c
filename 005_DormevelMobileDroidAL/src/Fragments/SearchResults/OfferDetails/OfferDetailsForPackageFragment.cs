/*
 * Closes the generic offer details fragment over the package view model and its navigation
 * parameter type; NewInstance hides the inherited factory so callers receive this concrete type.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ItineraryDetails;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails
{
    public class OfferDetailsForPackageFragment : OfferDetailsFragment<OfferDetailsForPackageViewModel, OfferDetailsForPackageNavigationParamter>
    {
        public static new OfferDetailsForPackageFragment NewInstance()
        {
            return new OfferDetailsForPackageFragment();
        }
    }
}
