/*
 * Describes the aircraft category of amenity data: model, aircraft type, cabin pressure, window
 * size and aircraft properties, plus the shared fields inherited from the amenity base class.
 */
namespace BRIRIBEX.Web.Models.Amenities
{
    public class AircraftAmenitiesNativeApiResponse : AmenityNativeApiResponse
    {
        public string Model { get; set; }
        public AircraftTypeNativeApiResponse AircraftType { get; set; }
        public CabinPressureNativeApiResponse CabinPressure { get; set; }
        public WindowSizeNativeApiResponse WindowSize { get; set; }
        public AircraftProperties AircraftProperties { get; set; }
    }
}
