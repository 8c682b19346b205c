/*
 * Manages saved air past searches held in a local repository and keeps them in step with a remote
 * past-search service. The read methods split future searches into starred (trackable) and
 * unstarred lists and find searches by signature, ignoring case. SyncLastPriceFromFeed copies the
 * latest price from a feed item onto the matching search. Deleting a search and toggling its
 * tracking call the service first and change local data only after the call succeeds; then they
 * publish a change message or analytics. The analytics and app-state services are resolved lazily
 * from the IoC container on first use.
 */
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Core.AL.Device.Enums;
using Dormevel.Mobile.Core.AL.ViewModels.CommonComponents.ListItems;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Entities.Deals;
using Dormevel.Mobile.Core.DAL.Entities.Feed;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Analytics;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    public sealed class PastSearchesManager : BaseManager, IPastSearchesManager
    {
        #region Fields

        private readonly IAirPastSearchRepository _airPastSearchRepository;
        private readonly IItemsViewer _itemsViewer;
        private readonly IPastSearchService _pastSearchService;
        private readonly object _syncLock = new object();

        private AnalyticsUserPropertiesManager _analyticsUserProperties;
        protected override string Caller => nameof(PastSearchesManager);

        /// <summary>
        /// Resolved from the IoC container on first read and then cached in the backing field;
        /// AppState below follows the same pattern.
        /// </summary>
        private AnalyticsUserPropertiesManager AnalyticsUserProperties => _analyticsUserProperties ?? (_analyticsUserProperties = App.IoCContainer.Resolve<AnalyticsUserPropertiesManager>());

        private IAppState _appState;

        private IAppState AppState => _appState ?? (_appState = App.IoCContainer.Resolve<IAppState>());

        #endregion

        #region Constructors

        public PastSearchesManager(IAirPastSearchRepository repository, IPastSearchService pastSearchService,
            IItemsViewer itemsViewer, IEventAggregator eventAggregator, ILogger logger)
            : base(eventAggregator, logger)
        {
            _airPastSearchRepository = repository;
            _pastSearchService = pastSearchService;
            _itemsViewer = itemsViewer;
        }

        #endregion

        #region Methods - Public

        /// <summary>
        /// Both lists come from the same set of searches whose departure is still in the future. A
        /// search goes into the first list when IsTrackable is true and into the second otherwise,
        /// so together they cover each future search once.
        /// </summary>
        public (List<AirPastSearchEntity>, List<AirPastSearchEntity>) GetStarredUnstarredSearches()
        {
            var actualSearches = this.GetSearches();
            return (FilterStarredSearches(actualSearches), FilterUnstarredSearches(actualSearches));
        }

        public List<PastSearchItemViewModel> GetLastPastSearches(int count)
        {
            // Passes null as the origin location and count as the limit, leaving the selection to
            // the repository.
            return _airPastSearchRepository.GetSuggestionsByOriginLocation(null, count);
        }

        public bool IsSignatureExists(string signature)
        {
            // A blank signature returns false without touching the repository.
            if (string.IsNullOrWhiteSpace(signature))
            {
                return false;
            }

            return _airPastSearchRepository.IsSignatureExists(signature);
        }

        public AirPastSearchEntity GetAirPastSearchBySignature(string signature)
        {
            // Matching ignores case, so "ABC" and "abc" find the same search. Returns null for a
            // blank signature or when nothing matches.
            return string.IsNullOrWhiteSpace(signature)
                ? null
                : _airPastSearchRepository.FirstOrDefault(ps => ps.Signature.Equals(signature, StringComparison.OrdinalIgnoreCase));
        }

        public void SyncLastPriceFromFeed(FeedItemEntity feedItem)
        {
            if (feedItem == null)
            {
                return;
            }

            // Picks a search only if its offset was never posted or was posted before this feed
            // item. A feed item dated at or before the stored OffsetPosted is ignored, so
            // replaying an old item cannot overwrite a newer price.
            var ps = _airPastSearchRepository.FirstOrDefault(p =>
                p.Signature.Equals(feedItem.Signature, StringComparison.OrdinalIgnoreCase) &&
                (p.OffsetPosted.HasValue == false || p.OffsetPosted < feedItem.FeedDatePosted));

            if (ps == null)
            {
                return;
            }

            ps.PriceAmount = feedItem.AmountCurrent;
            // The offset is current minus previous: a fare that moved from 150 to 120 stores -30.
            ps.OffsetAmount = feedItem.AmountCurrent - feedItem.AmountPrevious;
            // Storing the feed date here makes the filter above skip this same item the next time.
            ps.OffsetPosted = feedItem.FeedDatePosted;
            ps.Currency = feedItem.FeedItemCurrency;

            _airPastSearchRepository.Update(ps);
        }

        public async Task SetPastSearchesViewed()
        {
            // Failures are logged and swallowed, so callers never see an exception from marking
            // items viewed.
            try
            {
                await _itemsViewer.SetItemsViewed(_airPastSearchRepository, BadgeType.AirPastSearch);
            }
            catch (Exception ex)
            {
                Logger.Error(Caller, ex.Message, ex);
            }
        }

        public async Task DeleteItem(AirPastSearchEntity item, RequestPriority priority = RequestPriority.UserInitiated)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));

            // The server deletion runs first; if it throws, the local row stays and no change
            // message is sent. Because of ConfigureAwait(false), the local delete and the publish
            // may run off the caller's synchronization context.
            await _pastSearchService
                .DeleteSignature(item.Signature, priority)
                .ConfigureAwait(false);

            _airPastSearchRepository.Delete(item.Id);
            NotifyPastSearchesChaged();
        }

        public async Task SetItemAsTrackable(string signature, bool isTrackable, RequestPriority priority = RequestPriority.UserInitiated)
        {
            // An empty string is rejected with ArgumentNullException, just like null.
            if (string.IsNullOrEmpty(signature))
                throw new ArgumentNullException(nameof(signature));

            var isOperationSuccessful = isTrackable
                ? await _pastSearchService.SetSignatureTrackable(signature, priority)
                : await _pastSearchService.SetSignatureNotTrackable(signature, priority);

            // A false result from the service stops the method before any local change, so the
            // local IsTrackable flag only follows a confirmed server change.
            if (!isOperationSuccessful)
                throw new DormevelException("Operation failed");

            var entity = GetAirPastSearchBySignature(signature);
            // A signature that is not stored locally is not an error: the server change stands and
            // only the analytics step runs.
            if (entity != null)
            {
                entity.IsTrackable = isTrackable;
                _airPastSearchRepository.Update(entity);
            }

            SendTrackedCountAnalytics();
        }

        #endregion

        #region Methods - Private

        private void NotifyPastSearchesChaged()
        {
            EventHub.Publish(new PastSearchesChangedMessage());
        }

        /// <summary>
        /// Keeps only searches whose departure, stored as UTC ticks, is after the current UTC time,
        /// so past trips are left out of both lists.
        /// </summary>
        private IEnumerable<AirPastSearchEntity> GetSearches()
        {
            return _airPastSearchRepository.Where(ps => ps.DepartureDateUtcTicks > DateTime.UtcNow.Ticks);
        }

        private List<AirPastSearchEntity> FilterStarredSearches(IEnumerable<AirPastSearchEntity> entities)
        {
            // A null input gives null rather than an empty list; the same holds for the unstarred
            // filter below.
            return entities?.Where(ps => ps.IsTrackable).ToList();
        }

        private List<AirPastSearchEntity> FilterUnstarredSearches(IEnumerable<AirPastSearchEntity> entities)
        {
            return entities?.Where(ps => ps.IsTrackable == false).ToList();
        }

        private void SendTrackedCountAnalytics()
        {
            // Exceptions are logged and swallowed, so an analytics failure does not fail
            // SetItemAsTrackable after the tracking change has already been saved.
            try
            {
                // Nothing is published while the app is in the background.
                var isBackground = AppState.ApplicationState == ApplicationState.Background;
                if (isBackground)
                {
                    return;
                }

                // The count the repository returns for true is published as the tracked searches
                // user property.
                var trackedCount = _airPastSearchRepository.GetStarredUnstarredCount(true);
                AnalyticsUserProperties.PublishTrackedSearchesCount(trackedCount);
            }
            catch (Exception ex)
            {
                Logger.Error(Caller, ex.Message, ex);
            }
        }

        #endregion
    }
}
