namespace Dormevel.Mobile.Core.BL.Data.Models.Deals
{

    using Dormevel.Mobile.Core.BL.Data.Enums;
    using Dormevel.Mobile.Core.BL.Data.Managers;
    using Dormevel.Mobile.Core.BL.Data.Models.Search;
    using Dormevel.Mobile.Core.DAL.Entities.Enums;
    using BRIRIBEX.Web.Models.Deals;
    using BRIRIBEX.Web.Models.Enums;
    using BRIRIBEX.Web.Models.Flights;
    using System.Collections.Generic;
    using System.Linq;
    using Newtonsoft.Json;
    using SQLite;
    using Dormevel.Mobile.Core.DAL.Entities;

    public class AirPastSearchModel : BaseDealModel, IAirPastSearchModel, IDtoWithId<string>
    {
        public string Signature { get; set; }

        /// <summary>
        /// The signature identifies the search when it is synced with the stored rows.
        /// </summary>
        [Ignore]
        string IDtoWithId<string>.Id => Signature;

        public bool IsTrackable { get; set; }

        // usage of standard property types within complex mapping is not possible
        // due to inability to make it nullable
        // also migration meta used for different filters building do not provide
        // corresponding type converter - so string is used now
        public string LegsLocationsDelimited { get; set; }

        public AircraftCabinEnum CabinType { get; set; }

        /// <summary>
        /// Adult Count
        /// </summary>
        public int ADTCnt { get; set; }

        /// <summary>
        /// Child Count
        /// </summary>
        public int CHDCnt { get; set; }

        /// <summary>
        /// Infant Count
        /// </summary>
        public int INFCnt { get; set; }

        /// <summary>
        /// Senior Count
        /// </summary>
        public int SRCCnt { get; set; }

        /// <summary>
        /// Youth Count
        /// </summary>
        public int YTNCnt { get; set; }

        public decimal PriceAmount { get; set; }

        public decimal OffsetAmount { get; set; }

        public string Currency { get; set; }

        public System.DateTime? OffsetPosted { get; set; }

        public string DepartureLocationKey { get; set; }

        public string ArrivalLocationKey { get; set; }

        /// <summary>
        /// Serialized List of <see cref="LegSummary"/>
        /// </summary>
        public string LegsSerialized { get; set; }

        public TripType TripType { get; set; }

        /// <summary>
        /// A fixed value, not stored in SQLite and not written to JSON.
        /// </summary>
        [JsonIgnore]
        [Ignore]
        public SuggestionType SuggestionType => SuggestionType.PastSearch;

        /// <summary>
        /// Parses LegsSerialized anew on each access, and the two location properties below each
        /// parse it again, so cache the result when reading it in a loop. Gives null when nothing
        /// is serialized.
        /// </summary>
        [JsonIgnore]
        [Ignore]
        public IEnumerable<LegSummaryModel> LegSummary => this.LegsSerialized != null ? BaseEntity.Deserialize<IEnumerable<LegSummaryModel>>(this.LegsSerialized) : null;

        /// <summary>
        /// The departure point of the first leg, or null when there are no legs.
        /// </summary>
        [JsonIgnore]
        [Ignore]
        public GeoLocationAirportModel DepartureLocation => this.LegSummary?.FirstOrDefault()?.DepartureLocation;

        /// <summary>
        /// Round trip: the first leg's arrival, i.e. the outbound destination. For legs A→B and B→A
        /// this gives B. Otherwise the last leg's arrival: A→B, B→C gives C.
        /// </summary>
        [JsonIgnore]
        [Ignore]
        public GeoLocationAirportModel ArrivalLocation => this.TripType == TripType.RoundTrip ? this.LegSummary?.FirstOrDefault()?.ArrivalLocation : this.LegSummary?.LastOrDefault()?.ArrivalLocation;
    }
}
