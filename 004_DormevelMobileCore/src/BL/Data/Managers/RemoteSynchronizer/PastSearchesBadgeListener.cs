/*
 * Badge listener for past searches: after their synchronization it sets the AirPastSearch badge to
 * the count of not-viewed past searches in the past-search repository, using the shared base
 * logic.
 */
namespace Dormevel.Mobile.Core.BL.Data.Managers.RemoteSynchronizer
{
    using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
    using Dormevel.Mobile.Core.DAL.Entities;
    using Dormevel.Mobile.Core.DAL.Repositories.Contracts;

    public sealed class PastSearchesBadgeListener : ItemSynchronizerBadgeListener
    {
        public PastSearchesBadgeListener(IAirPastSearchRepository viewableRepository, IBadgeManager badgeManager)
            : base(viewableRepository, badgeManager)
        {
        }

        protected override BadgeType BadgeType => BadgeType.AirPastSearch;

        public override ItemSynchronizerType ItemType => ItemSynchronizerType.PastSearches;
    }
}
