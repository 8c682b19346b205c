/*
 * Cabin pressure level: Normal, Enhanced or Unpressurized, with zero meaning undefined.
 */
namespace BRIRIBEX.Web.Models.Amenities
{
    public enum CabinPressureNativeApiResponse
    {
        Undefined = 0,
        Normal = 1,
        Enhanced = 2,
        Unpressurized = 3,
    }
}
