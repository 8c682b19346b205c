/*
 * Byte-sized leg states; OK is zero, the default.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public enum AirFlightLegState : byte
    {
        OK = 0,
        CacheKeyExpired,
        ItnyNotAvailable
    }
}
