/*
 * Flag set of pricing and itinerary properties, stored in a 64-bit long. Bits combine, for example
 * TopPrice | BestPrice = 0x40000100, and a property is tested with (value & flag) != 0.
 * Declaration order does not follow bit order: SuspectSurcharge (0x800) and SuspectRBD (0x800000)
 * sit early, and ClassIdOverriden, the highest bit at 0x200000000000, comes before smaller ones.
 */
using System;

namespace Dormevel.Mobile.Core.BL.Models.Waiver
{
    [Flags]
    public enum Property : long
    {
        UNDEFINED = 0x0,
        PNRPricingAndTSTRequired = 0x1,
        NoGDSPrivatePricing = 0x2,
        SubOptimalPricing = 0x4,
        SuspectPricing = 0x8,
        SuspectSurcharge = 0x800,
        SuspectRBD = 0x800000,
        GDSTaxOverrideAllowed = 0x10,
        GDSSurchargeOverrideAllowed = 0x20,
        PricingTariffLocked = 0x40,
        ForbidCat25 = 0x80,
        TopPrice = 0x100,
        ForReCommission = 0x200,
        /// <summary>
        /// The L suffix makes the literal 64-bit. This member, bit 37, is placed among the low
        /// bits.
        /// </summary>
        CrossCurrencySwitch = 0x2000000000L,
        MultiTicketSolution = 0x400,
        InvalidLDT = 0x1000,
        PriceNoFareBreaks = 0x2000,
        ClassIdLocked = 0x4000,
        RecombinationPricing = 0x8000,
        PriceLevelBase = 0x10000,
        PriceLevelSurcharge = 0x20000,
        PriceLevelFull = 0x40000,
        PriceMethodGDSBulk = 0x80000,
        PriceMethodGDSStandard = 0x100000,
        MatchPublishedFare = 0x200000,
        SeatInventorySold = 0x400000,
        AlternateDate = 0x1000000,
        ScheduleChange = 0x2000000,
        AgentActionRequired = 0x4000000,
        CustomerNotificationRequired = 0x8000000,
        SectorConnectionInvalid = 0x10000000,
        LegAirportChange = 0x1000000000L,
        InternalTariffOrigin = 0x20000000,
        BestPrice = 0x40000000,
        /// <summary>
        /// 0x80000000 is bit 31 and still fits the long base type without a suffix.
        /// </summary>
        FCPricingRequired = 0x80000000,
        ConditionalMasking = 0x100000000L,
        ClubDeal = 0x200000000L,
        ObfuscateMasking = 0x400000000L,
        MockSectors = 0x800000000L,
        ClassIdOverriden = 0x200000000000L,
        CalibratedCommission = 0x4000000000L,
        FareClassLocked = 0x8000000000L,
        PassportInfoRequired = 0x10000000000L,
        PriceLocked = 0x20000000000L,
        PenaltiesEnforceOnRepriceWithLower = 0x40000000000L,
        FareFamilyLocked = 0x80000000000L,
        ShortLayover = 0x100000000000L
    }
}
