/*
 * Outcome of an update. Success is the implicit zero.
 */
namespace Dormevel.Mobile.Core.BL.Updater.Enums
{
    public enum UpdateResult
    {
        Success,
        Fail
    }
}
