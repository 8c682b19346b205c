/*
 * Represents a place as a hierarchy of IDs (location, metro, state, country, zone, area), plus
 * coordinates, elevation and a time zone name, and compares and measures pairs of such places.
 * Instances are built from prefixed text (one type letter, a dash, then the ID), from XML or
 * DataRow columns, or from a LocationMatch and an ID. The LocationMatch property records which
 * level the instance stands for. It is either set explicitly or derived from the most specific
 * non-null ID, and it feeds LocationKey, on which Equals and GetHashCode rely. Static helpers
 * classify pairs by bitmask matching, zone containment, great-circle bearing and distance, and
 * fixed reference locations. Time zone conversions resolve TimeZoneName through a process-wide
 * cache, and double.MinValue serves as the "unknown" value for coordinates, distances and offsets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using ATPCOCommon.ATPCO.Enums;
using Dormevel.Mobile.Core.Utils.Extentions.Monads;
using Dormevel.Mobile.Core.Utils.Serialization;
using static Dormevel.Mobile.Core.Utils.Serialization.SerializationUtility;
using Dormevel.Mobile.Core.Utils.Serialization;
using System.Collections.Concurrent;

namespace Dormevel.Mobile.Core.ATPCOCommon
{
    /// <summary>
    /// Fields are public and are read and written directly by the Serialize overloads. The
    /// coordinate and elevation fields start at double.MinValue, so "never given" stays distinct
    /// from a real 0.
    /// </summary>
    [Serializable]
    public class GeoLocation : IXORSerializeEx
    {
        /// <summary>
        /// Passed to Serialize(XmlNode, bool, options). When ExcludeExtendedGeoInformation is true,
        /// output keeps only LocationMatch and LocationID. A missing or null options object writes
        /// every field.
        /// </summary>
        public interface IGeoLocationSerializationOptions : IXORSerializationOptions
        {
            bool ExcludeExtendedGeoInformation { get; }
        }

        /// <summary>
        /// Leaves all IDs null, the coordinates at double.MinValue and the stored match at 0, so
        /// LocationMatch derives to its empty case until something is assigned.
        /// CreateGeoLocation(string, LocationMatch) builds on this constructor.
        /// </summary>
        public GeoLocation()
        {

        }

        /// <summary>
        /// The airport for a coterminal airport code
        /// </summary>
        public string ExternalID;

        public string LocationID;

        /// <summary>
        /// Match(string) also compares against this field, so a metro code counts as a hit for a
        /// single-code lookup.
        /// </summary>
        public string MetroID;

        public string StateID;

        public string CountryID;

        /// <summary>
        /// Zone containment and the IATA table expect exactly three characters. ContainsZone and
        /// IsContainedInZone return false for any other length, and IsIntercontinental reads the
        /// first two characters.
        /// </summary>
        public string ZoneID;

        public string AreaID;

        /// <summary>
        /// ID for google city locations.
        /// </summary>
        public string GoogleLocationID;

        /// <summary>
        /// The getter returns the stored value when it is non-zero, and otherwise derives the level
        /// from the most specific non-null ID. Setting it to 0 therefore switches back to
        /// derivation. It is excluded from XML so that LocationMatchInt carries the value as a
        /// number.
        /// </summary>
        [XmlIgnore]
        public LocationMatch LocationMatch
        {
            get
            {
                return _GetLocationMatch();
            }
            set
            {
                _LocationType = value;
            }
        }

        /// <summary>
        /// Despite its name this holds a LocationMatch, not a LocationType. Zero means "not set".
        /// CopyGeoLocBase copies it directly so that an unset match stays unset, and thus still
        /// derived, in the copy.
        /// </summary>
        private LocationMatch _LocationType;

        /// <summary>
        /// Written as the XML element "LocationMatch". The getter goes through the derived
        /// property, so a match that was never set is still written. Reading it back stores that
        /// value explicitly.
        /// </summary>
        [XmlElement("LocationMatch")]
        public int LocationMatchInt
        {
            get { return (int)LocationMatch; }
            set { LocationMatch = (LocationMatch)value; }
        }

        /// <summary>
        /// The timezone name.
        /// e.g America/New_York
        /// </summary>
        public string TimeZoneName;

        /// <summary>
        /// The timezone abbrevation.
        /// e.g. ET 
        /// </summary>
        public string TimeZoneAbbreviation
        {
            get
            {
                if (TimeZoneName == null) return null;
                // Joins the first character of each whitespace-separated word. For example,
                // "Eastern Standard Time" gives "EST".
                return string.Join(string.Empty, TimeZoneName.Split().Select(word => word.Substring(0, 1)));
            }
        }

        /// <summary>
        /// The offset of the location from GMT
        /// </summary>
        public double TimeOffsetHrs => GetGMTOffset();

        /// <summary>
        /// double.MinValue lies below -90, so IsValid rejects an unset latitude. The distance
        /// methods then return double.MinValue instead of computing from a placeholder.
        /// </summary>
        public double Latitude = double.MinValue;
        public double Longitude = double.MinValue;
        public double ElevationFT = double.MinValue;
        /// <summary>
        /// A flags value. IsIsland tests the Island bit, and ToString prints it as Type.
        /// </summary>
        public LocationType LocationType;

        /// <summary>
        /// Upper-cases the text first, so prefix letters are case-insensitive here. With a dash,
        /// the first character is the type letter and the text after the first dash is the ID. For
        /// example, "c-nyc" sets MetroID to "NYC" and LocationMatch to MetroID. Without a dash, the
        /// whole text goes to LocationID and the match stays derived. An unknown letter leaves
        /// every ID null.
        /// </summary>
        public GeoLocation(string locID)
        {
            if (locID != null) locID = locID.ToUpper();

            if (locID != null && locID.IndexOf("-") > -1)
            {
                // The prefix is always position 0, wherever the dash sits. Text between the first
                // character and the dash is dropped.
                var locType = ResolveATPCOTypePrefix(locID.Substring(0, 1));
                var id = locID.Substring(locID.IndexOf("-") + 1);

                CreateGeoLocation(id, locType, this);
            }
            else
                LocationID = locID;
        }

        /// <summary>
        /// A null or empty locID leaves the instance empty. Unlike locID, locTypeCode is not
        /// upper-cased, so it must already be one of the upper-case letters that
        /// ResolveATPCOTypePrefix knows. For example, ("lon", "C") sets MetroID to "LON".
        /// </summary>
        public GeoLocation(string locID, string locTypeCode)
        {
            if (locID != null) locID = locID.ToUpper();

            if (!string.IsNullOrEmpty(locID))
            {
                string preFix = null;
                if (locID.IndexOf("-", StringComparison.InvariantCulture) > -1)
                {
                    preFix = locID.Substring(0, 1);
                    // Only the text after the first dash is kept as the ID. The prefix letter is
                    // remembered for use when no explicit type code is given.
                    locID = locID.Substring(locID.IndexOf("-", StringComparison.InvariantCulture) + 1);
                }

                // An explicit locTypeCode takes priority over a prefix found in the string; a null
                // or empty locTypeCode falls through to the prefix.
                if (!string.IsNullOrEmpty(locTypeCode) || !string.IsNullOrEmpty(preFix))
                {
                    var locType = ResolveATPCOTypePrefix(string.IsNullOrEmpty(locTypeCode) ? preFix : locTypeCode);
                    CreateGeoLocation(locID, locType, this);
                }
                else
                    LocationID = locID;
            }
        }

        // The text is the ID of the match type the prefix names; a type with no ID of its own (a
        // combined mask) keeps the most specific ID.
        public string LocationKey => GetATPCOTypePrefix(LocationMatch) + "-" + (GetGeoLocationText(this, LocationMatch) ?? GetGeoLocationText(this));

        /// <summary>
        /// Stores the match explicitly, then writes the ID into the field named by that match.
        /// Combined masks and values that SetIdByLocationMatch does not list put the ID into
        /// LocationID.
        /// </summary>
        public GeoLocation(string locId, LocationMatch locationMatch)
        {
            LocationMatch = locationMatch;
            SetIdByLocationMatch(locationMatch, locId);
        }

        /// <summary>
        /// Leaves LocationMatch unset, so it derives from the most specific non-null argument. For
        /// example, (null, "US", "001", "1") derives CountryID, while ("HI", "US", "004", "1")
        /// derives StateID. The static reference locations below rely on this constructor.
        /// </summary>
        public GeoLocation(string state,
                           string country,
                           string zone,
                           string area)
        {
            StateID = state;
            CountryID = country;
            ZoneID = zone;
            AreaID = area;
        }

        /// <summary>
        /// Reads the node through Serialize with output false. Because Serialize is virtual, a
        /// subclass override runs here before the subclass constructor body has executed.
        /// </summary>
        public GeoLocation(XmlNode ndRoot)
        {
            this.Serialize(ndRoot, false);
        }

        /// <summary>
        /// Reads columns named prefix + field name, for example with prefix "Orig" the column
        /// "OrigLocationID". ExternalID and GoogleLocationID are not read.
        /// </summary>
        public GeoLocation(DataRow dr, string prefix)
        {
            Serialize(dr, prefix);
        }

        /// <summary>
        /// Copies the ID hierarchy, coordinates, elevation, time zone name, stored match and
        /// LocationType into the target. ExternalID and GoogleLocationID are not copied.
        /// </summary>
        protected void CopyGeoLocBase(GeoLocation to)
        {
            to.LocationID = LocationID;
            to.MetroID = MetroID;
            to.StateID = StateID;
            to.CountryID = CountryID;
            to.ZoneID = ZoneID;
            to.AreaID = AreaID;
            to.Latitude = Latitude;
            to.Longitude = Longitude;
            to.ElevationFT = ElevationFT;
            to.TimeZoneName = TimeZoneName;

            to._LocationType = _LocationType;
            to.LocationType = this.LocationType;
        }

        /// <summary>
        /// With the default argument this returns the same instance, not a copy. Only returnSelf =
        /// false builds a new object, through the string constructor plus CopyGeoLocBase. Callers
        /// that need an independent object must pass false.
        /// </summary>
        public virtual GeoLocation Copy(bool returnSelf = true)
        {
            if (returnSelf)
            {
                return this;
            }
            else
            {
                GeoLocation nl = new GeoLocation(LocationID);
                CopyGeoLocBase(nl);
                return nl;
            }
        }

        /// <summary>
        /// Returns a new copy of source that carries this instance's latitude and longitude.
        /// Neither this instance nor source is changed, and elevation and every other field come
        /// from source.
        /// </summary>
        public virtual GeoLocation CopyFromExceptLatLon(GeoLocation source)
        {
            var lat = Latitude;
            var lon = Longitude;
            var loc = source.Copy(false);
            loc.Latitude = lat;
            loc.Longitude = lon;
            return loc;
        }

        /// <summary>
        /// Reverses SerializeManyCompact. Each child element's name is a field name such as
        /// CountryID, and its text is a comma list of IDs. Each non-empty item is wrapped in a
        /// scratch root element with one child of that name and read by the XML constructor, which
        /// fills the field with the same name. A null or childless node gives null, but element
        /// children with no IDs give an empty array.
        /// </summary>
        public static GeoLocation[] DeserializeManyCompact(XmlNode node)
        {
            if (node == null
                || !node.HasChildNodes)
                return null;

            var locs = new List<GeoLocation>();
            XmlDocument doc = new XmlDocument();
            var cn = doc.AppendChild(doc.CreateElement("root"));
            foreach (var n in node.ChildNodes.OfType<XmlNode>().Where(n => n.NodeType == XmlNodeType.Element))
            {
                // The scratch document is reused for every item. RemoveAll drops the previous
                // child so that each new GeoLocation sees exactly one element, and the constructor
                // reads it at once, before the next item overwrites the text.
                cn.RemoveAll();
                var en = cn.AppendChild(doc.CreateElement(n.Name));
                foreach (var item in n.InnerText.Split(',').Where(s => s.Length > 0))
                {
                    en.InnerText = item;
                    locs.Add(new GeoLocation(cn));
                }
            }
            return locs.ToArray();
        }

        /// <summary>
        /// Groups by the level derived from the IDs, ignoring any stored match, and writes one
        /// element per group. The element is named by the enum value and holds the comma-joined
        /// IDs. For example, two airports and one country give a LocationID element "A,B" and a
        /// CountryID element "X". A null sequence writes nothing.
        /// </summary>
        public static void SerializeManyCompact(IEnumerable<GeoLocation> locations, XmlNode node)
        {
            if (locations == null)
                return;

            foreach (var lt in locations.GroupBy(GetGeoLocationType))
            {
                var type = lt.Key;
                var el = node.AppendChild(node.OwnerDocument.CreateElement(type.ToString()));
                el.InnerText = string.Join(",", lt.Select(l => l.GetIdByLocationMatch(type)));
            }
        }

        /// <summary>
        /// Serializes the geo location to or from node.
        /// </summary>
        /// <param name="output"></param>
        public virtual void Serialize(XmlNode ndGeo, bool output)
        {
            Serialize(ndGeo, output, null);
        }

        /// <summary>
        /// On output, an OrderSerializationOptions with PutBulkSessionIds has ApplyBulkSession
        /// applied to the node before any field is appended. LocationMatch is written from the
        /// derived property. TimeOffsetHrs is computed for the current moment, is written only, and
        /// is never read back. On input, every listed field is overwritten from the node, and
        /// LocationMatch becomes explicitly stored.
        /// </summary>
        public virtual void Serialize(XmlNode ndGeo, bool output, IXORSerializationOptions options)
        {
            if (output)
            {
                (options as OrderSerializationOptions).If(r => r.PutBulkSessionIds).Do(r => r.ApplyBulkSession(ndGeo));
                var geoLocationOptions = options as IGeoLocationSerializationOptions;

                ndGeo.AppendOptionalEnum("LocationMatch", (int)LocationMatch);
                ndGeo.AppendOptionalString("LocationID", LocationID);

                if (geoLocationOptions == null || !geoLocationOptions.ExcludeExtendedGeoInformation)
                {
                    ndGeo.AppendOptionalString("ExternalID", ExternalID);
                    ndGeo.AppendOptionalString("MetroID", MetroID);
                    ndGeo.AppendOptionalString("StateID", StateID);
                    ndGeo.AppendOptionalString("CountryID", CountryID);
                    ndGeo.AppendOptionalString("ZoneID", ZoneID);
                    ndGeo.AppendOptionalString("AreaID", AreaID);
                    AppendOptionalDouble(ndGeo, "Latitude", Latitude);
                    AppendOptionalDouble(ndGeo, "Longitude", Longitude);
                    AppendOptionalDouble(ndGeo, "ElevationFT", ElevationFT);
                    ndGeo.AppendOptionalString("TimeZoneName", TimeZoneName);
                    AppendOptionalDouble(ndGeo, "TimeOffsetHrs", TimeOffsetHrs);
                    ndGeo.AppendOptionalEnum("LocationType", (int)LocationType);
                }
            }
            else
            {
                ExternalID = ndGeo.GetStringValue("ExternalID");
                LocationMatch = (LocationMatch)ndGeo.GetEnumValue("LocationMatch", LocationMatch.EMPTY);
                LocationID = ndGeo.GetStringValue("LocationID");
                MetroID = ndGeo.GetStringValue("MetroID");
                StateID = ndGeo.GetStringValue("StateID");
                CountryID = ndGeo.GetStringValue("CountryID");
                ZoneID = ndGeo.GetStringValue("ZoneID");
                AreaID = ndGeo.GetStringValue("AreaID");
                Latitude = GetDoubleValue(ndGeo, "Latitude");
                Longitude = GetDoubleValue(ndGeo, "Longitude");
                ElevationFT = GetDoubleValue(ndGeo, "ElevationFT");
                TimeZoneName = ndGeo.GetStringValue("TimeZoneName");
                LocationType = (LocationType)ndGeo.GetEnumValue("LocationType", LocationType.UNDEFINED);
            }
        }

        /// <summary>
        /// Fills the same fields as the XML reader, except ExternalID, from prefixed columns.
        /// Missing enum columns fall back to UNDEFINED and EMPTY.
        /// </summary>
        public virtual void Serialize(DataRow dr, string prefix)
        {
            LocationID = dr.GetStringValue(prefix + "LocationID");
            MetroID = dr.GetStringValue(prefix + "MetroID");
            StateID = dr.GetStringValue(prefix + "StateID");
            CountryID = dr.GetStringValue(prefix + "CountryID");
            ZoneID = dr.GetStringValue(prefix + "ZoneID");
            AreaID = dr.GetStringValue(prefix + "AreaID");
            Latitude = GetDoubleValue(dr, prefix + "Latitude");
            Longitude = GetDoubleValue(dr, prefix + "Longitude");
            ElevationFT = GetDoubleValue(dr, prefix + "ElevationFT");
            TimeZoneName = dr.GetStringValue(prefix + "TimeZoneName");
            LocationType = (LocationType)dr.GetEnumValue(prefix + "LocationType", LocationType.UNDEFINED);
            LocationMatch = (LocationMatch)dr.GetEnumValue(prefix + "LocationMatch", LocationMatch.EMPTY);
        }

        /// <summary>
        /// Requires both zones to have exactly three characters. Returns true when the zones are
        /// equal, or when this zone ends in '0' and shares the other zone's first two characters.
        /// For example, "210" contains "211" and "216", and "000" contains "001" through "009", but
        /// "211" does not contain "210".
        /// </summary>
        public bool ContainsZone(GeoLocation locZone)
        {
            if (ZoneID == null || ZoneID.Length != 3 || locZone == null || locZone.ZoneID == null || locZone.ZoneID.Length != 3)
                return false;

            return locZone.ZoneID == ZoneID || (ZoneID[2] == '0' && ZoneID[0] == locZone.ZoneID[0] && ZoneID[1] == locZone.ZoneID[1]);
        }

        /// <summary>
        /// The mirror of ContainsZone, with the container given as a code. For example, a location
        /// in "211" is contained in "210" and in "211", but not in "220".
        /// </summary>
        public bool IsContainedInZone(string containerZoneId)
        {
            if (ZoneID == null || ZoneID.Length != 3 || containerZoneId == null || containerZoneId.Length != 3)
                return false;

            return containerZoneId == ZoneID || (containerZoneId[2] == '0' && containerZoneId[0] == ZoneID[0] && containerZoneId[1] == ZoneID[1]);
        }

        /// <summary>
        /// Returns flag to indicate whether the two geo locs are contained in one another according to the location hierarchy (i.e., if the matchType is a zone,
        /// then zone containment is checked).  matchType is an inclusive or combination of MatchType's
        /// </summary>
        public bool ContainsLocation(GeoLocation loc, LocationMatch matchType)
        {
            if (matchType == LocationMatch.ZoneID)
                return ContainsZone(loc);
            else
                return Match(loc, matchType);
        }

        /// <summary>
        /// Keyed by the exact three-character zone. GetIATAZone does not fall back to a parent
        /// zone, so a code absent from the table, such as "213", gives UNDEFINED even though "210"
        /// is present.
        /// </summary>
        private static readonly Dictionary<string, IATAZoneFlags> IATAZones =
            new Dictionary<string, IATAZoneFlags>()
            {
                {"000", IATAZoneFlags.NorthAmerica},
                {"001", IATAZoneFlags.ContiguousUSA},
                {"002", IATAZoneFlags.Canada},
                {"004", IATAZoneFlags.Hawaii},
                {"006", IATAZoneFlags.PuertoRico},
                {"007", IATAZoneFlags.USVirginIslands},
                {"008", IATAZoneFlags.Alaska},
                {"009", IATAZoneFlags.Mexico},
                {"120", IATAZoneFlags.Greenland},
                {"140", IATAZoneFlags.Caribbean},
                {"160", IATAZoneFlags.CentralAmerica},
                {"170", IATAZoneFlags.SouthAmerica},
                {"171", IATAZoneFlags.SouthAmericaSouthAtlantic},
                {"172", IATAZoneFlags.BoliviaColombiaEcuador},
                {"210", IATAZoneFlags.Europe},
                {"211", IATAZoneFlags.IberianPeninsula},
                {"212", IATAZoneFlags.Scandinavia},
                {"216", IATAZoneFlags.CommonWealthIndependentStateCountries},
                {"220", IATAZoneFlags.MiddleEast},
                {"230", IATAZoneFlags.Africa},
                {"231", IATAZoneFlags.WestAfrica},
                {"232", IATAZoneFlags.SouthernAfrica},
                {"233", IATAZoneFlags.EastAfrica},
                {"310", IATAZoneFlags.JapanKorea},
                {"320", IATAZoneFlags.SoutheastAsia},
                {"330", IATAZoneFlags.SouthAsianSubcontinent},
                {"340", IATAZoneFlags.SouthwestPacific},
                {"350", IATAZoneFlags.USPacificTrustTerritories},
                {"360", IATAZoneFlags.RussianFederationEastUrals},
                {"370", IATAZoneFlags.Micronesia}
            };

        /// <summary>
        /// Null, empty and unlisted zone IDs all return UNDEFINED.
        /// </summary>
        public IATAZoneFlags GetIATAZone()
        {
            return string.IsNullOrEmpty(ZoneID) || !IATAZones.ContainsKey(ZoneID) ? IATAZoneFlags.UNDEFINED : IATAZones[ZoneID];
        }

        /// <summary>
        /// if this instance's location ID or metro ID matches the given location ID
        /// </summary>
        /// <param name="loc"></param>
        /// <returns></returns>
        public bool Match(string loc)
        {
            // A null on either side counts as a match. The check only rejects when both a
            // LocationID and a code are present.
            if (LocationID == null || loc == null) return true;

            // For example, the code "NYC" matches an airport whose MetroID is "NYC", as well as a
            // location whose LocationID is "NYC".
            if (loc == LocationID || loc == MetroID)
                return true;

            return false;
        }

        /// <summary>
        /// if null is passed, it is interpreted that the flags are de-activated (explicitly, if a comparison is made w/ an undefined variable, it will match).
        /// </summary>
        /// <param name="loc"></param>
        /// <param name="matchType"></param>
        /// <returns></returns>
        public bool Match(GeoLocation loc, LocationMatch matchType)
        {
            // Each flag set in matchType requires equal values in that field, and unset flags are
            // ignored. Two null fields compare equal. A mask of 0 or a null loc therefore returns
            // true. For example, LocationID | ZoneID requires both fields to agree.
            if (loc == null) return true;

            if ((matchType & LocationMatch.LocationID) != 0)
                if (LocationID != loc.LocationID) return false;

            if ((matchType & LocationMatch.MetroID) != 0)
                if (MetroID != loc.MetroID) return false;

            if ((matchType & LocationMatch.StateID) != 0)
                if (StateID != loc.StateID) return false;

            if ((matchType & LocationMatch.CountryID) != 0)
                if (CountryID != loc.CountryID) return false;

            if ((matchType & LocationMatch.ZoneID) != 0)
                if (ZoneID != loc.ZoneID) return false;

            if ((matchType & LocationMatch.AreaID) != 0)
                if (AreaID != loc.AreaID) return false;
            return true;
        }

        /// <summary>
        /// A null or empty array gives false. Otherwise the first Match(string) hit wins, so an
        /// instance without a LocationID matches any array with at least one element.
        /// </summary>
        public bool InArray(string[] locs)
        {
            int len = locs == null ? 0 : locs.Length;
            for (int i = 0; i < len; i++)
                if (Match(locs[i]))
                    return true;

            return false;
        }

        /// <summary>
        /// Compares only the six hierarchy IDs, with null equal to null. Coordinates, time zone,
        /// match and type are ignored. This differs from Equals, which compares LocationKey.
        /// </summary>
        public bool Equal(GeoLocation loc)
        {
            if (loc == null) return false;

            if (LocationID != loc.LocationID) return false;

            if (MetroID != loc.MetroID) return false;

            if (StateID != loc.StateID) return false;

            if (CountryID != loc.CountryID) return false;

            if (ZoneID != loc.ZoneID) return false;

            if (AreaID != loc.AreaID) return false;

            return true;
        }

        /// <summary>
        /// Wider levels get larger values, so callers can compare results numerically. Zone
        /// differences add up to 3 more, which stays below the country-to-zone gap.
        /// </summary>
        public static int DiffValueAreaID = 60;
        public static int DiffValueZoneID = 50;
        public static int DiffValueCountryID = 40;
        public static int DiffValueStateID = 30;
        public static int DiffValueMetroID = 20;
        public static int DiffValueLocationID = 10;

        /// <summary>
        /// returns an integer representing the most significant location difference of this instance compared to the given location
        /// </summary>
        /// <param name="loc"></param>
        /// <returns></returns>
        public int MostSignificantDifference(GeoLocation loc)
        {
            // Checks from area down to location and returns the value of the first level that
            // differs. It returns 0 when all six IDs are equal or loc is null.
            if (loc == null) return 0;

            if (this.AreaID != loc.AreaID) return DiffValueAreaID;
            else
                if (this.ZoneID != loc.ZoneID)
            {
                // subIndex counts characters from the first differing position to the end of the
                // shorter code. For example, "210" vs "230" differ at index 1, giving 50 + 2 = 52,
                // and "210" vs "211" give 51. A null or empty zone, or a code that is a prefix of
                // the other, leaves 50.
                int subIndex = 0;

                if (!string.IsNullOrEmpty(ZoneID) && !string.IsNullOrEmpty(loc.ZoneID))
                {
                    for (int i = 0, compareMax = Math.Min(ZoneID.Length, loc.ZoneID.Length); i < compareMax; i++)
                        if (ZoneID[i] != loc.ZoneID[i])
                        {
                            subIndex = compareMax - i;
                            break;
                        }
                }
                return DiffValueZoneID + subIndex;
            }
            else
                    if (this.CountryID != loc.CountryID) return DiffValueCountryID;
            else
                        if (this.StateID != loc.StateID) return DiffValueStateID;
            else
                            if (this.MetroID != loc.MetroID) return DiffValueMetroID;
            else
                                if (this.LocationID != loc.LocationID) return DiffValueLocationID;
            else return 0;
        }

        /// <summary>
        /// The prefix letter, a dash, then the text for that level. For example, CountryID with
        /// CountryID "US" gives "N-US", and MetroID falls back to LocationID when no metro is set.
        /// A type with no prefix yields a leading "-".
        /// </summary>
        public string Description(LocationMatch type)
        {
            return GetATPCOTypePrefix(type) + "-" + GetGeoLocationText(this, type);
        }

        public bool IsValid()
        {
            // Only the coordinate ranges are checked. The double.MinValue default fails here, so
            // unset coordinates count as invalid.
            if (this.Latitude > 90.0 || this.Latitude < -90.0) return false;

            if (this.Longitude > 180.0 || this.Longitude < -180.0) return false;

            return true;
        }

        public bool IsExtended()
        {
            // StateID and the coordinates are not required; the five listed IDs must all be
            // non-empty.
            return !string.IsNullOrEmpty(LocationID)
                && !string.IsNullOrEmpty(MetroID)
                && !string.IsNullOrEmpty(CountryID)
                && !string.IsNullOrEmpty(ZoneID)
                && !string.IsNullOrEmpty(AreaID);
        }

        /// <summary>
        /// Handles single-flag values only. LocationID, BRIRIBEXLocationID, EMPTY and every
        /// combined mask fall through to LocationID.
        /// </summary>
        public string GetIdByLocationMatch(LocationMatch locationMatch)
        {
            switch (locationMatch)
            {
                case LocationMatch.AreaID: return AreaID;
                case LocationMatch.CountryID: return CountryID;
                case LocationMatch.MetroID: return MetroID;
                case LocationMatch.StateID: return StateID;
                case LocationMatch.ZoneID: return ZoneID;
                case LocationMatch.GoogleLocationID: return GoogleLocationID;
                default: return LocationID;
            }
        }

        /// <summary>
        /// Values not listed, including combined masks, store the ID in LocationID. The stored
        /// LocationMatch is not changed here.
        /// </summary>
        public void SetIdByLocationMatch(LocationMatch locationMatch, string id)
        {
            switch (locationMatch)
            {
                case LocationMatch.AreaID: AreaID = id; break;
                case LocationMatch.CountryID: CountryID = id; break;
                case LocationMatch.MetroID: MetroID = id; break;
                case LocationMatch.StateID: StateID = id; break;
                case LocationMatch.ZoneID: ZoneID = id; break;
                default: LocationID = id; break;
            }
        }

        /// <summary>
        /// converts miles to kilometers
        /// </summary>
        /// <param name="distMiles"></param>
        /// <returns></returns>
        public static double MilesToKM(double distMiles)
        {
            // double.MinValue passes through unchanged so that a failed distance stays
            // recognisable after conversion. For example, 100 miles gives 160.9344 km.
            if (distMiles != double.MinValue)
                return distMiles * 1.609344;
            else
                return double.MinValue;
        }

        /// <summary>
        /// converts kilometers to miles
        /// </summary>
        /// <param name="distKM"></param>
        /// <returns></returns>
        public static double KMToMiles(double distKM)
        {
            // The exact inverse of MilesToKM. For example, 160.9344 km gives 100 miles, and
            // double.MinValue is returned unchanged.
            if (distKM != double.MinValue)
                return distKM / 1.609344;
            else
                return double.MinValue;
        }

        public static double KMToNauticalMiles(double distKM)
        {
            // Uses 1.852 km per nautical mile, so 18.52 km gives 10. The double.MinValue value
            // passes through.
            if (distKM != double.MinValue)
                return distKM / 1.852;
            else
                return double.MinValue;
        }

        /// <summary>
        /// Multiplying by PI_OVER180 turns degrees into radians, and dividing turns radians back
        /// into degrees. EARTH_RADIUS_KM is the equatorial radius used by the spherical DistanceKm.
        /// </summary>
        public const double PI_OVER180 = Math.PI / 180.0;
        public const double EARTH_RADIUS_KM = 6378.137;

        /// <summary>
        /// returns the bearing between the two given points in degrees
        /// </summary>
        /// <param name="loc1"></param>
        /// <param name="loc2"></param>
        /// <returns></returns>
        public static double Bearing(GeoLocation loc1, GeoLocation loc2)
        {
            // Returns double.MinValue when either location or any of the four coordinates is
            // unset. IsValid is not called, so out-of-range coordinates are still computed.
            if (loc1 == null || loc2 == null) return double.MinValue;

            if (loc1.Latitude == double.MinValue ||
                loc1.Longitude == double.MinValue ||
                loc2.Latitude == double.MinValue ||
                loc2.Longitude == double.MinValue)
                return double.MinValue;

            double loc1lat = loc1.Latitude * PI_OVER180;
            double loc1lon = loc1.Longitude * PI_OVER180;
            double loc2lat = loc2.Latitude * PI_OVER180;
            double loc2lon = loc2.Longitude * PI_OVER180;

            // bearing_x and bearing_y are the cosine and sine components of the initial
            // great-circle heading from loc1 towards loc2.
            double bearing_x = Math.Cos(loc1lat) * Math.Sin(loc2lat) - Math.Sin(loc1lat) * Math.Cos(loc2lat) * Math.Cos(loc2lon - loc1lon);
            double bearing_y = Math.Sin(loc2lon - loc1lon) * Math.Cos(loc2lat);

            double bearingCalc = (Math.Atan2(bearing_y, bearing_x) / PI_OVER180);

            // Atan2 gives -180 to 180 degrees, and negative headings are shifted into 0 to 360.
            // For example, -90 becomes 270 (due west), and due east stays 90.
            if (bearingCalc < 0.0)
                return bearingCalc + 360.0;
            else
                return bearingCalc;
        }

        /// <summary>
        /// returns the distance between the two given points in km
        /// </summary>
        /// <param name="loc1"></param>
        /// <param name="loc2"></param>
        /// <returns></returns>
        public static double DistanceKm(GeoLocation loc1, GeoLocation loc2)
        {
            // Spherical law of cosines over EARTH_RADIUS_KM. A null location or coordinates
            // failing IsValid return double.MinValue.
            if (loc1 == null || loc2 == null)
                return double.MinValue;

            if (!loc1.IsValid() || !loc2.IsValid())
                return double.MinValue;

            double loc1lat = loc1.Latitude * PI_OVER180;
            double loc1lon = loc1.Longitude * PI_OVER180;
            double loc2lat = loc2.Latitude * PI_OVER180;
            double loc2lon = loc2.Longitude * PI_OVER180;

            double arccos = Math.Sin(loc1lat) * Math.Sin(loc2lat) + Math.Cos(loc1lat) * Math.Cos(loc2lat) * Math.Cos(loc2lon - loc1lon);
            // Rounding can push the cosine just beyond ±1, which would make Acos return NaN. Above
            // 1 is treated as the same point (0 km), and below -1 as antipodal: π × 6378.137 ≈
            // 20037.5 km.
            if (arccos > 1.0) return 0.0;
            if (arccos < -1.0) return Math.PI * EARTH_RADIUS_KM;

            return EARTH_RADIUS_KM * Math.Acos(arccos);
        }

        /// <summary>
        /// outputs the distance in meters between two geo locations using the Vincenty formula
        /// </summary>
        /// <param name="loc1"></param>
        /// <param name="loc2"></param>
        /// <returns></returns>
        public static double DistanceVincentyMeters(GeoLocation loc1, GeoLocation loc2)
        {
            // Vincenty's inverse method on the WGS-84 ellipsoid. The result is in metres, rounded
            // to three decimals (millimetres). Invalid or null input returns double.MinValue.
            if (loc1 == null || loc2 == null)
                return double.MinValue;

            if (!loc1.IsValid() || !loc2.IsValid()) return double.MinValue;

            var orig_lat = loc1.Latitude;
            var orig_lon = loc1.Longitude;

            var dest_lat = loc2.Latitude;
            var dest_lon = loc2.Longitude;

            double major = 6378137.0; // Major semiaxis [m]
            double minor = 6356752.314245; // Minor semiaxis [m]
            double f = 1.0 / 298.257223563; // Ellipsoid flattening

            // L is the longitude difference. U1 and U2 are the reduced latitudes on the flattened
            // ellipsoid, from which the sines and cosines below are taken once.
            double L = DegreeToRadian(dest_lon - orig_lon);
            double U1 = Math.Atan((1.0 - f) * Math.Tan(DegreeToRadian(orig_lat)));
            double U2 = Math.Atan((1.0 - f) * Math.Tan(DegreeToRadian(dest_lat)));
            double sinU1 = Math.Sin(U1);
            double cosU1 = Math.Cos(U1);
            double sinU2 = Math.Sin(U2);
            double cosU2 = Math.Cos(U2);

            double lambda = L;
            double lambdaP;
            int iterLimit = 100;
            double sinSigma, cosSigma, sigma, sinAlpha, cos2Alpha, cos2SigmaM, C;
            // Refines lambda until it changes by at most 1E-12 radians, or until 100 passes are
            // used up. Each pass recomputes the angular distance sigma and the azimuth terms from
            // the current lambda.
            do
            {
                double sinLambda = Math.Sin(lambda);
                double cosLambda = Math.Cos(lambda);
                sinSigma = Math.Sqrt(
                    (cosU2 * sinLambda) * (cosU2 * sinLambda) +
                    (cosU1 * sinU2 - sinU1 * cosU2 * cosLambda) * (cosU1 * sinU2 - sinU1 * cosU2 * cosLambda));
                // Coincident points give sinSigma of 0. Returning 0 here also avoids dividing by
                // zero in sinAlpha.
                if (sinSigma == 0) return 0.0;
                cosSigma = sinU1 * sinU2 + cosU1 * cosU2 * cosLambda;
                sigma = Math.Atan2(sinSigma, cosSigma);
                sinAlpha = cosU1 * cosU2 * sinLambda / sinSigma;
                cos2Alpha = 1 - sinAlpha * sinAlpha;
                // cos2Alpha is 0 only for a line along the equator. Setting cos2SigmaM to 0 avoids
                // dividing by zero there.
                cos2SigmaM = cos2Alpha != 0 ? cosSigma - ((2 * sinU1 * sinU2) / cos2Alpha) : 0.0;
                C = (f / 16.0) * cos2Alpha * (4.0 + f * (4.0 - 3.0 * cos2Alpha));
                lambdaP = lambda;
                lambda = L + (1 - C) * f * sinAlpha *
                    (sigma + C * sinSigma * (cos2SigmaM + C * cosSigma * (-1.0 + 2.0 * cos2SigmaM * cos2SigmaM)));
            } while (Math.Abs(lambda - lambdaP) > 1E-12 && --iterLimit > 0);

            // The counter reaches 0 only when the loop stopped without converging, as can happen
            // for nearly antipodal points, and then double.MinValue is returned.
            if (iterLimit == 0)
                return double.MinValue;

            // uSquare, A and B are the series terms of the method. The distance is the minor
            // semiaxis × A × (sigma − deltaSigma).
            double uSquare = cos2Alpha * (major * major - minor * minor) / (minor * minor);
            double A = 1 + (uSquare / 16384.0) * (4096.0 + uSquare * (-768.0 + uSquare * (320.0 - 175.0 * uSquare)));
            double B = (uSquare / 1024.0) * (256.0 + uSquare * (-128.0 + uSquare * (74.0 - 47.0 * uSquare)));
            double deltaSigma = B * sinSigma * (cos2SigmaM + (B / 4.0) * (cosSigma * (-1.0 + 2.0 * cos2SigmaM * cos2SigmaM) - (B / 6.0) * cos2SigmaM * (-3.0 + 4.0 * sinSigma * sinSigma) * (-3.0 + 4.0 * cos2SigmaM * cos2SigmaM)));
            double distKM = minor * A * (sigma - deltaSigma);

            return Math.Round(distKM, 3);
        }

        private static double DegreeToRadian(double angle)
        {
            // Gives the same result as multiplying by PI_OVER180.
            return Math.PI * angle / 180.0;
        }

        /// <summary>
        /// outputs the distance in miles between two geo locations using the Vincenty formula
        /// </summary>
        /// <param name="loc1"></param>
        /// <param name="loc2"></param>
        /// <returns></returns>
        public static double DistanceMiVincenty(GeoLocation loc1, GeoLocation loc2)
        {
            // For example, 1609344 m becomes 1609.344 km, which KMToMiles turns into 1000 miles.
            double nlDistKM = DistanceVincentyMeters(loc1, loc2);
            // A failed Vincenty result (MinValue) is passed on as the sentinel, not divided.
            return KMToMiles(nlDistKM == double.MinValue ? nlDistKM : nlDistKM / 1000.0);
        }

        /// <summary>
        /// This read-only property enables an external caller to add or remove new country combinations that are considered
        /// "Domestic".  They are stored in array indices, where each index is a HashSet of strings representing the combination
        /// of allowable country codes that are "Domestic" in conjunction.  Initially, the combinations of "XU" with "RU" and "CA"
        /// with "US" are in the HashSet as defaults.
        /// </summary>
        public static readonly HashSet<string>[] DomesticCountryCombinations = new HashSet<string>[] { new HashSet<string>() { "RU", "XU" }, new HashSet<string>() { "US", "CA" } };

        /// <summary>
        /// Determines if one location country id is in the same CountryRegionGroup as either the
        /// CountryID of the origin or destination, identifying if a request is for a domestic itinerary.
        /// </summary>
        public static bool IsDomestic(GeoLocation loc1, GeoLocation loc2)
        {
            // True when one combination holds both country IDs, or when the two country IDs are
            // equal. For example, US with CA is domestic and RU with US is not. Because the
            // combination sets are shared and mutable, entries added by any caller affect every
            // later call.
            if (loc1 == null || loc2 == null) return false;

            if (DomesticCountryCombinations.Any(combination => combination.Contains(loc1.CountryID) && combination.Contains(loc2.CountryID))) return true;

            // Equal here includes both CountryIDs being null, which also counts as domestic.
            return loc1.Match(loc2, LocationMatch.CountryID);
        }

        /// <summary>
        ///     Determines if one location country id not in the same CountryRegionGroup as
        ///     the CountryID of the origin or destination, identifying if a request is for a
        ///     international itinerary.
        /// </summary>
        public static bool IsInternational(GeoLocation loc1, GeoLocation loc2)
        {
            // Null input gives false here and in IsDomestic, so in that case the two methods are
            // not opposites.
            if (loc1 == null || loc2 == null) return false;

            return !IsDomestic(loc1, loc2);
        }

        public static bool IsIntercontinental(GeoLocation loc1, GeoLocation loc2)
        {
            if (loc1 == null || loc2 == null) return false;

            // Only the first two characters of each zone are compared. For example, "001" vs "008"
            // share "00" and give false, while "210" vs "230" give true.
            var requestOriginZone = loc1.ZoneID == null ? null : loc1.ZoneID.Substring(0, 2);
            var requestDestinationZone = loc2.ZoneID == null ? null : loc2.ZoneID.Substring(0, 2);

            if (requestOriginZone == null || requestDestinationZone == null) return false;

            // First check to see if the two are in the same zone which is also 
            // returned as not intercontinental.
            if (requestOriginZone == requestDestinationZone) return false;

            // Some zones need to be grouped together because it combines a group of zones
            // that are really the same continent.
            if (requestOriginZone == "00" || requestOriginZone == "12")
            {
                if (requestDestinationZone == "00" || requestDestinationZone == "12")
                {
                    return false;
                }
            }

            return true;
        }

        public static bool IsEasternHemisphere(GeoLocation loc1, GeoLocation loc2)
        {
            if (loc1 == null || loc2 == null) return false;

            // Returns true for area pairs 2 with 2, 2 with 3, and 3 with 2. Every other pair,
            // including 3 with 3, gives false.
            if (loc1.AreaID == "2" && loc2.AreaID == "2") return true;

            if (loc1.AreaID == "2" && loc2.AreaID == "3") return true;

            if (loc1.AreaID == "3" && loc2.AreaID == "2") return true;

            return false;
        }

        public static bool IsWesternHemisphere(GeoLocation loc1, GeoLocation loc2)
        {
            if (loc1 == null || loc2 == null) return false;

            // Both locations must have AreaID exactly "1".
            return loc1.AreaID == "1" && loc2.AreaID == "1";
        }

        /// <summary>
        /// sets GeoLocations for US continental, Alaska, Hawaii, Puerto Rico, and Virgin Islands
        /// </summary>
        public static GeoLocation US = new GeoLocation(null, "US", null, "1");
        /// <summary>
        /// These shared instances are comparison templates for the overwater and US/Canada checks
        /// below. Their matches derive from their most specific ID, for example StateID for US_HI.
        /// Being static fields, any change to them alters every check that uses them.
        /// </summary>
        public static GeoLocation UScont = new GeoLocation(null, "US", "001", "1");
        public static GeoLocation US_HI = new GeoLocation("HI", "US", "004", "1");
        public static GeoLocation US_AK = new GeoLocation("AK", "US", "008", "1");
        public static GeoLocation PR = new GeoLocation("PR", "PR", "006", "1");
        public static GeoLocation VI = new GeoLocation("VI", "VI", "007", "1");
        public static GeoLocation CA = new GeoLocation(null, "CA", "002", "1");

        /// <summary>
        /// returns flag indicating whether the given locations are over water such that
        /// seasonal fares are accrued or for fare breaks between main and offshore/nearby.
        /// The modifying codes used are A, B, C, and D.
        /// </summary>
        public static bool IsOverwater(GeoLocation loc1, GeoLocation loc2)
        {
            if (loc1 == null || loc2 == null) return false;

            // locM means either side has zone "001" or country "CA". The four flags below mean
            // either side has StateID "HI", "AK", "PR" or "VI".
            bool locM = loc1.Match(UScont, LocationMatch.ZoneID) || loc2.Match(UScont, LocationMatch.ZoneID) ||
                        loc1.Match(CA, LocationMatch.CountryID) || loc2.Match(CA, LocationMatch.CountryID);

            bool locH = loc1.Match(US_HI, LocationMatch.StateID) || loc2.Match(US_HI, LocationMatch.StateID);

            bool locA = loc1.Match(US_AK, LocationMatch.StateID) || loc2.Match(US_AK, LocationMatch.StateID);

            bool locP = loc1.Match(PR, LocationMatch.StateID) || loc2.Match(PR, LocationMatch.StateID);

            bool locV = loc1.Match(VI, LocationMatch.StateID) || loc2.Match(VI, LocationMatch.StateID);

            // True for the mainland paired with any of HI, AK, PR or VI, for HI with AK, PR or VI,
            // and for AK with PR or VI. PR with VI alone gives false. For example, zone "001" to
            // state "HI" is overwater.
            if (locM && (locH || locA || locP || locV)) return true;
            if (locH && (locA || locP || locV)) return true;
            if (locA && (locP || locV)) return true;

            return false;
        }

        public static bool IsOutsideUSCA(GeoLocation loc1, GeoLocation loc2)
        {
            if (loc1 == null || loc2 == null) return false;

            // True only when neither location has CountryID "US" or "CA". A null CountryID counts
            // as outside.
            return (!loc1.Match(US, LocationMatch.CountryID) && !loc1.Match(CA, LocationMatch.CountryID)) &&
                   (!loc2.Match(US, LocationMatch.CountryID) && !loc2.Match(CA, LocationMatch.CountryID));
        }

        public static bool IsWithinUSCA(GeoLocation loc1, GeoLocation loc2)
        {
            if (loc1 == null || loc2 == null) return false;

            // Each location must have CountryID "US" or "CA". For example, US to CA is within, and
            // US to MX is not.
            return (loc1.Match(US, LocationMatch.CountryID) || loc1.Match(CA, LocationMatch.CountryID)) &&
                    (loc2.Match(US, LocationMatch.CountryID) || loc2.Match(CA, LocationMatch.CountryID));
        }

        public static bool IsTransAtlantic(GeoLocation loc1, GeoLocation loc2)
        {
            if (loc1 == null || loc2 == null) return false;

            GeoLocation loc1Atl = null, loc2Atl = null;

            // Picks the area-1 location, preferring loc1, and separately the area-2-or-3 location.
            // The bearing is then always measured from area 1, whatever the argument order. Two
            // locations in the same area leave one side null, giving false.
            if (loc1.AreaID == "1") loc1Atl = loc1;
            else if (loc2.AreaID == "1") loc1Atl = loc2;

            if (loc1.AreaID == "2" || loc1.AreaID == "3") loc2Atl = loc1;
            else if (loc2.AreaID == "2" || loc2.AreaID == "3") loc2Atl = loc2;

            // A bearing of 0..180 (eastward) from area 1 towards area 2 or 3 counts as
            // transatlantic. A missing bearing (MinValue) does not.
            return loc1Atl != null && loc2Atl != null && Bearing(loc1Atl, loc2Atl) is >= 0.0 and <= 180.0;
        }

        public static bool IsTransPacific(GeoLocation loc1, GeoLocation loc2)
        {
            if (loc1 == null || loc2 == null) return false;

            GeoLocation loc1Paq = null, loc2Paq = null;

            // The same selection as IsTransAtlantic. Headings of 180 to 360 degrees count, so
            // exactly 180 counts as both transatlantic and transpacific. Missing coordinates give
            // double.MinValue, which is below 180, so the result is false.
            if (loc1.AreaID == "1") loc1Paq = loc1;
            else if (loc2.AreaID == "1") loc1Paq = loc2;

            if (loc1.AreaID == "2" || loc1.AreaID == "3") loc2Paq = loc1;
            else if (loc2.AreaID == "2" || loc2.AreaID == "3") loc2Paq = loc2;

            return loc1Paq != null && loc2Paq != null && Bearing(loc1Paq, loc2Paq) >= 180.0;
        }

        public static int MostSignificantDifference(GeoLocation loc1, GeoLocation loc2)
        {
            // A null on either side gives 0, the same value as "no difference".
            if (loc1 != null && loc2 != null)
                return loc1.MostSignificantDifference(loc2);

            return 0;
        }

        public static void CreateGeoLocation(string locText, LocationMatch locType, GeoLocation locOut)
        {
            // Empty text or a type of 0 leaves locOut untouched. Otherwise only the one named
            // field is overwritten, and the other IDs in locOut are kept.
            if (string.IsNullOrEmpty(locText) || 0 == locType) return;

            switch (locType)
            {
                // BRIRIBEXLocationID shares the LocationID field. GoogleLocationID and other
                // values set no ID here, but still record the match below.
                case LocationMatch.LocationID:
                case LocationMatch.BRIRIBEXLocationID:
                    locOut.LocationID = locText;
                    break;

                case LocationMatch.MetroID:
                    locOut.MetroID = locText;
                    break;

                case LocationMatch.StateID:
                    locOut.StateID = locText;
                    break;

                case LocationMatch.CountryID:
                    locOut.CountryID = locText;
                    break;

                case LocationMatch.ZoneID:
                    locOut.ZoneID = locText;
                    break;

                case LocationMatch.AreaID:
                    locOut.AreaID = locText;
                    break;
            }

            locOut.LocationMatch = locType;
        }

        /// <summary>
        /// Builds on the parameterless constructor, so empty text or a type of 0 gives an instance
        /// with every ID null.
        /// </summary>
        public static GeoLocation CreateGeoLocation(string locText, LocationMatch locType)
        {
            var gl = new GeoLocation();
            CreateGeoLocation(locText, locType, gl);
            return gl;
        }

        public static GeoLocation CreateGeoLocation(string locId)
        {
            // A null ID gives null rather than an empty instance. Any other text goes through the
            // prefix-parsing constructor.
            if (locId == null) return null;

            return new GeoLocation(locId);
        }


        public static string GetGeoLocationText(GeoLocation locGeo, LocationMatch locType)
        {
            if (locGeo == null) return null;

            switch (locType)
            {
                case LocationMatch.LocationID:
                case LocationMatch.BRIRIBEXLocationID:
                    return locGeo.LocationID;

                case LocationMatch.MetroID:
                    // A metro request falls back to LocationID when no metro is set. Combined
                    // masks and unlisted values return null, which is why LocationKey then falls
                    // back to the derived text.
                    return locGeo.MetroID ?? locGeo.LocationID;

                case LocationMatch.StateID:
                    return locGeo.StateID;

                case LocationMatch.CountryID:
                    return locGeo.CountryID;

                case LocationMatch.ZoneID:
                    return locGeo.ZoneID;

                case LocationMatch.AreaID:
                    return locGeo.AreaID;
                case LocationMatch.GoogleLocationID:
                    return locGeo.GoogleLocationID;
            }
            return null;
        }

        public static string GetGeoLocationText(GeoLocation locGeo)
        {
            // Uses the most specific non-null ID. GoogleLocationID is the last resort, after area.
            return GetGeoLocationText(locGeo, GetGeoLocationType(locGeo));
        }

        /// <summary>
        /// Inverse of ResolveATPCOTypePrefix for the eight single-level types. Combined masks and
        /// EMPTY return null.
        /// </summary>
        public static string GetATPCOTypePrefix(LocationMatch type)
        {
            switch (type)
            {
                case LocationMatch.LocationID:
                    return "P";
                case LocationMatch.MetroID:
                    return "C";
                case LocationMatch.StateID:
                    return "S";
                case LocationMatch.CountryID:
                    return "N";
                case LocationMatch.ZoneID:
                    return "Z";
                case LocationMatch.AreaID:
                    return "A";
                case LocationMatch.BRIRIBEXLocationID:
                    return "B";
                case LocationMatch.GoogleLocationID:
                    return "G";
            }
            return null;
        }

        public static LocationMatch ResolveATPCOTypePrefix(string code)
        {
            // The comparison is case-sensitive, so lowercase letters, null and anything longer
            // than one letter give EMPTY. The string constructors upper-case their input before
            // calling this method.
            switch (code)
            {
                case "P":
                    return LocationMatch.LocationID;
                case "C":
                    return LocationMatch.MetroID;
                case "S":
                    return LocationMatch.StateID;
                case "N":
                    return LocationMatch.CountryID;
                case "Z":
                    return LocationMatch.ZoneID;
                case "A":
                    return LocationMatch.AreaID;
                case "B":
                    return LocationMatch.BRIRIBEXLocationID;
                case "G":
                    return LocationMatch.GoogleLocationID;
            }
            return LocationMatch.EMPTY;
        }

        public static LocationMatch GetGeoLocationType(GeoLocation loc)
        {
            // Unlike _GetLocationMatch, this ignores any stored match and also considers
            // GoogleLocationID.
            if (loc == null) return LocationMatch.EMPTY;
            if (loc.LocationID != null)
                return LocationMatch.LocationID;
            if (loc.MetroID != null)
                return LocationMatch.MetroID;
            if (loc.StateID != null)
                return LocationMatch.StateID;
            if (loc.CountryID != null)
                return LocationMatch.CountryID;
            if (loc.ZoneID != null)
                return LocationMatch.ZoneID;
            if (loc.AreaID != null)
                return LocationMatch.AreaID;
            if (loc.GoogleLocationID != null)
                return LocationMatch.GoogleLocationID;
            return LocationMatch.EMPTY;
        }

        /// <summary>
        /// NOTE: matchType is a bitwise or'd list of MatchTypes! 
        /// x.e.  IntersectLocations(list1, list2, MatchType.LocationID | MatchType.ZoneID)
        /// returns an array of GeoLocations matching locationids and at the least the zoneIDs of list2
        /// </summary>
        /// <param name="set1"></param>
        /// <param name="set2"></param>
        /// <param name="matchType"></param>
        /// <returns></returns>
        public static GeoLocation[] IntersectLocations(GeoLocation[] set1, GeoLocation[] set2, LocationMatch matchType)
        {
            // Keeps each non-null set1 entry that matches any set2 entry under the mask, and skips
            // entries Equal to one already kept. A null element in set2 matches every set1 entry,
            // because Match treats null as a wildcard. Null input sets, or no survivors, give null
            // rather than an empty array.
            if (set1 == null || set2 == null) return null;

            var result = new List<GeoLocation>();

            foreach (var t in set1.Where(r => r != null && set2.Any(t1 => r.Match(t1, matchType))))
                if (!result.Any(t1 => t.Equal(t1))) result.Add(t.Copy());

            return result.Count > 0 ? result.ToArray() : null;
        }

        public bool IsIsland => (LocationType & LocationType.Island) == LocationType.Island;

        /// <summary>
        /// Tests whether the MetroID bit is set in the derived or stored match, so a combined mask
        /// that includes MetroID also counts as a city.
        /// </summary>
        public bool IsCity => (LocationMatch & LocationMatch.MetroID) == LocationMatch.MetroID;

        public bool IsCountry => (LocationMatch & LocationMatch.CountryID) == LocationMatch.CountryID;

        /// <summary>
        /// Shared by all instances and threads. It maps time zone IDs to TimeZoneInfo, and entries
        /// are never removed.
        /// </summary>
        private static readonly ConcurrentDictionary<string, TimeZoneInfo> _timeZonesCache = new ConcurrentDictionary<string, TimeZoneInfo>();

        private static TimeZoneInfo GetTimeZoneInfo(string timeZoneName)
        {
            if (timeZoneName == null) return null;

            TimeZoneInfo timeZoneInfo;
            // Two threads may miss on the same ID at the same time. Both then look it up and store
            // the same zone, and the later write simply replaces the earlier one.
            if (_timeZonesCache.TryGetValue(timeZoneName, out timeZoneInfo))
                return timeZoneInfo;

            // FindSystemTimeZoneById throws for an ID the system does not know. Nothing is cached
            // in that case, so each later call fails again.
            timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(timeZoneName);
            _timeZonesCache[timeZoneName] = timeZoneInfo;
            return timeZoneInfo;
        }

        public LocationMatch _GetLocationMatch()
        {
            // A stored non-zero match wins. Otherwise the most specific non-null ID decides.
            // GoogleLocationID is not considered, so a Google-only instance gives EMPTY.
            if (this._LocationType != 0)
                return this._LocationType;

            if (LocationID != null)
                return LocationMatch.LocationID;
            if (MetroID != null)
                return LocationMatch.MetroID;
            if (StateID != null)
                return LocationMatch.StateID;
            if (CountryID != null)
                return LocationMatch.CountryID;
            if (ZoneID != null)
                return LocationMatch.ZoneID;
            if (AreaID != null)
                return LocationMatch.AreaID;

            return LocationMatch.EMPTY;
        }

        public double GetGMTOffset()
        {
            // Uses the current local time, so TimeOffsetHrs and the serialized TimeOffsetHrs
            // change across daylight-saving transitions.
            return GetGMTOffset(DateTime.Now);
        }

        public double GetGMTOffset(DateTime date)
        {
            // A missing time zone name gives double.MinValue. Otherwise the result is the zone's
            // UTC offset at that date, in hours, for example -4 or -5 depending on daylight
            // saving.
            if (TimeZoneName == null) return double.MinValue;

            TimeZoneInfo z = GetTimeZoneInfo(TimeZoneName);
            return z.GetUtcOffset(date).TotalHours;
        }

        public bool IsInvalidTime(DateTime dateTime)
        {
            return IsInvalidTime(dateTime, this);
        }

        /// <summary>
        /// Indicates invalid date/time due to timezone issues.  For example, daylight savings time.  An invalid date/time would be
        /// one that does not exist due to the clock being moved ahead.
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="location"></param>
        /// <returns></returns>
        public static bool IsInvalidTime(DateTime dateTime, GeoLocation location)
        {
            // A location without a time zone has no skipped hours, so no time is invalid there.
            var tz = GetTimeZoneInfo(location.TimeZoneName);
            // TimeZoneInfo.IsInvalidTime is true for wall-clock times skipped when clocks move
            // forward.
            return tz != null && tz.IsInvalidTime(dateTime);
        }

        /// <summary>
        /// Converts the specified date to GMT based on the location's timezone.
        /// </summary>
        /// <param name="date"></param>
        /// <returns>GMT time</returns>
        public DateTime ConvertDateTimeToGMT(DateTime date)
        {
            // A missing zone gives default(DateTime) rather than an exception.
            if (TimeZoneName == null) return new DateTime();

            var tz = GetTimeZoneInfo(TimeZoneName);
            // Subtracts the UTC offset in effect at that date. For example, with an offset of -5
            // hours, 10:00 becomes 15:00.
            return date.Add(-tz.GetUtcOffset(date));
        }

        public DateTime ConvertToOtherLocationDateTime(DateTime toConvert, GeoLocation otherLocation)
        {
            // Returns DateTime.MinValue when either zone name is missing or the input is MinValue.
            // Zone lookups here go straight to the system, bypassing the cache.
            if (string.IsNullOrEmpty(TimeZoneName) || string.IsNullOrEmpty(otherLocation.TimeZoneName) || toConvert == DateTime.MinValue)
                return DateTime.MinValue;

            var currentTimeZone = TimeZoneInfo.FindSystemTimeZoneById(TimeZoneName);
            var otherTimeZone = TimeZoneInfo.FindSystemTimeZoneById(otherLocation.TimeZoneName);

            // TimeZoneInfo.ConvertTime rejects a DateTime whose Kind conflicts with the source
            // zone. Marking it Unspecified makes the value count purely as wall-clock time at this
            // location.
            toConvert = DateTime.SpecifyKind(toConvert, DateTimeKind.Unspecified);

            return TimeZoneInfo.ConvertTime(toConvert, currentTimeZone, otherTimeZone);
        }

        public DateTime ConvertFromUtcToLocationTimeZone(DateTime toConvert)
        {
            if (string.IsNullOrEmpty(TimeZoneName) || toConvert == DateTime.MinValue)
                return DateTime.MinValue;

            var locationTimeZone = TimeZoneInfo.FindSystemTimeZoneById(TimeZoneName);

            // ConvertTimeFromUtc rejects a Local-kind DateTime, so the kind is reset and the value
            // is treated as UTC. A missing zone name or MinValue input returns DateTime.MinValue.
            toConvert = DateTime.SpecifyKind(toConvert, DateTimeKind.Unspecified);

            return TimeZoneInfo.ConvertTimeFromUtc(toConvert, locationTimeZone);
        }

        public override int GetHashCode()
        {
            // Instances with the same prefix and ID hash alike, whatever their other fields.
            // Changing an ID or the match after insertion into a hash set or dictionary changes
            // the hash, so the entry can no longer be found.
            return this.LocationKey.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Equal to another location with the same LocationKey, the string the hash is built from.
            return obj is GeoLocation loc && this.LocationKey == loc.LocationKey;
        }

        public override string ToString()
        {
            // The LocationKey, followed by the metro, zone and LocationType. Null IDs appear as
            // empty text.
            return this.LocationKey + ", Metro = " + this.MetroID + ", Zone = " + this.ZoneID + ", Type = " + this.LocationType.ToString();
        }
    }
}
