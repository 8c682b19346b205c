/*
 * Adapts favorite-itinerary retrieval to IWebSyncable: RunSynchronization asks the favorites
 * manager to retrieve all favorites at the given priority.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Updaters.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using RequestPriority = Dormevel.Mobile.Core.Utils.WebClient.RequestPriority;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.Syncable
{
    public class SyncableFavoriteItineraries : IWebSyncable
    {
        private readonly IItineraryFavoritesManager _favoritesManager;
        public SyncableFavoriteItineraries(IItineraryFavoritesManager favoritesManager)
        {
            _favoritesManager = favoritesManager;
        }

        /// <summary>
        /// Returns the manager's task directly instead of awaiting it, so its exceptions surface to
        /// whoever awaits the returned task.
        /// </summary>
        public Task RunSynchronization(RequestPriority priority = RequestPriority.Background)
        {
            return _favoritesManager.RetrieveAll(priority);
        }
    }
}
