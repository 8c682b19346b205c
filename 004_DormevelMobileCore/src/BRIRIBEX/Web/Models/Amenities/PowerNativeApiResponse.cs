/*
 * Data holder for a power amenity: cost type, outlet types, distribution and two flags about
 * outlets at the seat and the chance of power.
 */
using Dormevel.Mobile.Core.BL.Data.Models.FlightAmenities;

namespace BRIRIBEX.Web.Models.Amenities
{
    public class PowerNativeApiResponse : AmenityNativeApiResponse, ICostType
    {
        public CostTypeNativeApiResponse CostType { get; set; }
        /// <summary>
        /// Nullable, so a response can leave this flag unset instead of reporting false.
        /// </summary>
        public bool? IsMultipleAtSeat { get; set; }
        public PowerDistributionNativeApiResponse Distribution { get; set; }
        public bool? IsChance { get; set; }
        public OutletTypesNativeApiResponse OutletTypes { get; set; }
    }
}
