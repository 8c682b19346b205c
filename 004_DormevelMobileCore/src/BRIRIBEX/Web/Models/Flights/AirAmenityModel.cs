/*
 * Describes one amenity by title, type, flag and an array of description strings.
 */
namespace BRIRIBEX.Web.Models.Flights
{
    public class AirAmenityModel
    {
        public string Title { get; set; }

        public AirAmenityType Type { get; set; }

        public AirAmenityFlag Flag { get; set; }

        public string[] Descriptions { get; set; }
    }
}
