/*
 * Load progress: undefined, failed, finished or in progress.
 */
namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    public enum LoadingStatus
    {
        Undefined,

        Failed,

        Finished,

        InProgress
    }
}
