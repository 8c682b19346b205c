/*
 * Bit flags for cabin classes and trip conditions that can be combined, for example FirstClass |
 * LastFlight = 65.
 */
using System;

namespace BRIRIBEX.MiscModels.Surveys
{
    [Flags]
    public enum ShowTypeEnum
    {
        UNKNOWN = 0,
        FirstClass = 1 << 0,
        BusinessClass = 1 << 1,
        EconomyClass = 1 << 2,
        PremimumEconomyClass = 1 << 3,
        FlightDuration = 1 << 4,
        AirportChange = 1 << 5,
        LastFlight = 1 << 6
    }
}
