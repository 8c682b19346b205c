/*
 * Bit flags for the identifiers a location match used. The two provider flags sit far above the
 * identifier flags, at 1048576 and 2097152, and BRIRIBEXLocationID is marked Obsolete.
 */
using System;

namespace Dormevel.Mobile.Core.ATPCOCommon
{
    [Flags]
    public enum LocationMatch
    {
        EMPTY = 0,
        LocationID = 1,
        MetroID = 2,
        StateID = 4,
        CountryID = 8,
        ZoneID = 16,
        AreaID = 32,
        [Obsolete]
        BRIRIBEXLocationID = 64,
        GoogleLocationID = 128,
        ProviderAnixie = 1048576,
        ProviderHotelsDE = 2097152
    }
}
