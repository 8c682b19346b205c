/*
 * Runs the registered item synchronizers for the requested item types one after another. After
 * each one finishes, it notifies the completion listeners registered for that type. Synchronizers
 * and listeners both come from the bundle and are matched by ItemType.
 */
namespace Dormevel.Mobile.Core.BL.Data.Managers.RemoteSynchronizer
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;

    using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
    using Dormevel.Mobile.Core.Utils.Logger.Contracts;
    using Dormevel.Mobile.Core.Utils.WebClient;

    public sealed class RemoteSynchronizer : IRemoteSynchronizer
    {
        private const string Caller = nameof(RemoteSynchronizer);

        private readonly ILogger _logger;
        private readonly IRemoteSynchronizerBundle _bundle;

        public RemoteSynchronizer(ILogger logger, IRemoteSynchronizerBundle bundle)
        {
            _logger = logger;
            _bundle = bundle;
        }


        /// <summary>
        /// Wraps a single type in an array; Background is the default priority.
        /// </summary>
        public Task SynchronizeAsync(ItemSynchronizerType itemType, RequestPriority requestPriority = RequestPriority.Background)
        {
            var itemTypes = new[] { itemType };
            return SynchronizeAsync(itemTypes, requestPriority);
        }

        public async Task SynchronizeAsync(ItemSynchronizerType[] itemTypes, RequestPriority priority = RequestPriority.Background)
        {
            // Undefined types are dropped, and types with no synchronizer are logged and skipped;
            // a type listed twice runs twice.
            var synchronizers = GetItemSynchronizers(itemTypes);

            foreach (var itemSynchronizer in synchronizers)
            {
                // Synchronizers run one at a time. If one throws, the exception leaves this
                // method, its listeners are not raised and the later synchronizers do not run.
                await itemSynchronizer.SynchronizeAsync(priority).ConfigureAwait(false);
                RaiseCompletion(itemSynchronizer.ItemType);
            }
        }

        private IItemSynchronizer[] GetItemSynchronizers(ItemSynchronizerType[] itemTypes)
        {
            return itemTypes
                   .Where(s => s != ItemSynchronizerType.Undefined)
                   .Select(GetItemSynchronizer)
                   .Where(x => x != null)
                   .ToArray();
        }

        private IItemSynchronizer GetItemSynchronizer(ItemSynchronizerType itemType)
        {
            // If the bundle holds several synchronizers with a matching ItemType, the first one
            // wins.
            var itemSynchronizer = _bundle.ItemSynchronizers.FirstOrDefault(x => x.ItemType == itemType);

            if (itemSynchronizer == null)
            {
                _logger.Error(Caller, $"Item Synchronizer not found for key: {itemType}");
            }

            return itemSynchronizer;
        }

        private void RaiseCompletion(ItemSynchronizerType itemType)
        {
            // Every listener with a matching ItemType is called, in bundle order.
            var listeners = _bundle.OnCompleteListeners.Where(x => x.ItemType == itemType);

            foreach (var listener in listeners)
            {
                // Each listener has its own try/catch, so a failing listener is logged and the
                // rest still run.
                try
                {
                    listener.OnSynchronizationComplete();
                }
                catch (Exception ex)
                {
                    _logger.Error(Caller, $"Listener fault: {listener.GetType().Name} : {ex.Message}", ex);
                }
            }
        }
    }
}
