/*
 * Seat width: Standard or Wider, with zero for Undefined.
 */
namespace BRIRIBEX.Web.Models.Amenities
{
    public enum WidthNativeApiResponse
    {
        Undefined = 0,
        Standard = 1,
        Wider = 2
    }
}
