/*
 * Works out the date from which a synchronizer asks the server for items, and is the shared base
 * of the feed and past-search synchronizers. Each subclass supplies its repository as the
 * last-known-date source and passes its one-shot action type through the constructor. A fetch from
 * DateTime.MinValue happens once per one-shot flag while logged in; otherwise the last known
 * posted date is used.
 */
namespace Dormevel.Mobile.Core.BL.Data.Managers.RemoteSynchronizer
{
    using System;
    using System.Threading.Tasks;

    using Dormevel.Mobile.Core.BL.Auth.Contracts;
    using Dormevel.Mobile.Core.BL.Data.Enums;
    using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
    using Dormevel.Mobile.Core.DAL;
    using Dormevel.Mobile.Core.DAL.Entities.Contracts;
    using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
    using Dormevel.Mobile.Core.Utils.WebClient;

    public abstract class BaseAirDealSynchronizer<TItem, TEntity> : BaseManager, IItemSynchronizer
        where TEntity : class, IViewDateContaining, new()
    {
        /// <summary>
        /// Key of the one-shot flag that records whether this item type has already had its fetch
        /// from DateTime.MinValue.
        /// </summary>
        private readonly OneShotActionType _oneShotActionType;

        protected BaseAirDealSynchronizer(IOneShotActionManager oneShotManager, IAuthenticationManager authenticationManager, OneShotActionType oneShotActionType)
        {
            OneShotManager = oneShotManager;
            AuthenticationManager = authenticationManager;
            _oneShotActionType = oneShotActionType;
        }

        protected abstract ILastKnownDatePosted LastKnownDateProvider { get; }

        public abstract ItemSynchronizerType ItemType { get; }

        protected IOneShotActionManager OneShotManager { get; }

        protected IAuthenticationManager AuthenticationManager { get; }

        public abstract Task SynchronizeAsync(RequestPriority requestPriority);

        /// <summary>
        /// When logged out, or when the flag is already set, it returns the last known posted date.
        /// When logged in and the flag is not set, it sets the flag and returns DateTime.MinValue,
        /// so that one request starts from the earliest date. The flag is stored before the caller
        /// sends its request, so if that request throws, later calls still get the last known date.
        /// </summary>
        protected DateTime GetDateSyncFrom()
        {
            if (!AuthenticationManager.IsLoggedIn)
                return LastKnownDateProvider.GetLastKnownDatePosted();

            var isOneShotDid = OneShotManager.GetIsDone(_oneShotActionType);
            if (isOneShotDid)
                return LastKnownDateProvider.GetLastKnownDatePosted();

            OneShotManager.SetActionAsDone(_oneShotActionType);
            return DateTime.MinValue;
        }
    }
}
