/*
 * How many seats have power: Some (1) or All (2).
 */
namespace BRIRIBEX.Web.Models.Amenities
{
    public enum PowerDistributionNativeApiResponse
    {
        Undefined = 0,
        Some = 1,
        All = 2,
    }
}
