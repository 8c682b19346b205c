/*
 * Bit flags for the products a location serves. Values combine, for example Air | Hotels is 32 +
 * 16 = 48.
 */
using System;

namespace Dormevel.Mobile.Core.ATPCOCommon
{
    [Flags]
    public enum LocationUseType
    {
        UNDEFINED = 0,
        SearchSuggestions = 1,
        Hotels = 16,
        Air = 32,
        Cars = 64,
        Cruises = 128,
        Tours = 256
    }
}
