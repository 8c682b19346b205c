/*
 * Card wrapper that pairs a favorite itinerary view model with date text and visibility flags;
 * RouteText is read from the wrapped itinerary and is null when none is set.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites
{
    public sealed class ItineraryFavoriteCardViewModel
    {
        public bool DirectionsVisible { get; internal set; }

        public string RouteText => ItineraryViewModel?.RouteText;

        public bool DatesVisible { get; internal set; }

        public string DatesText { get; internal set; }

        public ItineraryFavoriteViewModel ItineraryViewModel { get; internal set; }
    }
}
