/*
 * Callback for when synchronization completes, tagged with the synchronizer type it listens for.
 */
using Dormevel.Mobile.Core.BL.Data.Enums;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IOnItemSynchronizationCompleteListener
    {
        ItemSynchronizerType ItemType { get; }

        void OnSynchronizationComplete();
    }
}
