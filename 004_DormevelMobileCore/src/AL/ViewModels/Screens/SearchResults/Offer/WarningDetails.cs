/*
 * Pairs one warning with the itinerary response it was raised for.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using System;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer
{
    public class WarningDetails
    {
        public Warning Type;
        public AirItineraryResponseBase OfferDetails;
    }
}
