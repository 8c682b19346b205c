/*
 * Request kinds, with UNDEFINED at zero and Nothing as a separate, non-zero value.
 */
namespace Dormevel.Mobile.Core.BL.Data.Enums
{
    public enum RequestType
    {
        UNDEFINED = 0,
        Rebook,
        Update,
        Cancel,
        Nothing
    }
}
