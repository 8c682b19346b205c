/*
 * Event arguments carrying one IBadgeEntity, set once in the constructor and exposed read-only as
 * Badge.
 */
using System;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;

namespace Dormevel.Mobile.Core.DAL.Entities
{
    public class BadgeEventArgs : EventArgs
    {
        public IBadgeEntity Badge { get; }

        public BadgeEventArgs(IBadgeEntity badgeEntity)
        {
            Badge = badgeEntity;
        }
    }
}
