/*
 * Bit flags for aircraft cabin features such as air pressure, moisture, windows, bins and noise,
 * which combine into one value.
 */
using System;

namespace BRIRIBEX.Web.Models.Amenities
{
    [Flags]
    public enum AircraftProperties
    {
        UNDEFINED = 0,
        HighAirPressure = 1 << 0,
        BestAirPressure = 1 << 1,
        HighAirMoisture = 1 << 2,
        HighAirQuality = 1 << 3,
        LargerWindows = 1 << 4,
        LargerOverheadBins = 1 << 5,
        BiggestOverheadBins = 1 << 6,
        QuietInterior = 1 << 7,
    }
}
