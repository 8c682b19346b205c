/*
 * Models a saved flight search with its legs, passenger counts, cabin and two price snapshots, and
 * derives a short summary (route end points, dates and passenger total) from the leg list.
 * LegSummaryModel carries one leg and can build its own signature text from date and locations.
 * AirPastSearchUpdatesModel carries only an id with a newer price and the time it was posted.
 */
using BRIRIBEX.Web.Models.Enums;
using BRIRIBEX.Web.Models.Flights;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRIRIBEX.Web.Models.Deals
{
    public class AirPastSearchModel : IPricedModel, IDtoWithId<string>
    {
        /// <summary>
        /// Through IDtoWithId&lt;string&gt; the search is identified by Signature, while the public
        /// Id property stays a separate long.
        /// </summary>
        [JsonIgnore]
        string IDtoWithId<string>.Id => Signature;
        public long Id { get; set; }
        public string Signature { get; set; }
        public IEnumerable<LegSummaryModel> Legs { get; set; }
        public string CabinType { get; set; }
        public AircraftCabinEnum CabinTypeValue { get; set; }
        public int Adults { get; set; }
        public int Children { get; set; }
        public int Infants { get; set; }
        public bool IsRoundTrip { get; set; }
        public bool IsNonStop { get; set; }
        public DateTime DatePosted { get; set; }
        public AmountModel AmountCurrent { get; set; }
        public DateTime OffsetPosted { get; set; }
        public AmountModel AmountOffset { get; set; }
        /// <summary>
        /// Redirect to Live Search Page
        /// </summary>
        [JsonIgnore, Obsolete("Since v3.6 as multi-city now opened in search form in the app but not in web view")]
        public string LiveSearchUrl { get; set; }
        public AirSearchSubscriptionStatus Status { get; set; }


        #region Short Info
        public int TotalPassengers => Adults + Children + Infants;
        public GeoLocationAirportModel DepartureLocation => Legs?.FirstOrDefault()?.DepartureLocation;
        /// <summary>
        /// A round trip ends at the first leg's arrival, and any other leg list ends at the last
        /// leg's arrival. For legs A→B, B→A as a round trip this gives B; for A→B, B→C one-way it
        /// gives C.
        /// </summary>
        public GeoLocationAirportModel ArrivalLocation => IsRoundTrip ? Legs?.FirstOrDefault()?.ArrivalLocation : Legs?.LastOrDefault()?.ArrivalLocation;
        /// <summary>
        /// Falls back to DateTime.MinValue when Legs is null or empty.
        /// </summary>
        public DateTime DepartureDate => Legs?.FirstOrDefault()?.DepartureDate ?? DateTime.MinValue;
        /// <summary>
        /// Any list of two or more legs, round trip or not, yields the last leg's departure date. A
        /// null Legs makes the comparison false and yields null. Count() enumerates the whole
        /// sequence.
        /// </summary>
        public DateTime? ReturnDate => Legs?.Count() > 1 ? Legs?.LastOrDefault()?.DepartureDate : null;
        #endregion
    }
    
    public class LegSummaryModel
    {
        public GeoLocationAirportModel DepartureLocation { get; set; }
        public GeoLocationAirportModel ArrivalLocation { get; set; }
        public DateTime DepartureDate { get; set; }
    
        public string Signature { get; set; }
        public int DepartureDateOffsetNegative { get; set; }
        public int DepartureDateOffsetPositive { get; set; }

        /// <summary>
        /// Builds date-origin-destination text, stores it in Signature and returns it, so calling
        /// it changes the model.
        /// </summary>
        public string PopulateSignature()
        {
            const string format = "{0}-{1}-{2}";
            // Invariant culture keeps the date text the same on every device locale, in the form
            // MM/dd/yyyy HH:mm:ss.
            var departureDateText = DepartureDate.ToString(System.Globalization.CultureInfo.InvariantCulture);
            // A metro id is preferred over the airport id. If the location is null, both ids are
            // null and string.Format writes an empty segment.
            var departureMetroOrAirport = DepartureLocation?.MetroID ?? DepartureLocation?.LocationID;
            var arrivalMetroOrAirport = ArrivalLocation?.MetroID ?? ArrivalLocation?.LocationID;

            Signature = string.Format(format, departureDateText, departureMetroOrAirport, arrivalMetroOrAirport);
            return Signature;
        }
    }
    
    public class AirPastSearchUpdatesModel : IPricedModel
    {
        public long Id { get; set; }
        public AmountModel AmountCurrent { get; set; }
        public DateTime PricePosted { get; set; }
    }
}
