/*
 * Describes one entertainment amenity with its group id, cost type, a separately stored featured
 * type and the full list of types.
 */
namespace BRIRIBEX.Web.Models.Amenities
{
    public class EntertainmentNativeApiResponse : AmenityNativeApiResponse
    {
        public int GroupId { get; set; }
        public CostTypeNativeApiResponse CostType { get; set; }
        public EntertainmentTypeNativeApiResponse TheBestEntertainmentType { get; set; }
        public EntertainmentTypeNativeApiResponse[] EntertainmentTypes { get; set; }

        public EntertainmentNativeApiResponse()
        {
            // An empty array lets callers iterate EntertainmentTypes without a null check.
            EntertainmentTypes = new EntertainmentTypeNativeApiResponse[0];
        }
    }
}
