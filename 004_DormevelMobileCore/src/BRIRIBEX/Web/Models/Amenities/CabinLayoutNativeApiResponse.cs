/*
 * Describes the cabin layout amenity: row layout text, a nullable direct-aisle flag and the seat
 * layout type.
 */
namespace BRIRIBEX.Web.Models.Amenities
{
    public class CabinLayoutNativeApiResponse : AmenityNativeApiResponse
    {
        public string RowLayout { get; set; }
        public bool? IsDirectAisleAccess { get; set; }
        public SeatLayoutTypeNativeApiResponse SeatLayoutType { get; set; }
    }
}
