/*
 * Defines IATA geographic zones as single-bit flags in bits 0 to 29. Named groups OR several zone
 * bits together, so one value can hold or test a whole region.
 */
using System;

namespace ATPCOCommon.ATPCO.Enums
{
    [Flags]
    public enum IATAZoneFlags
    {
        UNDEFINED = 0,
        /// <summary>
        /// NorthAmerica has its own bit and is not part of NorthAmericaGroup.
        /// </summary>
        NorthAmerica = 1 << 0,
        ContiguousUSA = 1 << 1,
        Canada = 1 << 2,
        Hawaii = 1 << 3,
        PuertoRico = 1 << 4,
        USVirginIslands =  1 << 5,
        Alaska = 1 << 6,
        Mexico = 1 << 7,
        Greenland = 1 << 8,
        Caribbean = 1 << 9,
        CentralAmerica = 1 << 10,
        SouthAmerica = 1 << 11,
        SouthAmericaSouthAtlantic = 1 << 12,
        BoliviaColombiaEcuador = 1 << 13,
        Europe = 1 << 14,
        IberianPeninsula = 1 << 15,
        Scandinavia = 1 << 16,
        CommonWealthIndependentStateCountries = 1 << 17,
        MiddleEast = 1 << 18,
        Africa = 1 << 19,
        WestAfrica = 1 << 20,
        SouthernAfrica = 1 << 21,
        EastAfrica = 1 << 22,
        JapanKorea = 1 << 23,
        SoutheastAsia = 1 << 24,
        SouthAsianSubcontinent = 1 << 25,
        SouthwestPacific = 1 << 26,
        USPacificTrustTerritories = 1 << 27,
        RussianFederationEastUrals = 1 << 28,
        Micronesia = 1 << 29,
        /// <summary>
        /// HasFlag with a group is true only when every bit of the group is set. Use (value &amp;
        /// group) != 0 to match any zone in the group.
        /// </summary>
        AustraliaPacificIslandsGroup = SouthwestPacific | USPacificTrustTerritories | Micronesia,
        NorthAmericaGroup = ContiguousUSA | Canada | Hawaii | PuertoRico | USVirginIslands | Alaska | Mexico,
        /// <summary>
        /// Equals NorthAmericaGroup without Canada and Mexico.
        /// </summary>
        UnitedStatesGroup = ContiguousUSA | Hawaii | PuertoRico | USVirginIslands | Alaska,
        CentralSouthAmericaGroup = Greenland | Caribbean | CentralAmerica | SouthAmerica,
        SouthAmericaGroup = SouthAmerica | SouthAmericaSouthAtlantic | BoliviaColombiaEcuador,
        EuropeGroup = Europe | IberianPeninsula | Scandinavia | CommonWealthIndependentStateCountries,
        AfricaGroup = Africa | WestAfrica | EastAfrica | SouthernAfrica,
        AsiaGroup = JapanKorea | SoutheastAsia | SouthAsianSubcontinent | RussianFederationEastUrals,
        /// <summary>
        /// India has the same value as SouthAsianSubcontinent, so ToString on that value may return
        /// either name.
        /// </summary>
        India = SouthAsianSubcontinent,

    }
}
