/*
 * Shared base for badge listeners: after synchronization of its ItemType, it counts the
 * repository's not-viewed items and sets that number on the badge chosen by BadgeType. Subclasses
 * only pick the repository, the badge and the item type.
 */
namespace Dormevel.Mobile.Core.BL.Data.Managers.RemoteSynchronizer
{
    using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
    using Dormevel.Mobile.Core.DAL.Entities;
    using Dormevel.Mobile.Core.DAL.Repositories.Contracts;

    public abstract class ItemSynchronizerBadgeListener : IOnItemSynchronizationCompleteListener
    {
        private readonly IViewableRepository _viewableRepository;
        private readonly IBadgeManager _badgeManager;

        protected ItemSynchronizerBadgeListener(IViewableRepository viewableRepository, IBadgeManager badgeManager)
        {
            _viewableRepository = viewableRepository;
            _badgeManager = badgeManager;
        }

        protected abstract BadgeType BadgeType { get; }

        public abstract ItemSynchronizerType ItemType { get; }

        public void OnSynchronizationComplete()
        {
            // There is no try/catch here, so an exception reaches
            // RemoteSynchronizer.RaiseCompletion, which logs it.
            var count = _viewableRepository.GetNotViewedItemsCount();

            _badgeManager.SetBadgeCount(BadgeType, count);
        }
    }
}
