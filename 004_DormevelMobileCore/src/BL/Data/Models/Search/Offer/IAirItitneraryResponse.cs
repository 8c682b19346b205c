/*
 * Response for one air itinerary: its state, the itinerary model, the signature, hash and ID, a
 * time-to-live, a commission-quality flag and a short-stay warning.
 */
using System;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public interface IAirItitneraryResponse
    {
        AirItineraryState State { get; set; }
        AirItineraryNativeApiModel AirItinerary { get; set; }
        string ItinerarySignature { get; set; }

        string ItnyHash { get; set; }

        string ItineraryId { get; set; }

        TimeSpan Ttl { get; set; }

        bool HasLowQualityCommission { get; set; }
        ShortStayWarningNativeApiModel ShortStayWarning { get; set; }
    }
}
