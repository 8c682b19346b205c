/*
 * Badge listener for the feed: after feed synchronization it sets the FeedUpdate badge to the
 * number of not-viewed feed items, and the shared base class does the counting.
 */
namespace Dormevel.Mobile.Core.BL.Data.Managers.RemoteSynchronizer
{
    using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
    using Dormevel.Mobile.Core.DAL.Entities;
    using Dormevel.Mobile.Core.DAL.Repositories.Contracts;

    public sealed class FeedBadgeListener : ItemSynchronizerBadgeListener
    {
        public FeedBadgeListener(IFeedRepository viewableRepository, IBadgeManager badgeManager)
            : base(viewableRepository, badgeManager)
        {
        }

        protected override BadgeType BadgeType => BadgeType.FeedUpdate;

        public override ItemSynchronizerType ItemType => ItemSynchronizerType.Feed;
    }
}
