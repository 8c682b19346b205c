/*
 * Declares an asynchronous dislike operation keyed only by an itinerary signature string.
 */
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites
{
    public interface IDislikeAirItinerary
    {
        Task DislikeItinerary(string itinerarySignature);
    }
}
