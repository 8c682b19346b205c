/*
 * Location kind bit flags that can combine, for example City | Airport is 1 + 4 = 5. Google stands
 * apart at 4096.
 */
using System;

namespace Dormevel.Mobile.Core.ATPCOCommon
{
    [Flags]
    public enum LocationType
    {
        UNDEFINED = 0,
        City = 1,
        PopulatedPlace = 2,
        Airport = 4,
        PointOfInterest = 8,
        Fair = 16,
        District = 32,
        Island = 64,
        Google = 4096
    }
}
