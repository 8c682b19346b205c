/*
 * Contract for analytics hooks on the favorites tab, covering navigation, toggling favorites,
 * price and passenger actions, and warnings. It also hands out an OfferDetailsAnalytics instance,
 * so offer-detail events go through that separate tracker and not through methods here.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FavoriteItineraryDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Analytics;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using static Dormevel.Mobile.Core.GlobalConstants.AnalyticsEvents;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites
{
    public interface IFavoritesAnalytics
    {
        OfferDetailsAnalytics OfferAnalytics { get; }
        void OnOpenFavoriteDetails(FavoriteItineraryDetailsNavigationParameter navigationParameter);
        void OnFavoritesTabScreenOpened();
        void OnDeleteFavoriteGroup();
        /// <summary>
        /// Records the favorite flag together with the source the toggle came from.
        /// </summary>
        void OnFavoriteButtonClicked(bool isFavorite, GlobalConstants.AnalyticsEvents.Favorites.source source);
        void OnChangePassengers();
        void OnContinueClick();
        void OnCheckPrice();
        void OnStartSearchFromFavorite();
        /// <summary>
        /// A warning is logged with its dialog content, the flow, and the itinerary details screen
        /// that showed it.
        /// </summary>
        void OnWarning(WarningDialogContent warningContent, FlowType flowType, ItineraryDetailsType screen);
    }
}
