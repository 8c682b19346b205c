/*
 * Publishes two analytics user properties after a past-searches synchronization completes: the
 * number of tracked searches and the total number of stored past searches. Both counts are read
 * from the past-search repository. Each publish runs in its own try/catch, so a failure in the
 * first still lets the second run, and neither one throws to the caller. Nothing is published
 * while the app is in the background.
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

    public class PastSearchesAnalyticsListener : IOnItemSynchronizationCompleteListener
    {
        private const string Caller = "PastSearchesAnalyticsListener";

        private readonly IAppState _appState;

        private readonly ILogger _logger;

        private readonly IAirPastSearchRepository _airPastSearchRepository;
        private readonly AnalyticsUserPropertiesManager _analyticsUserProperties;

        public ItemSynchronizerType ItemType => ItemSynchronizerType.PastSearches;

        public PastSearchesAnalyticsListener(IAppState appState, ILogger logger, IAirPastSearchRepository airPastSearchRepository, AnalyticsUserPropertiesManager analyticsUserProperties)
        {
            _appState = appState;
            _logger = logger;
            _airPastSearchRepository = airPastSearchRepository;
            _analyticsUserProperties = analyticsUserProperties;
        }

        public void OnSynchronizationComplete()
        {
            SendTrackedCountAnalytics();
            SendTotalCountUserProperty();
        }

        private void SendTrackedCountAnalytics()
        {
            try
            {
                if (_appState.ApplicationState == ApplicationState.Background)
                    return;

                // True asks GetStarredUnstarredCount for tracked searches only, and that figure is
                // published as the tracked-searches count.
                const bool isTrackedOnly = true;
                var count = _airPastSearchRepository.GetStarredUnstarredCount(isTrackedOnly);

                _analyticsUserProperties.PublishTrackedSearchesCount(count);
            }
            catch (Exception ex)
            {
                _logger.Error(Caller, ex.Message, ex);
            }
        }

        /// <summary>
        /// Checks the background state again on its own, so it does not depend on whether the
        /// tracked-count step returned early or threw.
        /// </summary>
        private void SendTotalCountUserProperty()
        {
            try
            {
                if (_appState.ApplicationState == ApplicationState.Background)
                    return;

                _analyticsUserProperties.PublishMySearchesCount(_airPastSearchRepository.GetTotalCount());
            }
            catch (Exception ex)
            {
                _logger.Error(Caller, ex.Message, ex);
            }
        }
    }
}
