/*
 * Cabin class flags with one bit each. ALL sums the four bits to 15, selecting every cabin.
 */
using System;

namespace BRIRIBEX.Web.Models.Enums
{
    [Flags]
    public enum AircraftCabinEnum
    {
        UNKNOWN = 0,
        FirstClass = 1 << 0,
        BusinessClass = 1 << 1,
        EconomyClass = 1 << 2,
        PremimumEconomyClass = 1 << 3,

        ALL = FirstClass + BusinessClass + EconomyClass + PremimumEconomyClass,
    }
}
