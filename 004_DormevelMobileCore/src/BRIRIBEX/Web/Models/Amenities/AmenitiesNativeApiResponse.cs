/*
 * Groups a flight's amenity data by category (aircraft, layout, seat, power, food, Wi-Fi and
 * entertainment) together with the cabin type it describes. Entertainment is the only category
 * held as a collection.
 */
using BRIRIBEX.Web.Models.Enums;
using System.Collections.Generic;

namespace BRIRIBEX.Web.Models.Amenities
{
    public class AmenitiesNativeApiResponse
    {
        public AircraftAmenitiesNativeApiResponse Aircraft { get; set; }
        public CabinLayoutNativeApiResponse Layout { get; set; }
        public SeatNativeApiResponse Seat { get; set; }
        public PowerNativeApiResponse Power { get; set; }
        public FoodNativeApiResponse Food { get; set; }
        public WiFiNativeApiResponse WiFi { get; set; }
        public IEnumerable<EntertainmentNativeApiResponse> Entertainment { get; set; }
        public AircraftCabinEnum CabinType { get; set; }


        public AmenitiesNativeApiResponse()
        {
            // Starting with an empty list lets callers enumerate Entertainment without a null
            // check, unless something later assigns null to it.
            Entertainment = new List<EntertainmentNativeApiResponse>();
        }
    }
}
