/*
 * Data holder for a food amenity: its cost type and aircraft meal types, on top of the base
 * amenity response.
 */
using Dormevel.Mobile.Core.BL.Data.Models.FlightAmenities;

namespace BRIRIBEX.Web.Models.Amenities
{
    public class FoodNativeApiResponse : AmenityNativeApiResponse, ICostType
    {
        public CostTypeNativeApiResponse CostType { get; set; }
        public MealTypesNativeApiResponse AircraftMealTypes { get; set; }
    }
}
