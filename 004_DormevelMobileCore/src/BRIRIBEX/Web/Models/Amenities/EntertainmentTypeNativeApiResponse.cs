/*
 * Entertainment flags in three bit bands: devices and delivery in bits 0 to 5, content kinds in
 * bits 10 to 14, and play modes in bits 20 to 22.
 */
using System;

namespace BRIRIBEX.Web.Models.Amenities
{
    [Flags]
    public enum EntertainmentTypeNativeApiResponse
    {
        Undefined = 0,
        InSeat = 1 << 0,
        Overhead = 1 << 1,
        Streaming = 1 << 2,
        Tablet = 1 << 3,

        PreDownload = 1 << 4,
        Seatback = 1 << 5,

        Avod = 1 << 10,
        IPTV = 1 << 11,
        LiveTV = 1 << 12,
        Movies = 1 << 13,
        TVshows = 1 << 14,

        OnDemand = 1 << 20,
        Live = 1 << 21,
        Loop = 1 << 22,
    }
}
