/*
 * Input shape for the itinerary amenities mapper: an itinerary holds legs, and each leg holds
 * sectors with baggage allowance numbers and an amenities response.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Mappers
{
    public class AmenitiesInsideItinerary
    {
        public List<AmenitiesInsideLeg> Legs { get; set; }
    }

    public class AmenitiesInsideLeg
    {
        public string Departure { get; set; }
        public string Arrival { get; set; }
        public bool WithPrimarySector { get; set; }
        public List<AmenityInsideSector> Sectors { get; set; }
    }

    public class AmenityInsideSector
    {
        /// <summary>
        /// The mapper treats null or int.MinValue in either field as no baggage data for the
        /// sector.
        /// </summary>
        public int? BaggageAllowType;
        public int? BaggageAllowUnits;

        public bool IsPrimarySector { get; set; }

        public BRIRIBEX.Web.Models.Amenities.AmenitiesNativeApiResponse Amenities { get; set; }
    }
}
