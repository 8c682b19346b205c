/*
 * Flag set saying where a rule applies. Bits combine, for example Journey | Outbound = 0x41.
 * EMPTY, at zero, means no bit is set.
 */
using System;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    [Flags]
    public enum Applicability
    {
        EMPTY = 0,
        Journey = 0x1,
        PricingUnit = 0x2,
        FareComponent = 0x4,
        Departure = 0x10,
        Arrival = 0x20,
        Outbound = 0x40,
        Inbound = 0x80,
        ExternalLocation = 0x100,
        ExternalLocationType = 0x200,
        UniqueWithinScope = 0x400
    }
}
