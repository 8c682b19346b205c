/*
 * One flight leg of a search: places, departure date, a flexible date window, and internal flags
 * recording which parts may be edited. Signature gives a text key built from the date and places,
 * ToString writes the leg as JSON, and Clone copies it deeply, cloning both locations.
 */
using System;
using System.Globalization;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public sealed class LegSearchModel
    {
        internal bool IsMutable
        {
            get { return IsDateMutable || AreLocationsMutable; }
        }

        internal bool IsDateMutable { get; set; } = true;

        internal bool IsOriginMutable { get; set; } = true;

        internal bool IsDestinationMutable { get; set; } = true;

        internal bool AreLocationsMutable
        {
            get { return IsOriginMutable || IsDestinationMutable; }
        }

        public GeoLocationModel Origin { get; set; }
        public GeoLocationModel Destination { get; set; }
        public DateTime DepartureDate { get; set; }
        public int DepartDateOffsetNegative { get; set; }
        public int DepartDateOffsetPositive { get; set; }

        /// <summary>
        /// Joins the invariant-culture date with each place's MetroID, or its LocationID when
        /// MetroID is null, as date-origin-destination; a null place gives an empty part.
        /// </summary>
        public string Signature
        {
            get
            {
                const string FORMAT = "{0}-{1}-{2}";
                var departureDate = DepartureDate.ToString(CultureInfo.InvariantCulture);
                var origin = Origin?.MetroID ?? Origin?.LocationID;
                var destination = Destination?.MetroID ?? Destination?.LocationID;
                return string.Format(FORMAT, departureDate, origin, destination);
            }
        }

        /// <summary>
        /// Newtonsoft.Json serializes only public members by default, so the internal mutability
        /// flags are left out while Signature is included.
        /// </summary>
        public override string ToString()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject( this );
        }

        public static LegSearchModel Clone( LegSearchModel other )
        {
	        if( other == null )
		        return null;

	        return new LegSearchModel
	        {
		        Origin = GeoLocationModel.Clone( other.Origin ),
		        Destination = GeoLocationModel.Clone( other.Destination ),
		        DepartureDate = other.DepartureDate,
		        DepartDateOffsetNegative = other.DepartDateOffsetNegative,
		        DepartDateOffsetPositive = other.DepartDateOffsetPositive,
		        IsDateMutable = other.IsDateMutable,
		        IsOriginMutable = other.IsOriginMutable,
		        IsDestinationMutable = other.IsDestinationMutable
	        };
        }
    }
}
