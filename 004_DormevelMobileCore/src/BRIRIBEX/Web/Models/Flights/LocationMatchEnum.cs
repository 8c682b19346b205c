/*
 * Flags for which location identifiers matched: identifier kinds in bits 0 to 7, provider markers
 * in bits 20 and 21, and EMPTY for none.
 */
using System;

namespace BRIRIBEX.Web.Models.Flights
{
    [Flags]
    public enum LocationMatchEnum
    {
        EMPTY = 0,
        LocationID = 1 << 0,
        MetroID = 1 << 1,
        StateID = 1 << 2,
        CountryID = 1 << 3,
        ZoneID = 1 << 4,
        AreaID = 1 << 5,
        [Obsolete]
        BRIRIBEXLocationID = 1 << 6,
        GoogleLocationID = 1 << 7,
        ProviderAnixie = 1 << 20,
        ProviderHotelsDE = 1 << 21
    }
}
