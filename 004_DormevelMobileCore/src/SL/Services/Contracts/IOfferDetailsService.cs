/*
 * Works with one search offer through its cache key: details by itinerary id, and proceeding,
 * repricing and fare rules by itinerary hash, plus continuing a reservation by external order id.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using RequestPriority = Dormevel.Mobile.Core.Utils.WebClient.RequestPriority;

namespace Dormevel.Mobile.Core.SL.Services.Contracts
{
    public interface IOfferDetailsService
    {
        Task<AirItineraryDetailsNativeApiResponse> GetOfferDetails(string cacheKey, string itineraryId, RequestPriority priority);

        Task<AirItinerarySelectNativeApiResponse> ProceedOffer(string cacheKey, string itineraryHash, RequestPriority priority);

        Task<AirItineraryRepriceNativeApiResponse> RepriceItinerary(string cacheKey, string itineraryHash, RequestPriority priority);

        Task<AirItineraryFareRulesNativeApiResponse> GetFareRules(string cacheKey, string itineraryHash, RequestPriority priority);

        /// <summary>
        /// Needs no cache key and returns the same response type as ProceedOffer.
        /// </summary>
        Task<AirItinerarySelectNativeApiResponse> ContinueReservation(string externalOrderId, RequestPriority priority);
    }
}
