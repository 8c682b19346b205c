/*
 * Contract for analytics on the reservation itinerary details screen. It offers an opening event
 * and a continue event that carries the offer value tag and a confidence flag. Like the favorites
 * analytics contract, it also exposes an OfferDetailsAnalytics instance for offer-level events.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Analytics;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ValueTags;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using static Dormevel.Mobile.Core.GlobalConstants.AnalyticsEvents;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.ReservationItineraryDetails
{
    public interface IReservationAnalytics
    {
        OfferDetailsAnalytics OfferAnalytics { get; }
        void OnReservationDetailsOpened();
        void OnContinueSelected(IOfferValueTag valueTag, bool confidenceApplicable);
    }
}
