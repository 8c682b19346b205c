/*
 * Combines the like and dislike operations with one asynchronous toggle. The toggle takes an
 * itinerary view model and a cache key.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites
{
    public interface IAirItineraryFavoriteStateSwitcher :
        ILikeAirItinerary,
        IDislikeAirItinerary
    {
        Task SwitchFavoriteState(
            IItineraryViewModel itinerary,
            string cacheKey);
    }
}
