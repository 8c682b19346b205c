/*
 * Pulls feed items from the feed service and merges them into the local feed repository, keeping
 * only items whose signature matches a stored past search. Each run first removes stored items
 * without a search, then asks the base class for the start date, fetches, validates, updates
 * existing entities and inserts new ones. For each signature it then passes the most recently
 * posted entity to the past-searches manager to sync its last price. A per-run dictionary caches
 * signature lookups, so the manager is asked once per signature.
 */
namespace Dormevel.Mobile.Core.BL.Data.Managers.RemoteSynchronizer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using Dormevel.Mobile.Core.BL.Auth.Contracts;
    using Dormevel.Mobile.Core.BL.Data.Enums;
    using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
    using Dormevel.Mobile.Core.BL.Data.Models.Feed;
    using Dormevel.Mobile.Core.DAL.Entities.Feed;
    using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
    using Dormevel.Mobile.Core.SL.Services.Contracts;
    using Dormevel.Mobile.Core.Utils.WebClient;

    public sealed class FeedSynchronizer : BaseAirDealSynchronizer<FareFeedModel, FeedItemEntity>
    {
        private readonly IFeedRepository _feedRepository;
        private readonly IFeedService _feedService;
        private readonly IPastSearchesManager _pastSearchesManager;

        /// <summary>
        /// Per-run cache of signature lookups. It is null until ResetSignaturesCache runs, and
        /// IsAnyPastSearchBySignature needs it to be set.
        /// </summary>
        private Dictionary<string, bool> _mySearchesSignatures;

        public FeedSynchronizer(IFeedRepository feedRepository, IFeedService feedService, IPastSearchesManager pastSearchesManager, IOneShotActionManager oneShotManager, IAuthenticationManager authenticationManager)
            : base(oneShotManager, authenticationManager, OneShotActionType.FeedMergedAfterLogin)
        {
            _feedRepository = feedRepository;
            _feedService = feedService;
            _pastSearchesManager = pastSearchesManager;
        }


        protected override string Caller => nameof(FeedSynchronizer);
        protected override ILastKnownDatePosted LastKnownDateProvider => _feedRepository;

        public override ItemSynchronizerType ItemType => ItemSynchronizerType.Feed;


        public override async Task SynchronizeAsync(RequestPriority requestPriority)
        {
            // Cleanup runs before GetDateSyncFrom reads the repository's last known date.
            _feedRepository.RemoveItemsWithoutSearch();

            var lastUtcFeedDate = GetDateSyncFrom();

            var items = await _feedService
                .GetFeedItems(requestPriority, lastUtcFeedDate)
                .ConfigureAwait(false);

            InsertToFeedWithSearchesSync(items);
        }


        private void InsertToFeedWithSearchesSync(IEnumerable<FareFeedModel> items)
        {
            // The cache must exist before validation. Resetting it here, even when no items
            // arrived, drops answers from the previous run, so each run asks the past-searches
            // manager afresh.
            ResetSignaturesCache();

            if (items == null || !items.Any())
                return;

            // validItems is a deferred query: it is enumerated again for the ids and wherever
            // UpdateLocal and InsertNew read it. IsValidFeedItem runs each time, and the signature
            // cache keeps those reruns from repeating manager calls.
            var validItems = items.Where(IsValidFeedItem);

            var itemIds = validItems.Select(x => x.Id).ToArray();
            // Stored entities whose ExternalId matches an incoming item Id; both UpdateLocal and
            // InsertNew receive this set.
            var storedItems = _feedRepository.Where(x => itemIds.Contains(x.ExternalId));

            var updatedEntities = UpdateLocal<string, FeedItemEntity, FareFeedModel>(validItems, storedItems, _feedRepository, (nDto, ent) => nDto.ToModel(ent));
            var insertedEntities = InsertNew(validItems, storedItems, _feedRepository, aDto => aDto.ToModel(new FeedItemEntity()));

            var signaturesForSyncSearches = new Dictionary<string, FeedItemEntity>();
            // Inserted entities are visited first, so when FeedDatePosted is equal, an inserted
            // entity is kept over an updated one.
            foreach (var item in insertedEntities.Concat(updatedEntities))
            {
                AddItemForSync(signaturesForSyncSearches, item);
            }

            SyncPastSearchesByLastSignatures(signaturesForSyncSearches);
        }

        /// <summary>
        /// Rejects null items, items without a FeedElement, items of UNDEFINED type and items whose
        /// signature has no past search; price predictions also need non-empty advice text.
        /// Example: a PricePrediction with a matching signature but null PredictionAdvice is
        /// dropped.
        /// </summary>
        private bool IsValidFeedItem(FareFeedModel item)
        {
            if (item?.FeedElement == null || item.FeedElement.Type == AirFareFeedType.UNDEFINED)
                return false;

            if (!IsAnyPastSearchBySignature(item.FeedElement.Signature))
                return false;

            if (item.FeedElement.Type == AirFareFeedType.PricePrediction)
                return !string.IsNullOrEmpty(item.FeedElement.PredictionAdvice?.AdviceText);

            return true;
        }

        /// <summary>
        /// Blank signatures are rejected without a lookup and are not cached. Other signatures are
        /// cached with both true and false answers, so even a missing search is asked about only
        /// once per run.
        /// </summary>
        private bool IsAnyPastSearchBySignature(string signature)
        {
            if (string.IsNullOrWhiteSpace(signature))
                return false;

            if (_mySearchesSignatures.TryGetValue(signature, out var isExists))
                return isExists;

            isExists = _pastSearchesManager.IsSignatureExists(signature);
            _mySearchesSignatures.Add(signature, isExists);
            return isExists;
        }

        private void ResetSignaturesCache()
        {
            _mySearchesSignatures = new Dictionary<string, bool>();
        }

        /// <summary>
        /// Example: entities for signature A posted at 10:00 and then at 12:00 leave the 12:00 one.
        /// A tie keeps the first one seen, because the comparison is strict.
        /// </summary>
        private void AddItemForSync(Dictionary<string, FeedItemEntity> signaturesForSyncSearches, FeedItemEntity item)
        {
            if (!signaturesForSyncSearches.TryGetValue(item.Signature, out var fareFeedItemModel))
            {
                signaturesForSyncSearches.Add(item.Signature, item);
                return;
            }

            // keep the most recently posted item for the signature
            if (fareFeedItemModel.FeedDatePosted < item.FeedDatePosted)
                signaturesForSyncSearches[item.Signature] = item;
        }

        /// <summary>
        /// Makes one SyncLastPriceFromFeed call per distinct signature.
        /// </summary>
        private void SyncPastSearchesByLastSignatures(Dictionary<string, FeedItemEntity> signaturesForSyncSearches)
        {
            foreach (var dateBySignature in signaturesForSyncSearches)
            {
                _pastSearchesManager.SyncLastPriceFromFeed(dateBySignature.Value);
            }
        }
    }
}
