/*
 * Contract for the offer-level calls on a search result: offer details, repricing, continuing with
 * an offer and fare rules. Every call is addressed by the search cache key. Every call takes a
 * RequestPriority that defaults to UserInitiated. Continuing with an offer returns the native
 * select response and does not go through the translator.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IOfferDetailsManager : IBaseOfferDetailsManager
    {
        Task<OfferDetailsTranslator> GetOfferDetails(string cacheKey, string itineraryId, FlowType flowType, RequestPriority priority = RequestPriority.UserInitiated);

        /// <summary>
        /// Repricing needs the itinerary hash as well as the itinerary id, where GetOfferDetails
        /// needs only the id.
        /// </summary>
        Task<AirItineraryRepriceNativeApiResponse> GetRepricingResult(string cacheKey, string itineraryId, string itineraryHash, RequestPriority priority = RequestPriority.UserInitiated);

        Task<AirItinerarySelectNativeApiResponse> ContinueWithOffer(string cacheKey, string itineraryId, string itinerarySignature, RequestPriority priority = RequestPriority.UserInitiated);

        /// <summary>
        /// Fare rules take the hash but no itinerary id.
        /// </summary>
        Task<AirItineraryFareRulesNativeApiResponse> GetFareRules(string cacheKey, string itineraryHash, RequestPriority priority = RequestPriority.UserInitiated);
    }
}
