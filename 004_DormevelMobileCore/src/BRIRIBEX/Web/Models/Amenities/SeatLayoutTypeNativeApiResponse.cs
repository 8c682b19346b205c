/*
 * Seat layout patterns numbered 1 to 12 after Undefined. These are plain values, so a value holds
 * exactly one pattern.
 */
namespace BRIRIBEX.Web.Models.Amenities
{
    public enum SeatLayoutTypeNativeApiResponse
    {
        Undefined = 0,
        AngledPods = 1,
        ForwardBackward = 2,
        Forward = 3,
        Herringbone = 4,
        MiddleSeatFree = 5,
        StaggeredHerringbone = 6,
        Staggered = 7,
        VShaped = 8,
        YinYang = 9,
        ReverseHerringbone = 10,
        Angled = 11,
        Layered = 12
    }
}
