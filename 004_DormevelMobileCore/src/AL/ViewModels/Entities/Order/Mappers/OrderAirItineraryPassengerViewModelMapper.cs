/*
 * Builds a passenger view model from a passenger model, taking each of its five properties from
 * CloneJson on the matching model property.
 */
using BRIRIBEX.Web.Models.Flights;
using Dormevel.Mobile.Core.BL.Data.Extensions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Mappers
{
    public static class OrderAirItineraryPassengerViewModelMapper
    {
        public static OrderAirItineraryPassengerViewModel Map(PassengerModel passengerModel)
        {
            // Unlike the leg mapper, a null model gives null rather than an existing target.
            if(passengerModel == null)
            {
                return null;
            }
            return new OrderAirItineraryPassengerViewModel
            {
                Person = passengerModel.Person.CloneJson(),
                TicketNumbers = passengerModel.TicketNumbers.CloneJson(),
                BookingInfo = passengerModel.BookingInfo.CloneJson(),
                Penalty = passengerModel.Penalty.CloneJson(),
                FrequentTraveler = passengerModel.FrequentTraveler.CloneJson()
            };
        }
    }
}
