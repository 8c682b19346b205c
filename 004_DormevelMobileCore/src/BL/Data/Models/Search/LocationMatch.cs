/*
 * Flag set of the location id kinds on which a match can be made.
 */
using System;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    /// <summary>
    /// Bits 0 to 7 and 20 to 21 are used. For example, LocationID | CountryID gives 1 + 8 = 9, and
    /// EMPTY (0) means no match.
    /// </summary>
    [Flags]
    public enum LocationMatch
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
