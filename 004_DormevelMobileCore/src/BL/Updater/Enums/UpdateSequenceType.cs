/*
 * Kind of update sequence. Undefined is the implicit zero and the default.
 */
namespace Dormevel.Mobile.Core.BL.Updater.Enums
{
    public enum UpdateSequenceType
    {
        Undefined,
        Regular,
        Login
    }
}
