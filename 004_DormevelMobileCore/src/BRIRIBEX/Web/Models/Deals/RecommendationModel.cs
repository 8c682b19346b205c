/*
 * Holds deal and recommendation data. A recommendation wraps one priced itinerary, and an
 * AmountModel carries a price with an optional original value and currency. A deal groups
 * recommendations and reads its route end points from the first of them. Only the end points are
 * derived; the deal's dates are stored as given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIRIBEX.Web.Models.Flights;
using Newtonsoft.Json;

namespace BRIRIBEX.Web.Models.Deals
{
    public class AirRecommendationModel : IPricedModel
    {
        public long ExternalId { get; set; }
        public ItineraryDetailsInnerModel AirItinerary { get; set; }
        public RecommendationType Type { get; set; }
        public AmountModel AmountCurrent { get; set; }
        public string FormattedPrice { get; set; }
        public DateTime DatePosted { get; set; }
        public string SeeDetailsUrl { get; set; }
    }
    
    public class AmountModel
    {
        public decimal AmountValue { get; set; }
        public string Currency { get; set; }
        public decimal? OrigAmountValue { get; set; }
        public string OrigCurrency { get; set; }
    }
    
    public class DealModel
    {
        public long ExternalId { get; set; }
        public string OwnerId { get; set; }
        public IEnumerable<AirRecommendationModel> Notices { get; set; }
        public DateTime DatePosted { get; set; }
        public DateTime LastUpdatedDate { get; set; }
        [JsonIgnore]
        public GeoLocationAirportModel DepartureLocation => Notices?.FirstOrDefault()?.AirItinerary?.Legs?.FirstOrDefault()?.DepartureLocation;
        [JsonIgnore]
        public GeoLocationAirportModel ArrivalLocation => Notices?.FirstOrDefault()?.AirItinerary?.IsRoundTrip == true ? Notices?.FirstOrDefault()?.AirItinerary?.Legs?.FirstOrDefault()?.ArrivalLocation : Notices?.FirstOrDefault()?.AirItinerary?.Legs?.LastOrDefault()?.ArrivalLocation;
        public DateTime DepartureDate { get; set; }
        public DateTime? ReturnDate { get; set; }
        public string SearchUrl { get; set; }
    }
}
