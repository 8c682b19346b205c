/*
 * Marks all items in a viewable repository as viewed and resets the matching badge count to zero,
 * on a thread-pool task.
 */
using System;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Common
{
    public class ItemsViewer : IItemsViewer
    {
        private readonly IBadgeManager _badgeManager;

        public ItemsViewer(IBadgeManager badgeManager)
        {
            _badgeManager = badgeManager;
        }

        /// <summary>
        /// Faults in the repository or badge calls come back through the returned task, not as
        /// exceptions at the call site.
        /// </summary>
        public Task SetItemsViewed(IViewableRepository repository, BadgeType badgeType)
        {
            return Task.Run(() =>
            {
                // If nothing is unviewed, the method returns early, so neither the timestamps nor
                // the badge change.
                if (repository.GetNotViewedItemsCount() == 0)
                {
                    return;
                }

                // The repository is updated before the badge is reset. A failure here leaves the
                // badge count unchanged.
                repository.SetAllViewed(DateTime.UtcNow);
                _badgeManager.SetBadgeCount(badgeType, 0);
            });
        }
    }
}
