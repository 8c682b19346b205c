/*
 * Manages favorite itineraries keyed by signature. It lists cards in a chosen sort order, reads
 * one itinerary, and marks or unmarks favorites singly or by search signature. It also retrieves
 * or downloads favorites and keeps the last sort kind and a tutorial-skipped flag.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IItineraryFavoritesManager
    {
        bool TutorialShownAndSkipped { get; set; }

        List<ItineraryFavoriteCardViewModel> GetAll(FavoritesSortingKind sortingKind);

        ItineraryFavoriteViewModel GetItinerary(string signature);

        Task SetItemsViewed();
        
        /// <summary>
        /// Marking needs the cache key and current itinerary ID besides the signature, while
        /// unmarking needs only the signature.
        /// </summary>
        Task<bool> MarkAsFavorite(string cacheKey, string currentItnyId, string signature);

        Task<bool> MarkAsUnfavorite(string signature);

        Task<bool> MarkGroupAsUnfavorite(string searchSignature);

        Task RetrieveAll(RequestPriority requestPriority);

        bool GetIsFavorite(string signature);

        Task DownloadFavorites(IList<string> signatures);

        FavoritesSortingKind GetLastSortingKind();
    }
}
