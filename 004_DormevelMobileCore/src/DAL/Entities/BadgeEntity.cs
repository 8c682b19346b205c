/*
 * Stores a per-user count for one BadgeType, implementing IBadgeEntity directly instead of
 * deriving from BaseEntity.
 */
using Dormevel.Mobile.Core.DAL.Entities.Contracts;

namespace Dormevel.Mobile.Core.DAL.Entities
{
    public class BadgeEntity : IBadgeEntity
    {
        public long Id { get; set; }
        public string UserId { get; set; }
        public BadgeType BadgeType { get; set; }
        public int BadgeCount { get; set; }
    }
}
