/*
 * Legroom levels ordered Less (1), Standard (2), More (3).
 */
namespace BRIRIBEX.Web.Models.Amenities
{
    public enum LegroomNativeApiResponse
    {
        Undefined = 0,
        Less = 1,
        Standard = 2,
        More = 3,
    }
}
