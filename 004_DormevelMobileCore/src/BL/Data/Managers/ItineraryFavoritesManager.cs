/*
 * Keeps a local store of favorited flight itineraries in step with a remote favoriting service and
 * turns the stored rows into sorted card view models for a favorites list. Downloads go through
 * DownloadAndMap, which fetches the raw favorites and their city locations, maps them to
 * transition models and builds their route text. FromTransitionVmToEnt then writes each one into a
 * repository entity. Reads go the other way through FromEntityToViewModel and one of two sort
 * pipelines. Every path that changes the local store recalculates the favorites badge, and single
 * add or remove calls publish a FavoriteStateChanged event on the shared event hub. The last
 * chosen sort order is kept in a deposit row so it survives between calls.
 */
#region Usings

using BRIRIBEX.Web.NativeApi.Models.Messages;
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails.Highlights;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.SearchResults;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.Data.Models.Search.ItineraryFavoriting;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Mappers;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Entities.Cache;
using Dormevel.Mobile.Core.DAL.Entities.FavoriteItinerary;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Extentions;
using Dormevel.Mobile.Core.Utils.Formatters;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

#endregion


namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    public sealed class ItineraryFavoritesManager : BaseItineraryManager, IItineraryFavoritesManager
    {
        /// <summary>
        /// Guard flag for RetrieveAll, holding 0 when idle and 1 while a full sync runs; it is only
        /// read and written through Interlocked so concurrent callers see one consistent value.
        /// </summary>
        private int _syncInProgress;

        private readonly IItineraryFavoritingService _favoritingService;
        private readonly IFavoriteItineraryRepository _favoriteRepository;
        private readonly ICacheRepository<FavoriteItineraryDetailsCacheEntity, FavoriteAirItineraryResponseBase> _cacheRepository;
        private readonly IBadgeManager _badgeManager;
        private readonly IItemsViewer _itemsViewer;
        private readonly IRepository<DepositEntity> _depositRepository;
        private readonly IConnectionCheckUtil _reachability;
        private readonly ITicketingDateProvider _ticketingDateProvider;

        protected override string Caller => nameof(ItineraryFavoritesManager);

        public bool TutorialShownAndSkipped { get; set; }

        public ItineraryFavoritesManager
        (
            IItineraryFavoritingService favoritingService,
            IFavoriteItineraryRepository repository,
            ICacheRepository<FavoriteItineraryDetailsCacheEntity, FavoriteAirItineraryResponseBase> cacheRepository,
            IBadgeManager badgeManager,
            IItemsViewer itemsViewer,
            IRepository<DepositEntity> depositRepository,
            IConnectionCheckUtil connectionCheckUtil,
            IAuxiliarySearchResultDataManager auxiliaryDataManager,
            IEventAggregator eventAggregator,
            ILogger logger,
            ITicketingDateProvider ticketingDateProvider) : base(auxiliaryDataManager, eventAggregator, logger)
        {
            _favoritingService = favoritingService;
            _favoriteRepository = repository;
            _cacheRepository = cacheRepository;
            _badgeManager = badgeManager;
            _itemsViewer = itemsViewer;
            _depositRepository = depositRepository;
            _reachability = connectionCheckUtil;
            _ticketingDateProvider = ticketingDateProvider;
        }


        public async Task RetrieveAll(RequestPriority requestPriority)
        {
            // Atomically sets the flag and inspects the old value. A second caller that arrives
            // while a sync is running returns at once without waiting for the first, so its caller
            // cannot assume fresh data on return.
            if (1 == Interlocked.Exchange(ref _syncInProgress, 1))
            {
                return;
            }
            try
            {
                // No signatures are passed, so the request asks for all favorites; if this throws,
                // nothing local has been touched yet and the finally block still clears the flag.
                List<ItineraryFavoriteTransitionModel> mapped = await DownloadAndMap(requestPriority).ConfigureAwait(false);
                // The whole details cache is dropped on every full sync, not just the entries of
                // removed favorites.
                _cacheRepository.Delete();
                // One snapshot of the local rows is read before the three reconciliation steps, so
                // removal, update and insertion all compare the downloaded list against the same
                // starting set.
                var allEnts = _favoriteRepository.All();
                RemoveLocalIfNeeded<string, FavoriteItineraryEntity, ItineraryFavoriteTransitionModel>(mapped, allEnts, _favoriteRepository);
                UpdateLocal<string, FavoriteItineraryEntity, ItineraryFavoriteTransitionModel>(mapped,
                    allEnts,
                    _favoriteRepository,
                    (ItineraryFavoriteTransitionModel nDto, FavoriteItineraryEntity ent) => FromTransitionVmToEnt(ent, nDto));
                InsertNew(mapped,
                    allEnts,
                    _favoriteRepository,
                    (ItineraryFavoriteTransitionModel aDto) => FromTransitionVmToEnt(new FavoriteItineraryEntity(), aDto));
                // Runs after the inserts, so rows written by this sync are also subject to the
                // purge before the badge is recounted.
                _favoriteRepository.ClearOutdatedData();
                RefreshBadgeCount();
            }
            finally
            {
                Interlocked.Exchange(ref _syncInProgress, 0);
            }
        }

        public List<ItineraryFavoriteCardViewModel> GetAll(FavoritesSortingKind sortingKind)
        {
            // Purging before the read keeps outdated rows out of both the sorted list and the
            // expiry flags below.
            _favoriteRepository.ClearOutdatedData();

            var result = new List<ItineraryFavoriteCardViewModel>();
            var ents = _favoriteRepository.All();
            if (ents == null || !ents.Any())
            {
                return result;
            }

            // Lazy projection: each entity is deserialized into a fresh view model only when the
            // sort pipeline enumerates it in the foreach below.
            var mapped = ents.Select(ent => FromEntityToViewModel(ent, new ItineraryFavoriteViewModel()));

            IEnumerable<ItineraryFavoriteViewModel> mappedOrdered;
            if (sortingKind == FavoritesSortingKind.Departure)
            {
                mappedOrdered = SortByDeparture(mapped);
            }
            else if (sortingKind == FavoritesSortingKind.LastSearch)
            {
                mappedOrdered = SortByDatePosted(mapped);
            }
            else
            {
                // Thrown before SaveLastSortingKind, so an unsupported kind is never persisted.
                throw new ArgumentException($"{sortingKind} is not supported");
            }
            SaveLastSortingKind(sortingKind);


            // Only the calendar date of the earliest allowed departure is kept, so expiry below is
            // decided per day and not per hour.
            var ticketingDate = _ticketingDateProvider.GetEarliestDepartureDate().Date;
            // Previous card's route and dates; starting from null and an empty array makes the
            // first card with a non-null route show both its route and its dates.
            string itnyRoute = null;
            DateTime[] itnyDates = Array.Empty<DateTime>();
            foreach (var m in mappedOrdered)
            {
                var currItnyDates = m.Legs.Select(l => l.DepartureDateTime).ToArray();
                string datesTitle = DateFormatter.GetDatesTitle(false, 5, currItnyDates);
                // Route headers are shown only where the route text changes from the card above,
                // compared case-insensitively, so consecutive cards of one route share one header.
                bool isNewRoute = !string.Equals(itnyRoute, m.RouteText, StringComparison.OrdinalIgnoreCase);
                result.Add(new ItineraryFavoriteCardViewModel
                {
                    DatesText = datesTitle,
                    DirectionsVisible = isNewRoute,
                    DatesVisible = isNewRoute || !DatesSetEqual(currItnyDates, itnyDates),
                    ItineraryViewModel = m
                });
                itnyRoute = m.RouteText;
                itnyDates = currItnyDates;
                // Set after the card is built, which still works because the card holds this same
                // view model instance. An itinerary counts as expired when its first departure day
                // is before the ticketing date.
                m.IsExpired = currItnyDates[0].Date < ticketingDate;
            }
            return result;
        }

        public ItineraryFavoriteViewModel GetItinerary(string signature)
        {
            // Signature matching is case-insensitive here; a missing signature yields null instead
            // of throwing.
            var ent = _favoriteRepository.FirstOrDefault(x => string.Equals(x.Signature, signature, StringComparison.OrdinalIgnoreCase));
            if (ent == null)
            {
                return null;
            }
            return FromEntityToViewModel(ent, new ItineraryFavoriteViewModel());
        }

        public async Task SetItemsViewed()
        {
            try
            {
                await _itemsViewer.SetItemsViewed(_favoriteRepository, BadgeType.ItineraryFavorites).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so callers never see an exception from
                // marking items viewed.
                Logger.Error(Caller, ex.Message, ex);
            }
        }

        /// <summary>
        /// Marks the itinerary specified by signature as a favorite.
        /// </summary>
        /// <param name="cacheKey">The key to the cache enty which holds the details of the search.</param>
        /// <param name="currentItnyId">Identifies the itinerary being favorited in the collection of itineraries in the found in the cache at the cache key.</param>
        /// <param name="signature">This number is a unique identifier of an itinerary.</param>
        public async Task<bool> MarkAsFavorite(string cacheKey, string currentItnyId, string signature)
        {
            // Awaited before any request is built, so no favoriting call is made when this check
            // fails.
            await _reachability.CheckIsApiReachableWithException(AppStrings.Error_App_Api_IsNotReachable).ConfigureAwait(false);

            var favRequest = new FavoriteItineraryAddNativeApiRequest(cacheKey, currentItnyId);
            // The server adds the favorite from the cached search and the itinerary's id within
            // it; the signature is used only for the local refresh and the event.
            bool successfullyAdded = await _favoritingService.FavoriteItinerary(favRequest, RequestPriority.UserInitiated)
                .ConfigureAwait(false);
            if (successfullyAdded)
            {
                // Downloads just this one favorite into the local store. DownloadFavorites logs
                // its own errors instead of throwing, so this method can return true even when the
                // local copy was not refreshed.
                await DownloadFavorites(new List<string> {signature}).ConfigureAwait(false);
                EventHub.Publish(new FavoriteStateChanged(signature, true));
            }
            return successfullyAdded;
        }

        public async Task<bool> MarkAsUnfavorite(string signature)
        {
            await _reachability.CheckIsApiReachableWithException(AppStrings.Error_App_Api_IsNotReachable).ConfigureAwait(false);

            var req = new FavoriteItineraryDeleteNativeApiRequest(signature);
            var wasRemoved = await _favoritingService.DeleteFavoriteItinerary(req, RequestPriority.UserInitiated).ConfigureAwait(false);
            if (wasRemoved)
            {
                // Local rows are matched with exact, case-sensitive equality here, unlike the
                // case-insensitive lookups in GetItinerary and GetIsFavorite.
                _favoriteRepository.DeleteWhere(x => x.Signature == signature);
                // The cached details are keyed by the itinerary signature, so that entry is
                // removed along with the row.
                _cacheRepository.RemoveByCacheId(signature);
                RefreshBadgeCount();
                EventHub.Publish(new FavoriteStateChanged(signature, false));
            }
            return wasRemoved;
        }

        public async Task<bool> MarkGroupAsUnfavorite(string searchSignature)
        {
            // The signatures sent to the server come from the local store, grouped by the search
            // signature they were found under.
            var request = new FavoriteItineraryListDeleteNativeApiRequest
            {
                ItinerarySignatures = _favoriteRepository.GetSignatures(searchSignature)
            };
            // Unlike the single-item calls, no reachability check runs first and no
            // FavoriteStateChanged event is published on success.
            var wasRemoved = await _favoritingService.DeleteFavoriteItineraries(request, RequestPriority.UserInitiated).ConfigureAwait(false);
            if (wasRemoved)
            {
                // Rows are deleted by search signature, then each cache entry is removed using the
                // signature list that was sent in the request.
                _favoriteRepository.DeleteWhere(x => x.SearchSignature == searchSignature);
                foreach (string signature in request.ItinerarySignatures)
                {
                    _cacheRepository.RemoveByCacheId(signature);
                }
                RefreshBadgeCount();
            }
            return wasRemoved;
        }

        /// <summary>
        /// Determines whether the itinerary at the specified signature is stored as a favorite.
        /// </summary>
        /// <param name="signature">This number is a unique identifier of an itinerary.</param>
        public bool GetIsFavorite(string signature)
        {
            // Answers from the local store only, with no network call; it is accurate only after a
            // sync or download has filled the store.
            var exists = _favoriteRepository.Any(x => string.Equals(x.Signature, signature, StringComparison.OrdinalIgnoreCase));
            return exists;
        }

        /// <summary>
        /// Downloads favorites with provided signatures. If the signatures parameter is NULL, all favorites will be downloaded.
        /// </summary>
        public Task DownloadFavorites(IList<string> signatures)
        {
            // The work runs on the thread pool, and every exception is caught and logged inside
            // it, so the returned task does not fault on download or storage errors.
            return Task.Run(async () =>
            {
                try
                {
                    var mapped = await DownloadAndMap(RequestPriority.UserInitiated, signatures).ConfigureAwait(false);
                    // An empty download returns early and skips the badge refresh.
                    if(mapped.Count == 0) return;
                    // Upserts each downloaded favorite by case-insensitive signature. Local rows
                    // that are missing from the download are kept, unlike in RetrieveAll.
                    foreach (var favItny in mapped)
                    {
                        var existingEnt = _favoriteRepository.FirstOrDefault(x => string.Equals(x.Signature, favItny.Signature, StringComparison.OrdinalIgnoreCase));
                        if (existingEnt == null)
                        {
                            _favoriteRepository.Insert(FromTransitionVmToEnt(new FavoriteItineraryEntity(), favItny));
                        }
                        else
                        {
                            _favoriteRepository.Update(FromTransitionVmToEnt(existingEnt, favItny));
                        }
                    }
                    RefreshBadgeCount();
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(DownloadFavorites), ex.Message, ex);
                }
            });
        }

        public FavoritesSortingKind GetLastSortingKind()
        {
            try
            {
                // The sort order lives in a single deposit row identified by its label, and its
                // Data holds the serialized enum.
                var deposit = _depositRepository.FirstOrDefault(rd => rd.Label.Equals(GlobalConstants.DepositLabel.FavoritesLastSortingKind));
                if (deposit != null)
                {
                    return BaseEntity.Deserialize<FavoritesSortingKind>(deposit.Data);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(nameof(GetLastSortingKind), ex.Message, ex);
            }
            // Used both when no deposit row exists and when reading or deserializing it fails.
            return FavoritesSortingKind.LastSearch;
        }

        /// <summary>
        /// Upserts the deposit row, creating it with both timestamps on first use and refreshing
        /// Data and UpdateDateUtc after that. Failures are only logged, so a failed save never
        /// interrupts GetAll.
        /// </summary>
        private void SaveLastSortingKind(FavoritesSortingKind sortingKind)
        {
            try
            {
                var deposit = _depositRepository.FirstOrDefault(rd => rd.Label.Equals(GlobalConstants.DepositLabel.FavoritesLastSortingKind));
                if (deposit == null)
                {
                    deposit = new DepositEntity
                    {
                        CreateDateUtc = DateTime.UtcNow,
                        UpdateDateUtc = DateTime.UtcNow,
                        Label = GlobalConstants.DepositLabel.FavoritesLastSortingKind,
                        Data = BaseEntity.Serialize(sortingKind)
                    };
                    _depositRepository.Insert(deposit);
                    Logger.Debug(nameof(SaveLastSortingKind), "Sorting kind has been inserted");
                }
                else
                {
                    deposit.Data = BaseEntity.Serialize(sortingKind);
                    deposit.UpdateDateUtc = DateTime.UtcNow;
                    _depositRepository.Update(deposit);
                    Logger.Debug(nameof(SaveLastSortingKind), "Sorting kind has been updated");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(nameof(SaveLastSortingKind), ex.Message, ex);
            }
        }

        /// <summary>
        /// Groups by route, sorts each route group by DatePosted with the posted-date comparer, and
        /// orders the routes by the first item of each sorted group. Inside each route, itineraries
        /// with the same set of departure days are grouped together using the date comparer as the
        /// equality test. Those day groups are ordered by their first DatePosted, and everything is
        /// then flattened back into one sequence.
        /// </summary>
        private static IEnumerable<ItineraryFavoriteViewModel> SortByDatePosted(IEnumerable<ItineraryFavoriteViewModel> mapped)
        {
            var datePostedComparer = new FavoriteDatePostedComparer();
            var datesComparer = new FavoriteDateComparer();
            return mapped
                .GroupBy(m => m.RouteText)
                .Select(ordGr => ordGr.OrderBy(m => m.DatePosted, datePostedComparer).ToArray())
                .OrderBy(routeGroup => routeGroup.First().DatePosted, datePostedComparer)
                .SelectMany(x => x
                    .GroupBy(o => o.Legs.Select(d => d.DepartureDateTime.Date).ToArray(), datesComparer)
                    .Select(datesGroup => datesGroup.OrderBy(m => m.DatePosted, datePostedComparer))
                    .OrderBy(datesGroup => datesGroup.First().DatePosted, datePostedComparer))
                .SelectMany(x => x);
        }

        /// <summary>
        /// Groups by route and sorts each group by full departure date-times, then orders the
        /// routes by the first item of that time-sorted group. Each route is then re-sorted by
        /// departure days only, with price per adult breaking ties. Because OrderBy is stable,
        /// items with equal days and price keep their time order.
        /// </summary>
        private static IEnumerable<ItineraryFavoriteViewModel> SortByDeparture(IEnumerable<ItineraryFavoriteViewModel> mapped)
        {
            var comparer = new FavoriteDateComparer();
            return mapped.GroupBy(m => m.RouteText)
                .Select(ordGr => ordGr.OrderBy(m => m.Legs.Select(d => d.DepartureDateTime).ToArray(), comparer))
                .OrderBy(routeGroup => routeGroup.First().Legs.Select(d => d.DepartureDateTime).ToArray(), comparer)
                .SelectMany(s => s.OrderBy(d=> d.Legs.Select(a=>a.DepartureDateTime.Date).ToArray(), comparer)
                    .ThenBy(p => p.PricePerAdult));
        }

        /// <summary>
        /// Mutates and returns the entity it is given, so it serves both inserts (a new entity) and
        /// updates (an existing one).
        /// </summary>
        private static FavoriteItineraryEntity FromTransitionVmToEnt(FavoriteItineraryEntity entity, ItineraryFavoriteTransitionModel mappedItny)
        {
            entity.Amenities = BaseEntity.Serialize(mappedItny.Amenities);
            entity.CheckMarkVisible = mappedItny.CheckMarkVisible;
            entity.HasHighlights = mappedItny.HasHighlights;
            entity.HeaderColor = mappedItny.HeaderColor;
            // When HasHighlights is false, the Highlights field is not touched, so a reused entity
            // keeps whatever highlights text it already held.
            if (entity.HasHighlights)
            {
                entity.Highlights = BaseEntity.Serialize(mappedItny.Highlights);
            }
            entity.IsDefaultHeader = mappedItny.IsDefaultHeader;
            entity.Legs = BaseEntity.Serialize(mappedItny.LegsData);
            entity.Signature = mappedItny.Signature;
            entity.SearchSignature = mappedItny.SearchSignature;
            entity.Title = mappedItny.Title;
            entity.TitleTextColor = mappedItny.TitleTextColor;

            entity.ItineraryType = mappedItny.ItineraryType;
            entity.RouteText = mappedItny.RouteText;
            entity.DatePosted = mappedItny.DatePosted;
            entity.PricePerAdult = mappedItny.PassengerPrice.AmountValue;
            entity.Currency = mappedItny.PassengerPrice.Currency;
            entity.ShowTotalPrice = mappedItny.ShowTotalPrice;
            entity.TotalPriceAmount = mappedItny.TotalPriceAmount;
            var first = mappedItny.LegsData.FirstOrDefault();
            if (first != null)
            {
                // The expiry moment is the day after the first departure, once that departure is
                // shifted back by the departure location's offset. For example, a departure at 10
                // Jun 01:30 with an offset of 3 becomes 9 Jun 22:30, giving 10 Jun 00:00. With no
                // legs, TimeToDie keeps its previous value.
                entity.TimeToDie = first.DepartureDateTime
                    .AddHours(-mappedItny.DepartureTimeOffsetHours)
                    .Date
                    .AddDays(1);
            }
            return entity;
        }

        private static ItineraryFavoriteViewModel FromEntityToViewModel(
            FavoriteItineraryEntity entity, 
            ItineraryFavoriteViewModel viewModel)
        {
            // Nested view models are initialized right after deserialization, so they are ready
            // before the list is shown.
            viewModel.Amenities = BaseEntity.Deserialize<LegAmenitiesViewModel>(entity.Amenities);
            viewModel.Amenities.InitProperties();
            viewModel.CheckMarkVisible = entity.CheckMarkVisible;
            viewModel.HasHighlights = entity.HasHighlights;
            viewModel.HeaderColor = entity.HeaderColor;
            if (viewModel.HasHighlights)
            {
                viewModel.Highlights = BaseEntity.Deserialize<List<HighlightViewModel>>(entity.Highlights);
            }
            viewModel.IsDefaultHeader = entity.IsDefaultHeader;
            viewModel.Legs = BaseEntity.Deserialize<List<ItineraryLegViewModel>>(entity.Legs);
            viewModel.Legs.ForEach(l => l.InitProperties());
            viewModel.Signature = entity.Signature;
            viewModel.SearchSignature = entity.SearchSignature;
            viewModel.Title = entity.Title;
            viewModel.TitleTextColor = entity.TitleTextColor;

            viewModel.ItineraryType = entity.ItineraryType;
            viewModel.RouteText = entity.RouteText;
            // Every item read from this store is by definition a favorite, so the flag and the
            // button are always on.
            viewModel.IsFavorite = true;
            viewModel.FavoriteButtonVisible = true;
            // An item counts as viewed once any view date has been stored for it.
            viewModel.IsViewed = entity.ViewDateUtc != default;
            viewModel.DatePosted = entity.DatePosted;
            viewModel.PricePerAdult = entity.PricePerAdult;
            // A price of zero or less is shown as an empty string, not as a zero amount.
            viewModel.PriceFormatted = entity.PricePerAdult > decimal.Zero ?
                entity.PricePerAdult.ToMoneyString(entity.Currency, true, true) :
                string.Empty;
            viewModel.ShowTotalPrice = entity.ShowTotalPrice;
            // The total price text is set only when it should be shown and is positive; otherwise
            // it keeps the default of the fresh view model.
            if (viewModel.ShowTotalPrice && entity.TotalPriceAmount > decimal.Zero)
            {
                viewModel.TotalPriceFormatted = entity.TotalPriceAmount.ToMoneyString(entity.Currency, true, true);
            }
            return viewModel;
        }

        private static void InitFavoriteItny(
            ItineraryFavoriteTransitionModel itny, 
            Dictionary<string, ICityLocation> locations)
        {
            // Initializes properties first, then sets the departure offset and route text. Each
            // early return leaves the remaining fields unset: with no legs or an unknown first
            // departure location, both the offset and the route stay at their initialized values.
            itny.InitProperties();
            var legs = itny.LegsData;
            if (legs.Count == 0) return;
            if (!locations.TryGetValue(legs[0].DepartureLocationId, out var departureLoc)) return;

            itny.DepartureTimeOffsetHours = departureLoc.TimeOffsetHours;
            // One- and two-leg trips get short forms: one leg becomes "A" plus an arrow plus "B",
            // and two legs that go back from B's metro to A's metro become "A", the round-trip
            // arrows and "B". Any other shape falls through to GetRouteTitle.
            if (legs.Count < 3)
            {
                if (!locations.TryGetValue(legs[0].ArrivalLocationId, out var arrivalLoc)) return;
                if (legs.Count == 1)
                {
                    itny.RouteText = departureLoc.MetroName + GlobalConstants.Symbol.LegArrow + arrivalLoc.MetroName;
                    return;
                }
                //two
                if (!locations.TryGetValue(legs[1].DepartureLocationId, out var depLocOne)) return;
                if (!locations.TryGetValue(legs[1].ArrivalLocationId, out var arrLocOne)) return;
                if(string.Equals(departureLoc.MetroName, arrLocOne.MetroName, StringComparison.OrdinalIgnoreCase) 
                    && string.Equals(arrivalLoc.MetroName, depLocOne.MetroName, StringComparison.OrdinalIgnoreCase))
                {
                    itny.RouteText = departureLoc.MetroName + GlobalConstants.Symbol.RoundTripArrows + arrivalLoc.MetroName;
                    return;
                }
                itny.RouteText = GetRouteTitle(legs, locations);
            }
            else
            {
                itny.RouteText = GetRouteTitle(legs, locations);
            }
        }

        /// <summary>
        /// Builds a hyphen-separated metro chain and lists a gap where the next leg departs from a
        /// different metro than the last arrival. For example, Paris→Rome, Rome→Milan, Venice→Paris
        /// gives "Paris - Rome - Milan, Venice - Paris". Any leg whose location is unknown makes
        /// the whole title empty.
        /// </summary>
        private static string GetRouteTitle(List<ItineraryLegViewModel> legs, Dictionary<string, ICityLocation> locations)
        {
            var sb = new StringBuilder();            
            string prevDest = null;
            for (int i = 0; i < legs.Count; i++)
            {
                var leg = legs[i];
                if(!locations.TryGetValue(leg.DepartureLocationId, out var departureLoc)) return string.Empty;
                if(!locations.TryGetValue(leg.ArrivalLocationId, out var arrivalLoc)) return string.Empty;

                // The departure metro is written only for the first leg; later legs add their
                // departure relative to the previous arrival.
                if (prevDest == null)
                {
                    sb.Append(departureLoc.MetroName);                    
                }
                else
                {
                    if (string.Equals(prevDest, departureLoc.MetroName, StringComparison.OrdinalIgnoreCase))
                    {                        
                        sb.AppendFormat(" - {0}", departureLoc.MetroName);
                    }
                    else
                    {                        
                        sb.AppendFormat(" - {0}, {1}", prevDest, departureLoc.MetroName);
                    }
                }
                //tail
                if (i == legs.Count - 1)
                {                    
                    sb.AppendFormat(" - {0}", arrivalLoc.MetroName);
                }                
                prevDest = arrivalLoc.MetroName;
            }
            return sb.ToString();
        }

        private async Task<List<ItineraryFavoriteTransitionModel>> DownloadAndMap(
            RequestPriority requestPriority,
            IList<string> signatures = null)
        {
            // A null signatures list asks the service for all favorites; otherwise only the listed
            // ones are requested.
            var rawModel = await _favoritingService.GetFavoriteItineraries(
                new FavoriteItineraryListNativeApiRequest { ItinerarySignatures = signatures }, requestPriority)
                .ConfigureAwait(false);

            // Locations are looked up once for every city id in the downloaded legs and indexed by
            // location id, so InitFavoriteItny can resolve each leg without further calls.
            var cityNameIds = GetCityNameIds(rawModel.FavoriteItineraries?.Legs);
            var dictLocations = (await _additionalDataManager.GetCityLocations(cityNameIds).ConfigureAwait(false))
                .ToDictionary(k => k.LocationId, v => v);
            var mapped = ItineraryFavoriteMapper.MapTripData(rawModel.FavoriteItineraries);
            mapped.ForEach(mpdVm => InitFavoriteItny(mpdVm, dictLocations));
            return mapped;
        }

        /// <summary>
        /// Sets the badge to the number of stored favorites not yet viewed, so it must run after
        /// any insert or delete for the badge to match the store.
        /// </summary>
        private void RefreshBadgeCount()
        {
            int count = _favoriteRepository.GetNotViewedItemsCount();
            _badgeManager.SetBadgeCount(BadgeType.ItineraryFavorites, count);
        }

        /// <summary>
        /// Compares two departure arrays position by position using the calendar date only. Arrays
        /// of different lengths are never equal, while [1 Jun 08:00] and [1 Jun 23:00] are equal.
        /// </summary>
        internal static bool DatesSetEqual(DateTime[] x, DateTime[] y)
        {
            if (x.Length != y.Length)
            {
                return false;
            }
            for (int i = 0; i < x.Length; i++)
            {
                if (x[i].Date != y[i].Date)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
