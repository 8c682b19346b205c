/*
 * Declares an asynchronous like operation. It needs a cache key, the current itinerary id and the
 * signature, whereas dislike needs only the signature.
 */
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites
{
    public interface ILikeAirItinerary
    {
        Task LikeItinerary(
            string cacheKey,
            string currentItnyId,
            string itinerarySignature);
    }
}
