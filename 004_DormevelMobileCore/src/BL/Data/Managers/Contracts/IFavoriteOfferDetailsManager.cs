/*
 * Adds favorite-itinerary calls, all keyed by itinerary signature, to the warnings-shown
 * bookkeeping: loading details, selecting the itinerary for a passenger mix, and fetching fare
 * rules.
 */
using System.Threading.Tasks;
using BRIRIBEX.Web.ApiMessaging.Messages;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FavoriteItineraryDetails;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IFavoriteOfferDetailsManager : IBaseOfferDetailsManager
    {
        /// <summary>
        /// Like the other two calls, the priority defaults to UserInitiated when omitted.
        /// </summary>
        Task<FavoriteOfferDetailsTranslator> GetItineraryDetails(string itinerarySignature, RequestPriority priority = RequestPriority.UserInitiated);

        /// <summary>
        /// Passenger counts are bytes, so each one ranges from 0 to 255.
        /// </summary>
        Task<FavoriteItinerarySelectNativeApiResponse> SelectFavoriteItinerary(string itinerarySignature, byte adults, byte children, byte infants,
                                                                     RequestPriority priority = RequestPriority.UserInitiated);

        Task<AirItineraryFareRulesNativeApiResponse> GetFareRules(string signature, RequestPriority priority = RequestPriority.UserInitiated);
    }
}
