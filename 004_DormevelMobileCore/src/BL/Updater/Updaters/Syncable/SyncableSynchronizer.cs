/*
 * Adapts a remote synchronizer to IWebSyncable for one item type fixed at construction; each
 * RunSynchronization call forwards that type and the priority to SynchronizeAsync.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Updaters.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using RequestPriority = Dormevel.Mobile.Core.Utils.WebClient.RequestPriority;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.Syncable
{
    public class SyncableSynchronizer: IWebSyncable
    {
        private readonly IRemoteSynchronizer _remoteSynchronizer;
        /// <summary>
        /// Set once per instance, so separate instances can share one synchronizer for different
        /// item types.
        /// </summary>
        private readonly ItemSynchronizerType _itemType;

        public SyncableSynchronizer(IRemoteSynchronizer remoteSychronizer, ItemSynchronizerType synchronizeItem)
        {
            _remoteSynchronizer = remoteSychronizer;
            _itemType = synchronizeItem;
        }

        public Task RunSynchronization(RequestPriority priority = RequestPriority.Background)
        {
            return _remoteSynchronizer.SynchronizeAsync(_itemType, priority);
        }
    }
}
