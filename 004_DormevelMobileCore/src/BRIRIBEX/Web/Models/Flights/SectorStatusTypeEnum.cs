/*
 * Sector status codes with implicit values from UNKNOWN 0 through RFND 16, so reordering the
 * members renumbers them.
 */
namespace BRIRIBEX.Web.Models.Flights
{
    public enum SectorStatusTypeEnum
    {
        UNKNOWN,
        OK,
        PN,
        UC,
        SB,
        WL,
        T,
        X,
        WK,
        KK,
        KL,
        NO,
        NS,
        QF,
        FLWN,
        VOID,
        RFND
    }
}
