/*
 * Sync target kinds. Undefined is -1, so it is not the default zero.
 */
namespace Dormevel.Mobile.Core.BL.Updater.Enums
{
    public enum SyncType
    {
        Undefined = -1,
        UserProfile = 0,
        ReviewFeedback = 1
    }
}
