/*
 * Reports favorites events through the analytics tracker held by the base class: a favorite group
 * removed, the favorites tab opened, a favorite's details opened, and actions on the favorite
 * details screen. Most methods send one fixed event with no parameters. Opening details is the
 * exception: it adds an itinerary-type parameter and is reported at most once per instance,
 * because its guard flag is only ever set to true.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FavoriteItineraryDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Analytics;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Analytics;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.Utils;
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites
{
    public sealed class FavoritesAnalytics : BaseItineraryOfferDetailsAnaytics, IFavoritesAnalytics
    {
        /// <summary>
        /// Returns whatever OfferDetailsAnalytics.Instance gives back, not an object this class
        /// creates or owns.
        /// </summary>
        public OfferDetailsAnalytics OfferAnalytics => OfferDetailsAnalytics.Instance;

        /// <summary>
        /// Set after the first details-open event; nothing here clears it, so the event fires at
        /// most once per instance.
        /// </summary>
        bool _openFavoriteDetailsTracked;

		public FavoritesAnalytics(IAnalyticsTracker analyticsTracker) : base(analyticsTracker)
		{
		}

		public void OnDeleteFavoriteGroup()
        {
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Favorites.RemoveFavoriteGroup);
        }

        public void OnFavoritesTabScreenOpened()
        {
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Favorites.OpenFavoritesTab);
        }

        public void OnOpenFavoriteDetails(FavoriteItineraryDetailsNavigationParameter navigationParameter)
        {
            if(_openFavoriteDetailsTracked) return;

            // The navigation parameter is wrapped in an ItineraryTypeHolder so the shared helper
            // can classify it, and the result is sent under the full-results type key.
            string analyticsParam = ItineraryAnalyticsHelper.GetItineraryAnalyticType(new ItineraryTypeHolder(navigationParameter));
            var eventParams = new Dictionary<string, string> { { GlobalConstants.AnalyticsEvents.FullResults.ItnyTypeParam, analyticsParam } };

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Favorites.OpenFavoriteDetails, eventParams);
            // The flag is set only after TrackEvent returns, so if tracking throws, a later call
            // tries again.
            _openFavoriteDetailsTracked = true;
        }

        #region FavoriteItineraryDetails Screen

        /// <summary>
        /// Each method here sends exactly one fixed favorite-details event with no parameters.
        /// </summary>
        public void OnChangePassengers()
        {
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Favorites.FavoriteChangePassengers);
        }

        public void OnContinueClick()
        {
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Favorites.ContinueFavoriteDetails);
        }

        public void OnCheckPrice()
        {
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Favorites.FavoriteCheckPrice);
        }

        public void OnStartSearchFromFavorite()
        {
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Favorites.NewSearchFavoriteDetails);
        }

        #endregion
    }
}
