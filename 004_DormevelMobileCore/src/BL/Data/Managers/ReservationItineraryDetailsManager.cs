/*
 * Loads a reservation's itinerary details. It asks the offer-details service to continue the
 * reservation for the given external order id at user-initiated priority, then wraps the raw
 * response in a translator.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.ReservationItineraryDetails;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    public class ReservationItineraryDetailsManager : IReservationItineraryDetailsManager
    {
        private readonly IOfferDetailsService _offerDetailsService;

        public ReservationItineraryDetailsManager(IOfferDetailsService offerDetailsService)
        {
            _offerDetailsService=offerDetailsService;
        }

        public async Task<ReservationItineraryDetailsTranslator> GetReservationDetails(string externalOrderId)
        {
            // No exception handling here, so service failures reach the caller.
            var response = await _offerDetailsService.ContinueReservation(externalOrderId, RequestPriority.UserInitiated);
            return new ReservationItineraryDetailsTranslator(response);
        }
    }
}
