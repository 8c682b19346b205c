/*
 * Gives the current loading status for each update type on request.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface ILoadingStatusManager
    {
        LoadingStatus GetLoadingStatusByType(UpdateType updateType);
    }
}
