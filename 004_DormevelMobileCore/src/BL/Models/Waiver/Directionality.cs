/*
 * Fare directionality codes; this is not a flag set. Outbound and Inbound are 0x65 and 0x66, that
 * is 101 and 102.
 */
namespace Dormevel.Mobile.Core.BL.Models.Waiver
{
    public enum Directionality
    {
        EMPTY = 0,
        FCLoc1Loc2 = 0x1,
        FCLoc2Loc1 = 0x2,
        FareOrigLoc1 = 0x3,
        FareOrigLoc2 = 0x4,
        Outbound = 0x65,
        Inbound = 0x66
    }
}
