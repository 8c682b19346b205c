/*
 * Bit flags for connectivity kinds, so several kinds can be combined in one value.
 */
using System;

namespace BRIRIBEX.Web.Models.Amenities
{
    [Flags]
    public enum ConnectivityTypeNativeApiResponse
    {
        Undefined = 0,
        CellularRoaming = 1 << 0,
        GsmWiFi = 1 << 1,
        Trial = 1 << 2,
        WiFi = 1 << 3,
    }
}
