/*
 * Seat flatness levels from NotFlat (1) to FullFlat (3).
 */
namespace BRIRIBEX.Web.Models.Amenities
{
    public enum FlatnessNativeApiResponse
    {
        Undefined = 0,
        NotFlat = 1,
        AngleFlat = 2,
        FullFlat = 3
    }

}
