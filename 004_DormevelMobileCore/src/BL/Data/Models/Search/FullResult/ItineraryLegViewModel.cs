/*
 * Describes one leg of an itinerary: departure and arrival times, duration, locations, stops,
 * amenities and highlights. It also holds display strings derived from those values. The display
 * strings are JsonIgnore, so ToString's JSON dump shows only the raw data. They stay null until
 * InitProperties runs. Clone produces a leg whose display strings must be rebuilt the same way.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails.Highlights;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult
{
    public sealed class ItineraryLegViewModel
    {
        public DateTime DepartureDateTime;
        public DateTime ArrivalDateTime;
        public double TravelDurationHours;
        public string DepartureLocationId = string.Empty;
        public string ArrivalLocationId = string.Empty;
        internal string Signature;
        internal List<HighlightViewModel> Highlights;

        public string FareOwnerId;

        public int NumberOfStops;

        internal LegAmenitiesViewModel Amenities;

        public bool HasAirportChange;
        public bool HasOvernightRequired;
        public bool HasTightConnection;
        internal IList<StopViewModel> Stops;

        #region formatted properties

        [JsonIgnore]
        public string DepartureTimeFormattedText { get; set; }

        [JsonIgnore]
        public string DepartureTimePeriod { get; set; }

        [JsonIgnore]
        public string ArrivalTimePeriod { get; set; }

        [JsonIgnore]
        public string ArrivalTimeFormattedText { get; set; }

        [JsonIgnore]
        public string NextDayFormattedText { get; set; }

        [JsonIgnore]
        public string AirilineLogoImageName { get; set; }

        [JsonIgnore]
        public string TravelDurationHoursFormattedText { get; set; }

        [JsonIgnore]
        public string DepartureAltDate { get; set; }

        [JsonIgnore]
        public string ArrivalAltDate { get; set; }

        [JsonIgnore]
        public string NumberOfStopsFormattedText { get; set; }

        #endregion formatted properties

        /// <summary>
        /// Fills every display string from the raw fields in one pass. Nothing recomputes them on
        /// its own, so call this again after changing dates, duration, stop count or FareOwnerId.
        /// The next-day text is derived from the arrival compared with the departure.
        /// </summary>
        public void InitProperties()
        {
            DepartureTimeFormattedText = DepartureDateTime.LocalizedTime(false);
            DepartureTimePeriod = DepartureDateTime.GetTimePeriodBySettings();
            ArrivalTimePeriod = ArrivalDateTime.GetTimePeriodBySettings();
            ArrivalTimeFormattedText = ArrivalDateTime.LocalizedTime(false);
            NextDayFormattedText = ArrivalDateTime.GetNextDayArrivalText(DepartureDateTime);
            // The logo name is "c" plus the owner id. For example, FareOwnerId "42" gives "c42". A
            // null or empty id gives an empty name rather than a bare "c".
            AirilineLogoImageName = string.IsNullOrEmpty(FareOwnerId)
                                        ? string.Empty
                                        : $"c{FareOwnerId}";
            TravelDurationHoursFormattedText = TravelDurationHours.ToSimpleRelativeNotation();
            DepartureAltDate = DepartureDateTime.FormattedDate(true);
            ArrivalAltDate = ArrivalDateTime.FormattedDate(true);
            NumberOfStopsFormattedText = NumberOfStops.GetStopsCountTitle();
        }

        /// <summary>
        /// Highlights and Stops are the same list objects as in the source, so changing them
        /// through the clone changes the source. Amenities goes through the copy constructor, which
        /// shares the four on-board amenity objects but starts both baggage objects fresh. Fields
        /// not set here start at their defaults, including FareOwnerId and every display string.
        /// </summary>
        internal ItineraryLegViewModel Clone() => new ItineraryLegViewModel
        {
            DepartureDateTime = DepartureDateTime,
            ArrivalDateTime = ArrivalDateTime,
            TravelDurationHours = TravelDurationHours,
            Signature = Signature,
            Highlights = Highlights,
            NumberOfStops = NumberOfStops,
            DepartureLocationId = DepartureLocationId,
            ArrivalLocationId = ArrivalLocationId,
            Amenities = new LegAmenitiesViewModel(Amenities),
            HasAirportChange = HasAirportChange,
            HasOvernightRequired = HasOvernightRequired,
            HasTightConnection = HasTightConnection,
            Stops = Stops,
        };

        /// <summary>
        /// Serializes with Newtonsoft, which skips the JsonIgnore display strings.
        /// </summary>
        public override string ToString() => JsonConvert.SerializeObject(this);
    }
}
