/*
 * Flags that allow Free, Paid, or both at once (3).
 */
using System;

namespace BRIRIBEX.Web.Models.Amenities
{
    [Flags]
    public enum CostTypeNativeApiResponse
    {
        Undefined = 0,
        Free = 1 << 0,
        Paid = 1 << 1
    }
}
