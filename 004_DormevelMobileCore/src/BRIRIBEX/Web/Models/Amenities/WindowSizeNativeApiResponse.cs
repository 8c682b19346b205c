/*
 * Window size ordered Smaller (1), Standard (2), Larger (3).
 */
namespace BRIRIBEX.Web.Models.Amenities
{
    public enum WindowSizeNativeApiResponse
    {
        Undefined = 0,
        Smaller = 1,
        Standard = 2,
        Larger = 3
    }
}
