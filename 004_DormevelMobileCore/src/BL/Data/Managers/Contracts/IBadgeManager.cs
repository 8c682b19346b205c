using Dormevel.Mobile.Core.DAL.Entities;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    /// <summary>
    /// Unread badge counts per BadgeType.
    /// </summary>
    public interface IBadgeManager
    {
        event BadgeEventHandler BadgeCountUpdated;

        /// <summary>
        /// Changes a count by a delta, where SetBadgeCount overwrites it.
        /// </summary>
        void SetBadgeDiff(BadgeType type, int count);

        void SetBadgeCount(BadgeType type, int count);

        /// <summary>
        /// Total over all badge types.
        /// </summary>
        int GetBadgeTotalCount();

        /// <summary>
        /// Gets badge by type, always creates badge if it's missing in database
        /// For total count, use GetBadgeTotalCount() instead of Instance.Count
        /// </summary>
        IBadgeEntity GetBadgeEntity(BadgeType type);
    }
}
