/*
 * Publishes the total number of stored feed items as an analytics user property each time a feed
 * synchronization completes, reading the count from the feed repository.
 */
namespace Dormevel.Mobile.Core.BL.Data.Managers.RemoteSynchronizer
{
    using System;

    using Dormevel.Mobile.Core.AL.Device.Contracts;
    using Dormevel.Mobile.Core.AL.Device.Enums;
    using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
    using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
    using Dormevel.Mobile.Core.Utils.Analytics;
    using Dormevel.Mobile.Core.Utils.Logger.Contracts;

    public class FeedAnalyticsListener : IOnItemSynchronizationCompleteListener
    {
        private const string Caller = "PastSearchesAnalyticsListener";

        private readonly IAppState _appState;

        private readonly ILogger _logger;

        private readonly IFeedRepository _feedRepository;
        private readonly AnalyticsUserPropertiesManager _analyticsUserProperties;

        /// <summary>
        /// Matches Feed, so RemoteSynchronizer raises this listener only after the feed
        /// synchronizer has finished.
        /// </summary>
        public ItemSynchronizerType ItemType => ItemSynchronizerType.Feed;

        public FeedAnalyticsListener(IAppState appState, ILogger logger, IFeedRepository feedRepository, AnalyticsUserPropertiesManager analyticsUserProperties)
        {
            _appState = appState;
            _logger = logger;
            _feedRepository = feedRepository;
            _analyticsUserProperties = analyticsUserProperties;
        }

        public void OnSynchronizationComplete()
        {
            SendTotalCountUserProperty();
        }

        /// <summary>
        /// Skips publishing while the app is in the background. Any exception from the state check,
        /// the count or the publish is logged here and not thrown to the caller.
        /// </summary>
        private void SendTotalCountUserProperty()
        {
            try
            {
                if (_appState.ApplicationState == ApplicationState.Background)
                    return;

                _analyticsUserProperties.PublishFeedItemsCount(_feedRepository.GetTotalCount());
            }
            catch (Exception ex)
            {
                _logger.Error(Caller, ex.Message, ex);
            }
        }
    }
}
