/*
 * Seat product kinds numbered 1 to 11 after Undefined. These are not flags, so each value names a
 * single kind.
 */
namespace BRIRIBEX.Web.Models.Amenities
{
    public enum SeatTypeNativeApiResponse
    {
        Undefined = 0,
        AboveAverageLegroom = 1,
        AngleFlatSeat = 2,
        BelowAverageLegroom = 3,
        CradleRecliner = 4,
        FullFlatPod = 5,
        FullFlatSeat = 6,
        MiddleSeatFree = 7,
        PrivateSuite = 8,
        ReclinerSeat = 9,
        Skycouch = 10,
        StandardLegroom = 11
    }
}
