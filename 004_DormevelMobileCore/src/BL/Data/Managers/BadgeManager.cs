/*
 * Stores a badge count for each BadgeType in the repository and shows their sum through
 * SetBadgeOnAppIcon, which each subclass implements for its platform. Counts can be replaced or
 * changed by a difference. Each stored change raises BadgeCountUpdated with the changed entity,
 * and the app icon is then refreshed with the new total. Logout and login events from the
 * authentication manager push zero or stored counts to listeners without changing what is stored.
 */
using System;
using System.Linq;
using Dormevel.Mobile.Core.BL.Auth;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.BL.Auth.Models;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    public abstract class BadgeManager : BaseManager, IBadgeManager
    {
        public event BadgeEventHandler BadgeCountUpdated;

        protected override string Caller { get; } = nameof(BadgeManager);

        private readonly IRepository<BadgeEntity> _repository;

        private readonly IAuthenticationManager _authManager;

        protected BadgeManager(IRepository<BadgeEntity> repository, IAuthenticationManager authManager)
        {
            _repository = repository;

            _authManager = authManager;

            // Both handlers are attached in the constructor, so a manager reacts to auth changes
            // from the moment it is created.
            _authManager.OnLoggedOut += AuthManagerLoggedOutHandler;

            _authManager.OnLoggedIn += AuthManagerLoggedInHandler;
        }

        /// <summary>
        /// When no row exists yet, returns a new unsaved entity whose Id is 0, which
        /// InsertOrUpdateBadge later treats as an insert.
        /// </summary>
        public IBadgeEntity GetBadgeEntity(BadgeType type)
        {
            var badgeTable = _repository.FirstOrDefault(b => b.BadgeType == type);
            if (badgeTable == null)
            {
                badgeTable = new BadgeEntity();
                badgeTable.BadgeType = type;
            }
            return badgeTable;
        }

        public int GetBadgeTotalCount()
        {
            // Sums every stored badge row; it returns 0 when there are none.
            var badgeCount = _repository.All().Sum(b => b.BadgeCount);
            return badgeCount;
        }

        public void SetBadgeDiff(BadgeType type, int count)
        {
            // Adds count to the stored value; a negative count lowers it.
            SetBadgeCount(type, count, false);
            SetBadgeOnAppIcon(GetBadgeTotalCount());
        }

        public void SetBadgeCount(BadgeType type, int count)
        {
            SetBadgeCount(type, count, true);
            SetBadgeOnAppIcon(GetBadgeTotalCount());
        }

        /// <summary>
        /// Platform hook that receives the total to show on the application icon.
        /// </summary>
        protected abstract void SetBadgeOnAppIcon(int count);

        private void SetBadgeCount(BadgeType type, int count, bool replaceCountValue)
        {
            try
            {
                var badgeTable = GetBadgeEntity(type);
                var newValue = replaceCountValue ? count : badgeTable.BadgeCount + count;
                // A result below zero is logged and dropped, so nothing is stored and no event is
                // raised. With a stored 3 and a diff of -5, the value -2 is rejected. The public
                // callers still refresh the icon.
                if (newValue < 0)
                {
                    Logger.Error(Caller + ".SetBadgeCount()", $"BadgeCount of {type} type cannot be less than 0");
                    return;
                }

                badgeTable.BadgeCount = newValue;
                InsertOrUpdateBadge(badgeTable);
                BadgeCountUpdated?.Invoke(this, new BadgeEventArgs(badgeTable));
            }
            catch (Exception ex)
            {
                Logger.Error(Caller + ".SetBadgeCount()", ex.Message, ex);
            }
        }

        private void InsertOrUpdateBadge(IBadgeEntity entity)
        {
            // Id 0 marks an entity that GetBadgeEntity created but that was never saved.
            if (entity.Id == 0)
            {
                _repository.Insert(entity as BadgeEntity);
                return;
            }
            _repository.Update(entity as BadgeEntity);
        }

        private void AuthManagerLoggedOutHandler(object sender, UserLogoutEventArgs e)
        {
            // Only listeners and the icon are zeroed; the stored counts stay as they are and come
            // back at the next login.
            ResetAllBadges();
            SetBadgeOnAppIcon(0);
        }

        private void AuthManagerLoggedInHandler(object sender, AuthStatusChangedEventArgs e)
        {
            // Users who are neither subscribers nor in the SignedIn state get no restored badges.
            if (!e.OnboardingStatus.IsSubscriber() && e.OnboardingStatus != OnboardingStatus.SignedIn)
            {
                return;
            }

            SetAllBadges();
            SetBadgeOnAppIcon(GetBadgeTotalCount());
        }

        private void ResetAllBadges()
        {
            try
            {
                // Raises one event per BadgeType value with a temporary zero entity that is never
                // saved.
                foreach (BadgeType type in Enum.GetValues(typeof(BadgeType)))
                {
                    BadgeCountUpdated?.Invoke(this, new BadgeEventArgs(new BadgeEntity() { BadgeCount = 0, BadgeType = type }));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(Caller, ex.Message, ex);
            }
        }

        private void SetAllBadges()
        {
            try
            {
                foreach (BadgeType type in Enum.GetValues(typeof(BadgeType)))
                {
                    // Announces each stored count, or 0 for a type that has no row, without
                    // writing anything.
                    BadgeCountUpdated?.Invoke(this, new BadgeEventArgs(GetBadgeEntity(type)));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(Caller, ex.Message, ex);
            }
        }
    }
}
