/*
 * Internal event message carrying an altered offer and, optionally, the id of the itinerary it
 * started from. Both values are read-only, and the type can only be created and read inside the
 * assembly.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.EventsHub;
using static Dormevel.Mobile.Core.GlobalConstants;

namespace Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchFlights
{
    internal sealed class RequestSearchResultUpdate : EventMessage
    {
        internal RequestSearchResultUpdate(AirItineraryResponseBase alteredOfferDto, string initialItinearyId = null)
        {
            AlteredOfferDto = alteredOfferDto;
            InitialItinearyId = initialItinearyId;
        }

        internal string InitialItinearyId { get; }

        internal AirItineraryResponseBase AlteredOfferDto { get; }
    }
}
