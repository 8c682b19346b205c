/*
 * Change kinds, with None as zero, then flight canceled and flight added.
 */
namespace Dormevel.Mobile.Core.BL.Data.Enums
{
    public enum AmadeusChangeTypeEnum
    {
        None = 0,

        FlightCanceled,

        FlightAdded
    }
}
