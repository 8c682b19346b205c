/*
 * Fetches past searches from the past-search service and merges them into the local past-search
 * repository. A run first deletes stored searches departed before the current UTC time, then takes
 * the start date from the base class and requests searches posted since then. It then updates
 * stored entities and inserts new ones for the valid models, matching models to stored entities by
 * signature.
 */
namespace Dormevel.Mobile.Core.BL.Data.Managers.RemoteSynchronizer
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;

    using BRIRIBEX.Web.Models.Deals;

    using Dormevel.Mobile.Core.BL.Auth.Contracts;
    using Dormevel.Mobile.Core.BL.Data.Enums;
    using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
    using Dormevel.Mobile.Core.BL.Models.Deals;
    using Dormevel.Mobile.Core.DAL;
    using Dormevel.Mobile.Core.DAL.Entities.Deals;
    using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
    using Dormevel.Mobile.Core.SL.Services.Contracts;
    using Dormevel.Mobile.Core.Utils.Logger.Contracts;
    using Dormevel.Mobile.Core.Utils.WebClient;

    public sealed class PastSearchesSynchronizer : BaseAirDealSynchronizer<AirPastSearchModel, AirPastSearchEntity>
    {
        private readonly ILogger _logger;
        private readonly IAirPastSearchRepository _airPastSearchRepository;
        private readonly IPastSearchService _pastSearchService;

        public PastSearchesSynchronizer(ILogger logger, IAirPastSearchRepository airPastSearchRepository, IPastSearchService pastSearchService, IOneShotActionManager oneShotManager,
                                        IAuthenticationManager authenticationManager)
            : base(oneShotManager, authenticationManager, OneShotActionType.PastSearchesMergedAfterLogin)
        {
            _logger = logger;
            _airPastSearchRepository = airPastSearchRepository;
            _pastSearchService = pastSearchService;
        }

        protected override string Caller => nameof(PastSearchesSynchronizer);
        protected override ILastKnownDatePosted LastKnownDateProvider => _airPastSearchRepository;

        public override ItemSynchronizerType ItemType => ItemSynchronizerType.PastSearches;

        public override async Task SynchronizeAsync(RequestPriority priority)
        {
            // Removal happens before GetDateSyncFrom, so the last known posted date is read after
            // departed searches are gone.
            _airPastSearchRepository.RemoveDeparturedPastSearches(DateTime.UtcNow);

            var lastUtcDatePosted = GetDateSyncFrom();

            var pastSearches = await _pastSearchService
                .GetAirPastSearches(priority, string.Empty, lastUtcDatePosted)
                .ConfigureAwait(false);

            SyncIntoStorage(pastSearches);
        }


        private void SyncIntoStorage(System.Collections.Generic.IEnumerable<AirPastSearchModel> pastSearches)
        {
            // A null or empty response leaves storage unchanged.
            if (pastSearches == null) return;
            if (!pastSearches.Any()) return;

            // This query is still deferred, so IsModelValid runs again wherever validSearches is
            // enumerated; that is cheap, since it makes no lookups.
            var validSearches = pastSearches.Where(IsModelValid);
            var signatures = validSearches.Select(x => x.Signature).ToArray();
            // Stored matches are found ignoring case, so an entity stored as abc matches an
            // incoming ABC. ToArray loads them once, before the update and insert steps.
            var storedSearches = _airPastSearchRepository
                .Where(x => signatures.Contains(x.Signature, StringComparer.OrdinalIgnoreCase))
                .ToArray();


            UpdateLocal<string, AirPastSearchEntity, AirPastSearchModel>(validSearches, storedSearches, _airPastSearchRepository, (nDto, ent) => nDto.ToModel(ent));
            InsertNew(validSearches, storedSearches, _airPastSearchRepository, aDto => aDto.ToModel(new AirPastSearchEntity()));
        }

        /// <summary>
        /// Valid means non-null, with a non-blank signature and a status other than Removed. A
        /// Removed search is therefore neither updated nor inserted here.
        /// </summary>
        private static bool IsModelValid(AirPastSearchModel item)
        {
            var isValid = item != null
                          && !string.IsNullOrWhiteSpace(item.Signature)
                          && item.Status != AirSearchSubscriptionStatus.Removed;

            return isValid;
        }
    }
}
