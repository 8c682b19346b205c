/*
 * Flags that allow Partial, Full, or both at once (3).
 */
using System;

namespace BRIRIBEX.Web.Models.Amenities
{
    [Flags]
    public enum CoverageNativeApiResponse
    {
        Undefined = 0,
        Partial = 1 << 0,
        Full = 1 << 1
    }    
}
