/*
 * Tests of the core rules that search, settings and sync rest on: search-form checks of places and
 * passenger counts, unit settings and their formatting, JSON round trips of settings, month-day
 * ranges that start or end on February 29, and location equality, distance, time and compact XML.
 * Each test builds its own models through the Place and RoundTrip helpers. The units test sets the
 * thread's current culture, which stays set for whatever runs after it on that thread.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using Dormevel.Mobile.Core.ATPCOCommon;
using Dormevel.Mobile.Core.AL.Settings.Enums;
using Dormevel.Mobile.Core.AL.Settings.Models;
using Dormevel.Mobile.Core.BL.Data.Models.Multiculture;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.SearchFlights;
using Dormevel.Mobile.Core.BL.SearchFlights.Validation;
using Dormevel.Mobile.Core.Utils.Formatters;
using Dormevel.Mobile.Core.Utils.Serialization;
using Xunit;

namespace Dormevel.Tests.Core
{
    /// <summary>The core's rules that the search, settings and sync jobs rest on.</summary>
    public class SearchFormRulesTests
    {
        /// <summary>
        /// Builds a location from only an airport id and a metro id; the validator cases rest on
        /// the metro, as JFK and LGA share NYC.
        /// </summary>
        static GeoLocationModel Place(string id, string metro) => new GeoLocationModel { LocationID = id, MetroID = metro };

        /// <summary>
        /// A search model for the "client" with a fresh date provider and the given origin and
        /// destination; passengers and dates stay as the constructor left them.
        /// </summary>
        static SearchModel RoundTrip(GeoLocationModel from, GeoLocationModel to)
        {
            var provider = new TicketingDateProvider();
            var model = new SearchModel("client", provider);
            model.Flights.SetOriginDestination(from, to);
            return model;
        }

        [Fact]
        public void Validator_flags_same_place_and_missing_place_but_passes_a_plain_trip()
        {
            var validator = new SearchModelValidator(new TicketingDateProvider());

            Assert.Equal(SearchModelValidationResult.Success,
                validator.ValidateOriginAndDestination(RoundTrip(Place("JFK", "NYC"), Place("LHR", "LON"))));
            // Two different airports of one metro count as the same place; HasFlag is used because
            // the result is a flag set that may carry other flags too.
            Assert.True(validator.ValidateOriginAndDestination(RoundTrip(Place("JFK", "NYC"), Place("LGA", "NYC")))
                .HasFlag(SearchModelValidationResult.OriginAndDestinationAreTheSame));
            // An empty GeoLocationModel as destination is expected to raise InvalidDestination.
            Assert.True(validator.ValidateOriginAndDestination(RoundTrip(Place("JFK", "NYC"), new GeoLocationModel()))
                .HasFlag(SearchModelValidationResult.InvalidDestination));
        }

        [Fact]
        public void Passenger_counts_need_an_adult_per_infant_and_per_two_children_and_at_most_nine_seats()
        {
            var validator = new SearchModelValidator(new TicketingDateProvider());
            SearchModelValidationResult Check(byte adults, byte children, byte infants)
            {
                var model = RoundTrip(Place("JFK", "NYC"), Place("LHR", "LON"));
                model.SetPassengers(adults, children, infants);
                return validator.ValidatePassengers(model);
            }

            // Traced: 2 adults, 4 children, 2 infants passes, with one adult per infant and two
            // children per adult; (1,0,2) has two infants on one adult; (1,3,0) has three children
            // on one adult; (0,1,0) has a child with no adult; (6,4,0) asks for ten seats, one
            // over nine.
            Assert.Equal(SearchModelValidationResult.Success, Check(2, 4, 2));
            Assert.Equal(SearchModelValidationResult.OneInfantPerOneAdult, Check(1, 0, 2));
            Assert.Equal(SearchModelValidationResult.TwoChildrenPerOneAdult, Check(1, 3, 0));
            Assert.Equal(SearchModelValidationResult.OneAdultPerOneChild, Check(0, 1, 0));
            Assert.Equal(SearchModelValidationResult.TooManyPassengersPerOneItinerary, Check(6, 4, 0));
            Assert.True(Check(0, 0, 0).HasFlag(SearchModelValidationResult.PassengersNotSelected));
        }

        [Fact]
        public void Units_follow_the_metric_setting_and_format_with_their_labels()
        {
            // Fixed to the invariant culture so the group separator in "1,235 km" does not depend
            // on the machine; 1234.6 rounds up to 1,235.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var metric = new AppSettings { IsMetricMeasurement = true };
            // A default AppSettings is expected to give the imperial set: 12-hour time,
            // Fahrenheit, pounds and miles.
            var imperial = new AppSettings();

            Assert.Equal((TimeFormat.H24, WeatherUnit.Celsius, Weight.kg, Distance.km),
                (metric.TimeFormat, metric.WeatherUnit, metric.WeightUnit, metric.DistanceUnit));
            Assert.Equal((TimeFormat.H12, WeatherUnit.Fahrenheit, Weight.lb, Distance.mile),
                (imperial.TimeFormat, imperial.WeatherUnit, imperial.WeightUnit, imperial.DistanceUnit));
            Assert.Equal("1,235 km", MeasurementsFormatter.FormatDistance(new DistanceModel { AmountValue = 1234.6, DistanceUnits = Distance.km }));
            // A null weight formats as an empty string rather than throwing.
            Assert.Equal("", MeasurementsFormatter.FormatWeight(null));
        }

        [Fact]
        public void Json_round_trip_keeps_values_and_leaves_the_callers_stream_open()
        {
            var serializer = new JsonSerializer();
            var settings = new AppSettings { CurrencyId = "EUR", IsReview = true };
            var back = serializer.Deserialize<AppSettings>(serializer.Serialize(settings));
            Assert.Equal(("EUR", true), (back.CurrencyId, back.IsReview));

            // CanRead being true shows that Serialize did not close the caller's stream; Position
            // is reset because writing leaves the stream at its end.
            var stream = new MemoryStream();
            serializer.Serialize(settings, stream);
            Assert.True(stream.CanRead);
            stream.Position = 0;
            Assert.Equal("EUR", serializer.Deserialize<AppSettings>(stream).CurrencyId);
        }

        [Fact]
        public void A_month_day_rule_starting_or_ending_on_february_29_checks_a_range_in_a_common_year()
        {
            // The first rule ends on February 29 and the range is expected inside it; the second
            // starts on February 29 and the same range is expected outside, both in a common year.
            Assert.True(new DateTimeDay(101, 229).ValidateDateRange(new DateTime(2025, 1, 10), new DateTime(2025, 1, 20)));
            Assert.False(new DateTimeDay(229, 331).ValidateDateRange(new DateTime(2025, 1, 10), new DateTime(2025, 1, 20)));
        }

        [Fact]
        public void Locations_compare_by_their_match_type_and_take_missing_coordinates_or_time_zone_as_unknown()
        {
            // two airports of one metro, both taken as that city, are one place
            Assert.Equal(new GeoLocation("C-NYC") { LocationID = "JFK" }, new GeoLocation("C-NYC") { LocationID = "EWR" });
            Assert.Equal(new GeoLocation("JFK"), new GeoLocation("P-JFK", ""));
            Assert.False(GeoLocation.IsTransAtlantic(new GeoLocation(null, "US", "001", "1"), new GeoLocation(null, "JP", "310", "3")));
            // LAX and NRT are given no coordinates, so the distance comes back as double.MinValue
            // instead of throwing.
            Assert.Equal(double.MinValue, GeoLocation.DistanceMiVincenty(new GeoLocation("LAX"), new GeoLocation("NRT")));
            // With no time zone known, a location counts no local time as invalid.
            Assert.False(new GeoLocation("JFK").IsInvalidTime(new DateTime(2025, 3, 9, 2, 30, 0)));

            var doc = new XmlDocument();
            GeoLocation.SerializeManyCompact(new[] { new GeoLocation { GoogleLocationID = "ChIJ1" } }, doc.AppendChild(doc.CreateElement("Locations")));
            // Only the field that is set is written as a child element.
            Assert.Equal("<Locations><GoogleLocationID>ChIJ1</GoogleLocationID></Locations>", doc.OuterXml);
        }
    }
}
