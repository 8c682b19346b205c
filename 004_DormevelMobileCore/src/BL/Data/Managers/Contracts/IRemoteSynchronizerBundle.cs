/*
 * Groups item synchronizers with completion listeners, each listener naming the
 * ItemSynchronizerType it belongs to.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IRemoteSynchronizerBundle
    {
        IEnumerable<IItemSynchronizer> ItemSynchronizers { get; }
        IEnumerable<IOnItemSynchronizationCompleteListener> OnCompleteListeners { get; }
    }
}
