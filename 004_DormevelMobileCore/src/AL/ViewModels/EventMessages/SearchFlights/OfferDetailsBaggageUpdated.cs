/*
 * Event message that may carry an updated itinerary response. The constructor argument is
 * optional, so AirItineraryResponse is null when none is passed.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.EventsHub;

namespace Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchFlights
{
    public class OfferDetailsBaggageUpdated : EventMessage
    {
        public OfferDetailsBaggageUpdated(AirItineraryResponseBase itny = null)
        {
            AirItineraryResponse = itny;
        }

        public AirItineraryResponseBase AirItineraryResponse { get; }
    }
}
