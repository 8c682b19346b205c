/*
 * Keeps the favorites tab's two badge counters, for favorites and for past searches, matched to
 * the badge manager while the view is visible. On appearing it subscribes to BadgeCountUpdated and
 * then reads both current counts. On disappearing it unsubscribes, so changes made while hidden
 * are picked up by the fresh read on the next appearance. Setting a count raises a
 * property-changed notification, and the text properties format the count each time they are read.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Common;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab
{
    public sealed class FavoritesTabViewModel : BaseScreenViewModel<MainTabNavigationParameter>
    {
        const string Caller = "FavoritesTabViewModel";

        private readonly IBadgeManager _badgeManager;

        private int _favoritesBadge;
        private int _mySearchesBadge;

        public int FavoritesBadge
        {
            get { return _favoritesBadge; }

            // The setter raises PropertyChanged on every assignment, even when the value is the
            // same.
            private set
            {
                _favoritesBadge = value;
                RaisePropertyChanged(() => FavoritesBadge);
            }
        }

        public int MySearchesBadge
        {
            get { return _mySearchesBadge; }

            private set
            {
                _mySearchesBadge = value;
                RaisePropertyChanged(() => MySearchesBadge);
            }
        }

        /// <summary>
        /// Computed on every read from the current count, with no backing field.
        /// </summary>
        public string FavoritesBadgeText => Utils.Extentions.Formatting.BadgeCountToFormattedText(FavoritesBadge);
        public string MySearchesBadgeText => Utils.Extentions.Formatting.BadgeCountToFormattedText(MySearchesBadge);

        public FavoritesTabViewModel(IBadgeManager badgeManager, ILogger logger) : base(logger)
        {
            _badgeManager = badgeManager;
        }

        #region Life cycle

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            
            // Subscribing before reading means an update that arrives in between is still applied.
            // Reading first could let such an update be missed.
            SubscribeEvents();

            FavoritesBadge = _badgeManager.GetBadgeEntity(BadgeType.ItineraryFavorites).BadgeCount;
            MySearchesBadge = _badgeManager.GetBadgeEntity(BadgeType.AirPastSearch).BadgeCount;
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();

            // Each ViewAppeared adds the handler once, so each appearance needs a matching
            // disappearance or the handler runs more than once per event.
            UnsubscribeEvents();
        }

        private void SubscribeEvents()
        {
            _badgeManager.BadgeCountUpdated += BadgeCountUpdatedHandler;
        }

        private void UnsubscribeEvents()
        {
            _badgeManager.BadgeCountUpdated -= BadgeCountUpdatedHandler;
        }

        /// <summary>
        /// Only the two badge types this tab shows are applied, and any other type is ignored. The
        /// checks are independent, so one event updates at most one counter.
        /// </summary>
        private void BadgeCountUpdatedHandler(object sender, BadgeEventArgs e)
        {
            if (e.Badge.BadgeType == BadgeType.ItineraryFavorites)
                FavoritesBadge = e.Badge.BadgeCount;

            if (e.Badge.BadgeType == BadgeType.AirPastSearch)
                MySearchesBadge = e.Badge.BadgeCount;
        }

        #endregion
    }
}
