/*
 * Ordered quality grades from Basic (1) to Best (4).
 */
namespace BRIRIBEX.Web.Models.Amenities
{
    public enum PerformanceNativeApiResponse
    {
        Undefined = 0,
        Basic = 1,
        Good = 2,
        Better = 3,
        Best = 4,
    }

}
