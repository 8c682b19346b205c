/*
 * Describes a searchable place, which is a city or an airport according to its LocationMatch
 * flags, with IDs at several levels, an hour offset and coordinates. Static helpers copy it to and
 * from the airport and native API models, clone it, and compare two places by zone, country,
 * bearing and great-circle distance. Null inputs give neutral results: empty models from Map, null
 * from Clone, and false or double.MinValue from the comparisons.
 */
using Dormevel.Mobile.Core.DAL.Entities.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using BRIRIBEX.Web.Models.Flights;
using BRIRIBEX.Web.Models.Enums;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
	public class GeoLocationModel : ISearchSuggestion
	{
		/// <summary>
		/// Multiplying degrees by this gives radians, and dividing radians by it gives degrees, as
		/// Bearing and DistanceKm do.
		/// </summary>
		public const double PI_OVER180 = 0.0174532925199432957692222222;

		public const double EARTH_RADIUS_KM = 6378.137d;

		/// <summary>
		/// CheckOffset treats any offset larger in magnitude than this as zero.
		/// </summary>
		public const double MaxTimeOffestHrs = 14.0;

		/// <summary>
		/// Newtonsoft.Json skips both fields, as it does the computed flags below.
		/// </summary>
		[JsonIgnore] public int Depth;
		[JsonIgnore] public string SearchTerm;

		[JsonIgnore]
		public SuggestionType SuggestionType => IsCity ? SuggestionType.LocationCity : SuggestionType.LocationAirport;

		public string LocationKey { get; set; }
		public string LocationID { get; set; }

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
		/// True only when every bit of LocationMatchEnum.MetroID is set; SuggestionType and
		/// GetLocationId branch on it.
		/// </summary>
		[JsonIgnore]
		public bool IsCity => ( LocationMatch & LocationMatchEnum.MetroID ) == LocationMatchEnum.MetroID;

		[JsonIgnore]
		public bool IsCountry => ( LocationMatch & LocationMatchEnum.CountryID ) == LocationMatchEnum.CountryID;

		public bool IsValid()
		{
			if( Latitude > 90.0 || Latitude < -90.0 )
				return false;
			if( Longitude > 180.0 || Longitude < -180.0 )
				return false;

			return true;
		}

		/// <summary>
		/// Subtracts this place's offset and adds the other one, each passed through CheckOffset;
		/// offset 3 and arrival offset -5 turn 12:00 into 04:00. DateTime.MinValue comes back
		/// unchanged, which also keeps AddHours from going below the minimum and throwing.
		/// </summary>
		public DateTime ConvertToOtherLocationDateTime( DateTime toConvert, double arrivalTimeOffsetHrs )
		{
			if( toConvert == DateTime.MinValue )
				return DateTime.MinValue;

			return toConvert.AddHours( CheckOffset( -TimeOffsetHrs ) ).AddHours( CheckOffset( arrivalTimeOffsetHrs ) );
		}

		/// <summary>
		/// NaN, infinity, or more than 14 hours either way become 0, so that offset leaves the time
		/// unshifted.
		/// </summary>
		private double CheckOffset( double val )
		{
			if( double.IsNaN( val ) || double.IsInfinity( val ) || Math.Abs( val ) > MaxTimeOffestHrs )
				return 0.0;

			return val;
		}

		/// <summary>
		/// Each set lists country IDs that IsDomestic treats as domestic to one another, on top of
		/// a plain CountryID match.
		/// </summary>
		public static readonly HashSet<string>[] DomesticCountryCombinations = new HashSet<string>[]
		{
			new HashSet<string>() { "RU", "XU" },
			new HashSet<string>() { "US", "CA" }
		};

		/// <summary>
		/// Null gives a new empty model rather than null, unlike Clone.
		/// </summary>
		public static GeoLocationModel Map( GeoLocationAirportModel from )
		{
			if( from == null )
				return new GeoLocationModel();

			return new GeoLocationModel
			{
				LocationKey = from.LocationKey,
				LocationID = from.LocationID,
				LocationMatch = from.LocationMatch,
				CountryID = from.CountryID,
				MetroID = from.MetroID,
				StateID = from.StateID,
				AreaID = from.AreaID,
				ZoneID = from.ZoneID,
				TimeOffsetHrs = from.TimeOffsetHrs,
				FullName = from.FullName,
				ShortName = from.ShortName,
				Latitude = from.Latitude,
				Longitude = from.Longitude
			};
		}

        public static GeoLocationAirportModel Map( GeoLocationModel from )
        {
			if( from == null )
				return new GeoLocationAirportModel();

            return new GeoLocationAirportModel
            {
                LocationKey = from.LocationKey,
                LocationID = from.LocationID,
                LocationMatch = from.LocationMatch,
                CountryID = from.CountryID,
                MetroID = from.MetroID,
                StateID = from.StateID,
                AreaID = from.AreaID,
                ZoneID = from.ZoneID,
                TimeOffsetHrs = from.TimeOffsetHrs,
                FullName = from.FullName,
                ShortName = from.ShortName,
                Latitude = from.Latitude,
                Longitude = from.Longitude
            };
        }

		/// <summary>
		/// FullName is built from airport name, location ID in parentheses, metro name and country
		/// name; ShortName takes the metro name.
		/// </summary>
		public static GeoLocationModel Map( Offer.GeoLocationNativeApiModel from )
		{
			if( from == null )
				return new GeoLocationModel();

			return new GeoLocationModel
			{
				LocationKey = from.LocationKey,
				LocationID = from.LocationId,
				LocationMatch = (LocationMatchEnum)from.LocationMatch,
				CountryID = from.CountryId,
				MetroID = from.MetroId,
				StateID = from.StateId,
				AreaID = from.AreaId,
				ZoneID = from.ZoneId,
				TimeOffsetHrs = from.TimeOffsetHours,
				FullName = from.AirportName + " (" + from.LocationId + "), " + from.MetroName + ", " + from.CountryName,
				ShortName = from.MetroName,
				Latitude = from.Latitude,
				Longitude = from.Longitude
			};
		}

		public static GeoLocationModel Clone( GeoLocationModel from )
		{
			if( from == null )
				return null;

			return new GeoLocationModel
			{
				LocationKey = from.LocationKey,
				LocationID = from.LocationID,
				LocationMatch = from.LocationMatch,
				CountryID = from.CountryID,
				MetroID = from.MetroID,
				StateID = from.StateID,
				AreaID = from.AreaID,
				ZoneID = from.ZoneID,
				TimeOffsetHrs = from.TimeOffsetHrs,
				FullName = from.FullName,
				ShortName = from.ShortName,
				Latitude = from.Latitude,
				Longitude = from.Longitude
			};
		}

        /// <summary>
        /// Compares only the first two characters of each ZoneID, so a ZoneID shorter than two
        /// characters makes Substring throw; groups 00 and 12 count as one. Example: 03x with 03y
        /// is false, 00x with 12y is false, 03x with 05y is true.
        /// </summary>
        public static bool IsIntercontinental(GeoLocationModel loc1, GeoLocationModel loc2)
        {
            if (loc1 == null || loc2 == null)
                return false;

            var zone1 = loc1.ZoneID == null ? null : loc1.ZoneID.Substring(0, 2);
            var zone2 = loc2.ZoneID == null ? null : loc2.ZoneID.Substring(0, 2);
            if (zone1 == null || zone2 == null)
                return false;

            if (zone1 == zone2)
                return false;
            else if ((zone1 == "00" || zone1 == "12") && (zone2 == "00" || zone2 == "12"))
                return false;
            else
                return true;
        }

        /// <summary>
        /// Returns the initial bearing from loc1 to loc2 in degrees, moved into 0 up to 360; from
        /// latitude 0, longitude 0 to latitude 0, longitude 10, y is 0 and x positive, giving 90.
        /// double.MinValue marks a null location or a coordinate equal to double.MinValue.
        /// </summary>
        public static double Bearing( GeoLocationModel loc1, GeoLocationModel loc2 )
		{
			if( loc1 == null || loc2 == null )
				return double.MinValue;

			if( loc1.Latitude == double.MinValue || loc1.Longitude == double.MinValue || loc2.Latitude == double.MinValue || loc2.Longitude == double.MinValue )
				return double.MinValue;

			double lat1 = loc1.Latitude * PI_OVER180;
			double lon1 = loc1.Longitude * PI_OVER180;
			double lat2 = loc2.Latitude * PI_OVER180;
			double lon2 = loc2.Longitude * PI_OVER180;

			double y = Math.Cos( lat1 ) * Math.Sin( lat2 ) - Math.Sin( lat1 ) * Math.Cos( lat2 ) * Math.Cos( lon2 - lon1 );
			double x = Math.Sin( lon2 - lon1 ) * Math.Cos( lat2 );
			double bearing = Math.Atan2( x, y ) / PI_OVER180;

			if( bearing < 0 )
				return bearing + 360;

			return bearing;
		}

		/// <summary>
		/// Spherical law of cosines scaled by EARTH_RADIUS_KM; a null location or one failing
		/// IsValid gives double.MinValue.
		/// </summary>
		public static double DistanceKm( GeoLocationModel loc1, GeoLocationModel loc2 )
		{
			if( loc1 == null || loc2 == null )
				return double.MinValue;

			if( !loc1.IsValid() || !loc2.IsValid() )
				return double.MinValue;

			double lat1 = loc1.Latitude * PI_OVER180;
			double lon1 = loc1.Longitude * PI_OVER180;
			double lat2 = loc2.Latitude * PI_OVER180;
			double lon2 = loc2.Longitude * PI_OVER180;

			double t = Math.Sin( lat1 ) * Math.Sin( lat2 ) + Math.Cos( lat1 ) * Math.Cos( lat2 ) * Math.Cos( lon2 - lon1 );
			// Rounding can push t just past 1 or -1, where Math.Acos returns NaN, so both ends
			// return fixed distances.
			if( t > 1.0 )
				return 0.0;
			else if( t < -1.0 )
				return 20037.508342789242d;
			else
				return EARTH_RADIUS_KM * Math.Acos( t );
		}

		/// <summary>
		/// A combination set holding both CountryIDs wins first; otherwise the result is an equal
		/// CountryID through Match.
		/// </summary>
		public static bool IsDomestic( GeoLocationModel loc1, GeoLocationModel loc2 )
		{
			if( loc1 == null || loc2 == null )
				return false;

			if( DomesticCountryCombinations.Any( combination => combination.Contains( loc1.CountryID ) && combination.Contains( loc2.CountryID ) ) )
				return true;

			return loc1.Match( loc2, Search.LocationMatch.CountryID );
		}

		/// <summary>
		/// Cities report MetroID and airports LocationID, with null turned into an empty string.
		/// </summary>
		public string GetLocationId()
		{
			return IsCity
				? MetroID ?? string.Empty
				: LocationID ?? string.Empty;
		}

		/// <summary>
		/// Each flag set in matchType requires that ID to be equal by string equality; no flags, or
		/// a null loc, counts as a match.
		/// </summary>
		public bool Match( GeoLocationModel loc, LocationMatch matchType )
		{
			if( loc == null )
				return true;

			if( ( matchType & Search.LocationMatch.LocationID ) != 0 && LocationID != loc.LocationID )
				return false;

			if( ( matchType & Search.LocationMatch.MetroID ) != 0 && MetroID != loc.MetroID )
				return false;

			if( ( matchType & Search.LocationMatch.StateID ) != 0 && StateID != loc.StateID )
				return false;

			if( ( matchType & Search.LocationMatch.CountryID ) != 0 && CountryID != loc.CountryID )
				return false;

			if( ( matchType & Search.LocationMatch.ZoneID ) != 0 && ZoneID != loc.ZoneID )
				return false;

			if( ( matchType & Search.LocationMatch.AreaID ) != 0 && AreaID != loc.AreaID )
				return false;

			return true;
		}
	}
}
