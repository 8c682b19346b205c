/*
 * Flag set of transport modes that can be combined, for example Bus | Train = 6.
 */
using System;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    [Flags]
    public enum AircraftTransportType
    {
        UNDEFINED = 0,
        Aircraft = 1,
        Bus = 2,
        Train = 4,
        Ferry = 8
    }
}
