/*
 * Package variant of the offer details view model, which binds the generic base to the package
 * navigation parameter and passes its managers and search wizard straight through without adding
 * behaviour.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer
{
    public class OfferDetailsForPackageViewModel : OfferDetailsViewModel<OfferDetailsForPackageNavigationParamter>
    {
        public OfferDetailsForPackageViewModel(IOfferDetailsManager flightDetailsManager,
            ISearchWizard searchWizard, IItineraryFavoritesManager favoritesManager) : base(flightDetailsManager,
            searchWizard, favoritesManager)
        {
        }
    }
}
