/*
 * Lets a component report its current LoadingStatus through a single method.
 */
using Dormevel.Mobile.Core.BL.Data.Managers;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.Contracts
{
    public interface ILoadingStatus
    {
        LoadingStatus GetStatus();
    }
}
