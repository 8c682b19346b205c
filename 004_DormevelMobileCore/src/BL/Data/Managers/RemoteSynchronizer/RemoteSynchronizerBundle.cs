/*
 * Resolves a fixed set of item synchronizers and completion listeners from the IoC container once,
 * when the bundle is constructed, and exposes them as read-only sequences. The container must
 * already hold registrations for all six concrete types, or construction fails.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;

namespace Dormevel.Mobile.Core.BL.Data.Managers.RemoteSynchronizer
{
    public class RemoteSynchronizerBundle : IRemoteSynchronizerBundle
    {
        /// <summary>
        /// Two synchronizers, past searches then feed, stored in that list order.
        /// </summary>
        public IEnumerable<IItemSynchronizer> ItemSynchronizers { get; }

        /// <summary>
        /// Four listeners: a badge and an analytics listener for past searches, then the same pair
        /// for the feed.
        /// </summary>
        public IEnumerable<IOnItemSynchronizationCompleteListener> OnCompleteListeners { get; }

        public RemoteSynchronizerBundle()
        {
            // Both lists are built eagerly here, so later changes to the container do not affect
            // this instance.
            ItemSynchronizers = InitSynchronizers();
            OnCompleteListeners = InitListeners();
        }

        private IEnumerable<IItemSynchronizer> InitSynchronizers()
        {
            return new List<IItemSynchronizer>
            {
                App.IoCContainer.Resolve<PastSearchesSynchronizer>(),
                App.IoCContainer.Resolve<FeedSynchronizer>()
            };
        }

        private IEnumerable<IOnItemSynchronizationCompleteListener> InitListeners()
        {
            return new List<IOnItemSynchronizationCompleteListener>
            {
                App.IoCContainer.Resolve<PastSearchesBadgeListener>(),
                App.IoCContainer.Resolve<PastSearchesAnalyticsListener>(),
                App.IoCContainer.Resolve<FeedBadgeListener>(),
                App.IoCContainer.Resolve<FeedAnalyticsListener>()
            };
        }
    }
}
