/*
 * Builds offer details for a reservation response with fixed base settings (regular flow,
 * reservation details type) and keeps the response's reservation cache key.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using static Dormevel.Mobile.Core.GlobalConstants.AnalyticsEvents;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.ReservationItineraryDetails
{
    public class ReservationItineraryDetailsTranslator : OfferDetailsTranslator
    {
        internal string ReservationCacheKey { get; private set; }

        public ReservationItineraryDetailsTranslator(AirItinerarySelectNativeApiResponse offerDetailsDTO) 
            : base(offerDetailsDTO, true, FlowType.Regular, ItineraryDetailsType.reservation)
        {
            // The null-conditional read leaves the key null when no response is given.
            ReservationCacheKey = offerDetailsDTO?.ReservationCacheKey;
        }
    }
}
