/*
 * Fetches itinerary details for a reservation code asynchronously and returns them as a
 * ReservationItineraryDetailsTranslator.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.ReservationItineraryDetails;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IReservationItineraryDetailsManager
    {
        Task<ReservationItineraryDetailsTranslator> GetReservationDetails(string reservationCode);
    }
}
