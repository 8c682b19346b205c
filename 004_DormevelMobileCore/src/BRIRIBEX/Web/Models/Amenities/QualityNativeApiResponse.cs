/*
 * Two quality grades, Standard and Better, after zero Undefined.
 */
namespace BRIRIBEX.Web.Models.Amenities
{
    public enum QualityNativeApiResponse
    {
        Undefined = 0,
        Standard = 1,
        Better = 2
    }
}
