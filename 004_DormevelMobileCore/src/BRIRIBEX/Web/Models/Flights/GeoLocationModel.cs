using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace BRIRIBEX.Web.Models.Flights
{
    /// <summary>
    /// Location with ids at several levels. LocationMatch flags which level a match was made at.
    /// </summary>
    public class GeoLocationModel
    {
        /// <summary>
        /// Internal combination of {LocationID}-{LocationPriority} for quick grouping and sorting
        /// </summary>
        public string LocationKey { get; set; }
        public string LocationID { get; set; }

        /// <summary>
        /// This location is a result of the kind of match, i.e. City was found using airport code
        /// </summary>
        public LocationMatchEnum LocationMatch { get; set; }

        public string CountryID { get; set; }
        public string MetroID { get; set; }
        public string StateID { get; set; }

        public string AreaID { get; set; }
        public string ZoneID { get; set; }

        public double TimeOffsetHrs { get; set; }
        public string FullName { get; set; }
        public string ShortName { get; set; }

        public double Latitude { get; set; }
        public double Longitude { get; set; }

        /// <summary>
        /// This is equivlaen to IsCity, where location that has IsCity can use it's MetroID as 'main' MetroID for the search endpoint
        /// </summary>
        [JsonIgnore]
        public bool IsCity => (LocationMatch & LocationMatchEnum.MetroID) == LocationMatchEnum.MetroID;

        /// <summary>
        /// True when the location was matched at the country level.
        /// </summary>
        [JsonIgnore]
        public bool IsCountry => (LocationMatch & LocationMatchEnum.CountryID) == LocationMatchEnum.CountryID;

        /// <summary>
        /// Sets of countries,for which flight should be considered as a domestic
        /// </summary>
        public static readonly HashSet<string>[] DomesticCountryCombinations = new HashSet<string>[] { new HashSet<string>() { "RU", "XU" }, new HashSet<string>() { "US", "CA" } };

        /// <summary>
        ///     Only check Country
        /// </summary>
        /// <param name="loc1"></param>
        /// <param name="loc2"></param>
        public static bool IsDomestic(GeoLocationModel loc1, GeoLocationModel loc2)
        {
            // A missing location is never domestic, even though Match treats a null argument as a
            // match.
            if (loc1 == null || loc2 == null)
                return false;
            // Country pairs in a listed set count as domestic, so US to CA returns true. Both ids
            // must be in the same set.
            if (DomesticCountryCombinations.Any(combination => combination.Contains(loc1.CountryID) && combination.Contains(loc2.CountryID)))
                return true;

            // Otherwise domestic only when both countries are equal; two null CountryIDs count as
            // equal.
            return loc1.Match(loc2, LocationMatchEnum.CountryID);
        }

        /// <summary>
        /// Compares every level whose flag is set in matchType; a value of 0 checks nothing and
        /// returns true.
        /// </summary>
        public bool Match(GeoLocationModel loc, LocationMatchEnum matchType)
        {
            // A null location matches any location.
            if (loc == null)
                return true;

            if ((matchType & LocationMatchEnum.LocationID) != 0 && LocationID != loc.LocationID)
                return false;
            if ((matchType & LocationMatchEnum.MetroID) != 0 && MetroID != loc.MetroID)
                return false;
            if ((matchType & LocationMatchEnum.StateID) != 0 && StateID != loc.StateID)
                return false;
            if ((matchType & LocationMatchEnum.CountryID) != 0 && CountryID != loc.CountryID)
                return false;
            if ((matchType & LocationMatchEnum.ZoneID) != 0 && ZoneID != loc.ZoneID)
                return false;
            if ((matchType & LocationMatchEnum.AreaID) != 0 && AreaID != loc.AreaID)
                return false;
            return true;
        }
    }
}
