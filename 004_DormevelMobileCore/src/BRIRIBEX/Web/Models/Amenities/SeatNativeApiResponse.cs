/*
 * Data holder for a seat amenity: legroom, pitch, width, flatness and seat type, on top of the
 * base amenity response.
 */
namespace BRIRIBEX.Web.Models.Amenities
{
    public class SeatNativeApiResponse : AmenityNativeApiResponse
    {
        public LegroomNativeApiResponse Legroom { get; set; }
        /// <summary>
        /// A plain double, so an unset pitch reads as 0 rather than null, unlike the other
        /// properties here.
        /// </summary>
        public double Pitch { get; set; }
        public WidthNativeApiResponse Width { get; set; }
        public FlatnessNativeApiResponse Flatness { get; set; }
        public SeatTypeNativeApiResponse SeatType { get; set; }
    }
}
