/*
 * Data holder for a Wi-Fi amenity: cost type, performance, chance, coverage and the connectivity
 * type and available type. Like the food and power responses, it implements ICostType.
 */
using Dormevel.Mobile.Core.BL.Data.Models.FlightAmenities;

namespace BRIRIBEX.Web.Models.Amenities
{
    public class WiFiNativeApiResponse : AmenityNativeApiResponse, ICostType
    {
        public CostTypeNativeApiResponse CostType { get; set; }
        public PerformanceNativeApiResponse Performance { get; set; }
        public WiFiChanceNativeApiResponse Chance { get; set; }
        public CoverageNativeApiResponse Coverage { get; set; }
        public ConnectivityTypeNativeApiResponse ConnectivityType { get; set; }
        public ConnectivityAvailableTypeNativeApiResponse ConnectivityAvailableType { get; set; }
    }
}
