/*
 * Favorite-itinerary calls against the server: add, delete one or many, list headers, read
 * details, select through a reprice request and read fare rules. Each takes a request object and a
 * priority; the add and delete calls return a bool, the others a response.
 */
using BRIRIBEX.Web.NativeApi.Models.Messages;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.Data.Models.Search.ItineraryFavoriting;
using Dormevel.Mobile.Core.Utils.WebClient;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.SL.Services.Contracts
{
    public interface IItineraryFavoritingService
    {
        Task<bool> FavoriteItinerary(FavoriteItineraryAddNativeApiRequest request, RequestPriority priority);
        Task<bool> DeleteFavoriteItinerary(FavoriteItineraryDeleteNativeApiRequest request, RequestPriority priority);
        Task<bool> DeleteFavoriteItineraries(FavoriteItineraryListDeleteNativeApiRequest request, RequestPriority priority);
        Task<FavoriteItineraryHeadersNativeApiResponse> GetFavoriteItineraries(FavoriteItineraryListNativeApiRequest request, RequestPriority priority);
        Task<FavoriteItineraryDetailsNativeApiResponse> GetFavoriteItinerary(FavoriteItineraryDetailsNativeApiRequest request, RequestPriority priority);
        /// <summary>
        /// Takes a reprice request but returns a select response.
        /// </summary>
        Task<FavoriteItinerarySelectNativeApiResponse> SelectFavoriteItinerary(FavoriteItineraryRepriceNativeApiRequest request, RequestPriority priority);
        /// <summary>
        /// Reuses the details request type to ask for fare rules.
        /// </summary>
        Task<AirItineraryFareRulesNativeApiResponse> GetFavoriteItineraryFareRulesInformation(FavoriteItineraryDetailsNativeApiRequest request, RequestPriority priority);
    }
}
