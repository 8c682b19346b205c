/*
 * Keeps trips shared with the user in a local repository, each stored as a serialized
 * SharedTripViewModel under a key matched case-insensitively. The read methods deserialize every
 * stored row, drop cancelled trips and sort by departure. UpdateEntity merges a server
 * SharedTripModel into the stored view model, records whether the refresh succeeded, flags trips
 * whose near departures missed a refresh, saves, and asks the local notification manager to
 * recheck that key. The shared-trip badge changes by one on a new trip, on SetAsViewed and on
 * removing an unviewed trip, and RefreshBadgeCount recomputes it from scratch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BRIRIBEX.Web.ApiMessaging.Messages;
using BRIRIBEX.Web.Models.Flights;
using Dormevel.Mobile.Core.AL.Notifications.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Mappers;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.SharedTrip;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.SharedTrip.Mappers;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    public sealed class SharedTripManager : ISharedTripManager
    {
        private const string Caller = "SharedTripManager";

        private readonly IRepository<SharedTripEntity> _sharedTripRepository;
        private readonly ISharedTripService _sharedTripService;
        private readonly IBadgeManager _badgeManager;
        private readonly ILogger _logger;
        private ILocalNotificationManager _localNotificationManager;

        #region LazyLoad

        /// <summary>
        /// Resolved from App.IoCContainer on first access and cached in the field, so the
        /// constructor does not need this dependency.
        /// </summary>
        private ILocalNotificationManager LocalNotificationManager => _localNotificationManager ??= App.IoCContainer.Resolve<ILocalNotificationManager>();
        #endregion

        public SharedTripManager(IRepository<SharedTripEntity> sharedTripRepository, ISharedTripService sharedTripService, IBadgeManager badgeManager, ILogger logger)
        {
            _sharedTripRepository = sharedTripRepository;
            _sharedTripService = sharedTripService;
            _badgeManager = badgeManager;
            _logger = logger;
        }

        /// <summary>
        /// Skips rows with no serialized data. Keeps a trip with an Order unless the order is
        /// cancelled, and a trip without one only if its Sector exists and is not cancelled. Sorts
        /// by the first sector of the first leg of the best itinerary, or by the sector itself. Any
        /// exception, such as an order with no legs, is logged and gives an empty list.
        /// </summary>
        public IEnumerable<SharedTripViewModel> GetAll()
        {
            try
            {
                return _sharedTripRepository.Where(p => !string.IsNullOrEmpty(p.SharedTrip))
                    .Select(p => BaseEntity.Deserialize<SharedTripViewModel>(p.SharedTrip))
                    .Where(p => p.Order != null ? !p.Order.IsOrderCancelled() : p.Sector != null && !p.Sector.IsCancelled)
                    .OrderBy(p => p.Order != null ? p.Order.Air.AirItineraryBest.Legs.First().Sectors.First().DepartureDateBest : p.Sector.DepartureDateBest).ToArray();
            }
            catch (Exception e)
            {
                _logger.Error($"{Caller}.GetAll()", e.Message, e);
                return new List<SharedTripViewModel>();
            }
        }

        /// <summary>
        /// Unlike GetAll, this returns cancelled trips too. Lookup errors and deserialization
        /// errors are logged and give null, the same result as an unknown key.
        /// </summary>
        public SharedTripViewModel Get(string key)
        {
            if (string.IsNullOrEmpty(key))
                throw new ArgumentNullException("key");
            try
            {
                var trip = _sharedTripRepository.FirstOrDefault(m => m.Key.ToUpper() == key.ToUpper());
                return trip != null ? BaseEntity.Deserialize<SharedTripViewModel>(trip.SharedTrip) : null;
            }
            catch (Exception e)
            {
                _logger.Error($"{Caller}.Get()", e.Message, e);
                return null;
            }
        }
        
        /// <param name="allOrders">List of trip</param>
        public OrderResultModel<SharedTripViewModel> GetMostPriorityOrder(IEnumerable<SharedTripViewModel> allOrders)
        {
            if (allOrders == null)
                return null;

            var result = new List<OrderResultModel<SharedTripViewModel>>();
            // all results
            var allResults = allOrders.ToList();

            // add Canceled Order or Reserved Seat
            var cancelOrReservedSeatResults = allResults.Where(sp => sp.Sector != null).Select(so => new OrderResultModel<SharedTripViewModel>
            {
                Sector = so.Sector,
                SectorBest = so.Sector,
                Order = so
            });

            // add Orders 
            var orderResults = allResults
                    .Where(sp => sp.Sector == null && sp.Order != null && !sp.Order.IsOrderCancelled())
                    .SelectMany(order => OrderResultExtension.GetResultModelsWithDiffAndIndexes<SharedTripViewModel>(order));

            // add all
            result.AddRange(cancelOrReservedSeatResults);
            result.AddRange(orderResults);
            
            // final result
            var mostPriorityResult = result.GetMostPrioritySectorResult();
            if(mostPriorityResult == null)
                return null;

            // update placeCoverMetroId
            // for Air result only
            if (mostPriorityResult.Order.Order != null)
            {
                // LegNumber from the chosen result indexes Legs of the best itinerary. The metro
                // of that leg's arrival becomes the result's place.
                mostPriorityResult.PlacecoverMetroId = mostPriorityResult
                    .Order
                    .Order
                    .Air
                    .AirItineraryBest
                    .Legs[mostPriorityResult.LegNumber]
                    .ArrivalLocation
                    .MetroID;
            }
            else  // for canceled order or reserved seat
            {
                // A sector-based result is tied to no leg, so LegNumber is set to -1 and the metro
                // is taken from the sector's own arrival.
                mostPriorityResult.LegNumber = -1;
                mostPriorityResult
                    .PlacecoverMetroId = mostPriorityResult
                    .Sector
                    .ArrivalLocation
                    .MetroID;
            }

            return mostPriorityResult;
        }

        public void SetAsViewed(SharedTripViewModel sharedTrip)
        {
            // Returning early on an already viewed trip means the badge is lowered only once per
            // trip.
            if (sharedTrip.IsViewed)
                return;

            sharedTrip.IsViewed = true;
            Update(sharedTrip);
            _badgeManager.SetBadgeDiff(BadgeType.SharedTrip, -1);
        }

        /// <summary>
        /// Only rewrites a row that already exists. If no stored key matches, the call does nothing
        /// and inserts no row.
        /// </summary>
        public void Update(SharedTripViewModel sharedTrip)
        {
            _logger.Debug($"{Caller}.Update(sharedTrip)", string.Empty);
            if (sharedTrip == null)
            {
                _logger.Debug($"{Caller}.Update(shredTrip = null)", "sharedTrip is null. Throwing ArgumentNullException");
                throw new ArgumentNullException();
            }
            var tripEntity = _sharedTripRepository.FirstOrDefault(m => m.Key.ToUpper() == sharedTrip.Key.ToUpper());
            if (tripEntity == null)
                return;

            tripEntity.SharedTrip = BaseEntity.Serialize(sharedTrip);
            _sharedTripRepository.Update(tripEntity);
        }

        public bool UpdateEntity(string key, SharedTripModel sharedTrip)
        {
            _logger.Debug($"{Caller}.UpdateEntity(key = {key})", string.Empty);
            if (string.IsNullOrEmpty(key))
                throw new ArgumentNullException("key");

            var result = false;
            // This lookup is outside the try, so a failure here propagates without recording a
            // failed update.
            var tripEntity = _sharedTripRepository.FirstOrDefault(m => m.Key.ToUpper() == key.ToUpper());
            var isInsert = false;
            try
            {
                if (tripEntity != null)
                {
                    // Set when a stored row was found. In that case the finally block calls
                    // Update; otherwise it calls Insert.
                    isInsert = true;

                    if (sharedTrip != null)
                    {
                        var trip = new SharedTripViewModel();
                        // Map is applied to the stored view model, or to a fresh one when the row
                        // holds no data.
                        if (!string.IsNullOrEmpty(tripEntity.SharedTrip))
                            trip = BaseEntity.Deserialize<SharedTripViewModel>(tripEntity.SharedTrip);

                        var updatedTrip = trip.Map(sharedTrip);
                        // A successful refresh clears any outdated flag set by an earlier failed
                        // one.
                        updatedTrip.IsOutdated = false;
                        updatedTrip.OutdatedSectorVirtualId = string.Empty;

                        tripEntity.SharedTrip = BaseEntity.Serialize(updatedTrip);
                        result = true;
                    }
                }
                else
                {
                    if (sharedTrip != null)
                    {
                        tripEntity = new SharedTripEntity
                        {
                            Key = key,
                            CreateDateUtc = DateTime.UtcNow,
                            SharedTrip = BaseEntity.Serialize(new SharedTripViewModel().Map(sharedTrip))
                        };

                        result = true;
                    }
                }
            }
            finally
            {
                // With no stored row and no model, a placeholder row holding only the key and
                // dates is inserted, so the failure is still tracked.
                if (tripEntity == null)
                    tripEntity = new SharedTripEntity { Key = key, CreateDateUtc = DateTime.UtcNow };
                // A failure stores the update time one SharedTripUpdateInterval in the past. For
                // example, with a 15-minute interval, a failure is recorded as 15 minutes old.
                tripEntity.UpdateDateUtc = result ? DateTime.UtcNow : DateTime.UtcNow.Add(-GlobalConstants.Update.SharedTripUpdateInterval);
                // The failure counter resets to 0 on success and otherwise grows by one, e.g. 2
                // becomes 3.
                tripEntity.FailUpdateCount = result ? 0 : tripEntity.FailUpdateCount + 1;
                tripEntity.UpdateResult = result ? UpdateResult.Success : UpdateResult.Fail;

                _logger.Debug($"{Caller}.UpdateEntity(key = {key})", "Check whether order is Outdated");
                // UpdateResult has just been set to Fail here, so MarkAsOutdated flags any sector
                // inside a departure window. The returned bool is ignored, but SharedTrip may be
                // rewritten before the save below.
                if(result == false)
                    MarkSharedIfOutdated(tripEntity);

                if (isInsert)
                {
                    _sharedTripRepository.Update(tripEntity);
                }
                else
                {
                    _sharedTripRepository.Insert(tripEntity);

                    // Only a new row with real data raises the badge. A placeholder insert does
                    // not.
                    if(result)
                        _badgeManager.SetBadgeDiff(BadgeType.SharedTrip, 1);
                }

                // Notifications
                LocalNotificationManager.CheckParticularAirInfo(new[] { tripEntity.Key });
            }

            return result;
        }

        public async Task<bool> Remove(string key, RequestPriority priority)
        {
            _logger.Debug($"{Caller}.Remove(key = {key})", string.Empty);
            if (string.IsNullOrEmpty(key))
                throw new ArgumentNullException(nameof(key));

            // The server is asked first. If it refuses, the local row and the badge stay
            // untouched.
            var result = await _sharedTripService.RemoveSharedTrip(key, priority).ConfigureAwait(false);
            if (!result)
                return false;

            var entity = _sharedTripRepository.FirstOrDefault(p => p.Key.Equals(key, StringComparison.OrdinalIgnoreCase));
            // The row is deleted by Id, and the in-memory entity is then deserialized to decide on
            // the badge.
            _sharedTripRepository.Delete(entity.Id);
            var viewModel = BaseEntity.Deserialize<SharedTripViewModel>(entity.SharedTrip);
            // Matches SetAsViewed: only an unviewed trip still counts toward the badge.
            if (!viewModel.IsViewed)
                _badgeManager.SetBadgeDiff(BadgeType.SharedTrip, -1);

            return true;
        }

        public async Task<ShareTripResponse> ShareTrip(string orderId, int? legNumber, string phoneNumber, IEnumerable<string> emails)
        {
            _logger.Debug($"{Caller}.ShareTrip(orderId = {orderId}, legNumber = {legNumber})", string.Empty);
            // A null or empty orderId or a null email list throws ArgumentNullException. The leg
            // number and phone number are passed on without checks.
            if (string.IsNullOrEmpty(orderId) || emails == null)
            {
                _logger.Debug($"{Caller}.ShareTrip({orderId},emails = {emails?.Count()})", "orderId or emails list is null. Thorwing ArgumentNullException");
                throw new ArgumentNullException();
            }

            // A null list throws ArgumentNullException, while an empty list throws
            // DormevelException.
            if (!emails.Any())
            {
                _logger.Warning($"{Caller}.ShareTrip({orderId},emails empty)", "there is not any email. Thorwing DormevelException");
                throw new DormevelException();
            }

            // Always sent with UserInitiated priority, and the service response is returned as is.
            var shareTripResponse = await _sharedTripService.ShareTrip(orderId, legNumber, phoneNumber, emails, RequestPriority.UserInitiated).ConfigureAwait(false);
            return shareTripResponse;
        }

        public bool ToggleMuting(string key)
        {
            _logger.Debug($"{Caller}.ToggleMuting({key})", string.Empty);
            if (string.IsNullOrEmpty(key))
            {
                _logger.Debug($"{Caller}.ToggleMuting(key = null)", "key is null. Throwing ArgumentNullException");
                throw new ArgumentNullException();
            }

            // An unknown key makes Get return null, and the exception from using it is caught
            // here. So false comes back both then and for a trip that is now unmuted.
            try
            {
                var model = Get(key);
                model.IsMuted = !model.IsMuted;
                Update(model);
                return model.IsMuted;
            }
            catch (Exception e)
            {
                _logger.Debug($"{Caller}.ToggleMuting({key})", e.Message, e);
                return false;
            }
        }
        
        /// <summary>
        /// Returns false for a null entity or empty data. The change is made only to the entity in
        /// memory, so the caller must save it.
        /// </summary>
        public bool MarkSharedIfOutdated(SharedTripEntity tripEntity)
        {
            if (string.IsNullOrEmpty(tripEntity?.SharedTrip))
                return false;

            const string outdatedMarkerCallerName = Caller + ".MarkSharedIfOutdated()";

            try
            {
                _logger.Debug(outdatedMarkerCallerName, "Start");
                var tripModel = BaseEntity.Deserialize<SharedTripViewModel>(tripEntity.SharedTrip);

                // Window 2 is checked first. Because of the short-circuit ||, window 1 is checked
                // only if window 2 found nothing to flag.
                if (MarkAsOutdated(tripEntity, tripModel, GlobalConstants.Update.SyncOrderBeforeDepatureSpan2, GlobalConstants.Update.SyncIntervalForDeparture2) ||
                    MarkAsOutdated(tripEntity, tripModel, GlobalConstants.Update.SyncOrderBeforeDepatureSpan1, GlobalConstants.Update.SyncIntervalForDeparture1))
                {
                    tripEntity.SharedTrip = BaseEntity.Serialize(tripModel);
                    return true;
                }
            }
            catch (Exception e)
            {
                _logger.Error(outdatedMarkerCallerName, e.Message, e);
                return false;
            }

            return false;
        }

        /// <summary>
        /// Uses the same cancellation filter as GetAll and counts the unviewed trips. It sets an
        /// absolute count rather than a difference. Exceptions are not caught here.
        /// </summary>
        public void RefreshBadgeCount()
        {
            var count = _sharedTripRepository
                .All()
                .Where(p => !string.IsNullOrEmpty(p.SharedTrip))
                .Select(st => BaseEntity.Deserialize<SharedTripViewModel>(st.SharedTrip))
                .Where(p => p.Order != null ? !p.Order.IsOrderCancelled() : p.Sector != null && !p.Sector.IsCancelled)
                .Count(s => !s.IsViewed);

            _badgeManager.SetBadgeCount(BadgeType.SharedTrip, count);
        }

        #region PrivateMethods

        /// <summary>
        /// Flags the trip when a sector departs within sectorDepartsIn and either the last update
        /// failed or it is older than failedInterval. For example, with a 24h window and a 1h
        /// interval, a sector leaving in 5h and a successful update 2h ago mark the trip outdated.
        /// </summary>
        private bool MarkAsOutdated(SharedTripEntity tripEntity, SharedTripViewModel tripModel, TimeSpan sectorDepartsIn, TimeSpan failedInterval)
        {
            var sector = GetSectorByDeparture(tripModel, sectorDepartsIn);
            if (sector != null)
            {
                if (tripEntity.UpdateResult == UpdateResult.Fail || (DateTime.UtcNow - tripEntity.UpdateDateUtc) > failedInterval)
                {
                    tripModel.IsOutdated = true;
                    tripModel.OutdatedSectorVirtualId = sector.SectorVirtualId;
                    return true;
                }
            }
            return false;
        }

        private OrderAirItinerarySectorViewModel GetSectorByDeparture(SharedTripViewModel trip, TimeSpan departsIn)
        {
            if (trip == null)
                return null;

            // Candidates are the order's best sectors, or the single shared sector. Sectors
            // already departed (DepartureIn ≤ 0) or cancelled are skipped. For example, with
            // departsIn of 24h and sectors leaving in -1h, 3h and 30h, the 3h sector is returned.
            var sector = (trip.Order != null ? trip.Order.Air.SectorsBest : new[] { trip.Sector })
                    .Where(sec => !sec.IsCancelled)
                    .Select(sec => new { sec, departureIn = sec.DepartureIn })
                    .Where(a => a.departureIn > TimeSpan.Zero && a.departureIn <= departsIn)
                    .Select(a => a.sec)
                    .OrderBy(s => s.DepartureDateBestUtc)
                .FirstOrDefault();

            return sector;
        }

        #endregion
    }
}
