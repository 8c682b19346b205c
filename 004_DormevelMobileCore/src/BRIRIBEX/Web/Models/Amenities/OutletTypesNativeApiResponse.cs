/*
 * Power outlet flags that combine outlet kinds with Individual or Shared placement in one value.
 */
using System;

namespace BRIRIBEX.Web.Models.Amenities
{
    [Flags]
    public enum OutletTypesNativeApiResponse
    {
        Undefined = 0,
        AC110 = 1 << 0,
        USB = 1 << 1,
        Adapter = 1 << 2,
        AC220 = 1 << 3,
        WirelessCharger = 1 << 4,
        Individual = 1 << 5,
        Shared = 1 << 6
    }
}
