/*
 * Picks stored shared trips that are due for a refresh, fetches their current models from the
 * shared trip service in one batch, and hands each response to the shared trip manager.
 * GetItemsForUpdate decides which trips are due from the time since each trip's UpdateDateUtc and
 * how near its sectors are to departure or arrival, and GetUpdateParams turns those trips into a
 * key list. ProceedUpdateWithParams fetches that list and applies each model, raising a started
 * and a finished event per returned model. When push notifications are on, the stored trip and a
 * copy mapped from the response go to the notification manager before the manager's update.
 * PostUpdateProcessing walks every stored trip and saves those that MarkSharedIfOutdated reports
 * as changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BRIRIBEX.Web.ApiMessaging.Messages;
using BRIRIBEX.Web.Models.Flights;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.SharedTrip.Mappers;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Model;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Updaters.Contracts;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using Dormevel.Mobile.Core.BL.Notifications.Contracts;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extension;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.SL.Exceptions;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters
{
    public sealed class SharedTripUpdater : BaseUpdater, IPostProcessable
    {
        private readonly IRepository<SharedTripEntity> _sharedTripRepository;
        private readonly ISharedTripManager _sharedTripManager;
        private readonly ISharedTripService _sharedTripService;
        private readonly INotificationManager _notificationManager;
         
        protected override string Caller => "SharedTripUpdater";

        public SharedTripUpdater(
            UpdateType updateType,
            IUpdaterDeposit updaterDeposit,
            IAppSettingsManager settingsManager,
            IRepository<SharedTripEntity> sharedTripRepository,
            ISharedTripManager sharedTripManager,
            ISharedTripService sharedTripService,
            INotificationManager notificationManager,
            ILogger logger)
            : base(updateType, updaterDeposit, settingsManager, logger)
        {
            _sharedTripRepository = sharedTripRepository;
            _sharedTripManager = sharedTripManager;
            _sharedTripService = sharedTripService;
            _notificationManager = notificationManager;
        }

        protected override BaseUpdateItem GetUpdateParams()
        {
            var methodName = $"{Caller}.GetUpdateParams()";
            try
            {
                var trips2Update = GetItemsForUpdate().ToArray();

                if (!trips2Update.Any())
                {
                    Logger.Debug(methodName, "No Shared Trips for Update");
                    // Null, not an empty params object, is returned when nothing is due;
                    // ProceedUpdateWithParams answers a null argument by raising a failed
                    // SharedTrip finished event.
                    return null;
                }

                var updateParams = new SharedTripUpdateParams();

                foreach (var trip in trips2Update)
                {
                    // A trip that failed before is not requested in this pass. It is stamped as a
                    // failed update now and its counter is cleared, which restarts its interval in
                    // GetItemsForUpdate because that measures from UpdateDateUtc. If every due
                    // trip had failures, the returned params carry an empty KeyList rather than
                    // null.
                    if (trip.FailUpdateCount > 0)
                    {
                        trip.UpdateDateUtc = DateTime.UtcNow;
                        trip.UpdateResult = UpdateResult.Fail;
                        trip.FailUpdateCount = 0;
                        _sharedTripRepository.Update(trip);
                        continue;
                    }
                    Logger.Debug(methodName, $"Shared Key for Update: {trip.Key}");
                    updateParams.KeyList.Add(trip.Key);
                }
                Logger.Debug(methodName, "No Shared Trips for Update");
                return updateParams;
            }
            catch (Exception e)
            {
                Logger.Error(methodName, e.Message, e);
                return null;
            }
        }

        protected override BaseUpdateItem GetForceUpdateParams(object[] args)
        {
            // Only args[0] is used, turned into a key by ToString; null or empty args give params
            // with no keys.
            var updateParams = new SharedTripUpdateParams();
            if (args != null && args.Length > 0)
            {
                updateParams.KeyList.Add(args[0].ToString());
            }
            return updateParams;
        }

        protected override async Task ProceedUpdateWithParams(BaseUpdateItem updateParams, RequestPriority priority)
        {
            var methodName = $"{Caller}.ProceedUpdateWithParams";
            // Read once per run, so every item in the batch follows the same setting.
            var generateNotifications = IsPushNotificationsTurnedOn();
            var result = new SharedTripUpdateFinishedEventArgs(false, string.Empty, null);
            if (updateParams == null)
            {
                // A null argument ends the run with a failed finished event, passing true where
                // the other calls pass updateParams.RaiseEvents.
                RaiseUpdateFinished(true, new UpdateFinishedEventArgs(false, UpdateType.SharedTrip, null));
                return;
            }

            if (!(updateParams is SharedTripUpdateParams sharedTripUpdateParams))
            {
                // Params of another type raise the initial failed result, whose key is an empty
                // string.
                RaiseUpdateFinished(updateParams.RaiseEvents, result);
                return;
            }

            var anyException = false;
            // A failure fetching the batch is rethrown by GetSharedTripListByIds, so it leaves
            // this method before any per-item event is raised. The loop follows the returned
            // models by response.Key, so a requested key missing from the response gets no events.
            var responses = await GetSharedTripListByIds(sharedTripUpdateParams.KeyList, priority);
            foreach (var response in responses)
            {
                var updateItemKey = response.Key;
                RaiseUpdateStarted(updateParams.RaiseEvents, new SharedTripUpdateStartedEventArgs(updateItemKey));

                // A fresh result per item keeps one item's outcome from carrying into the next;
                // IsSuccess is whatever UpdateEntity returns.
                result = new SharedTripUpdateFinishedEventArgs(false, updateItemKey, null);
                try
                {
                    // Notifications run before UpdateEntity, so they compare against the trip as
                    // the manager returns it before this response is applied.
                    ProcessNotificationsIfNeeded(generateNotifications, updateItemKey, response);
                    result.IsSuccess = _sharedTripManager.UpdateEntity(updateItemKey, response);
                }
                catch (Exception e)
                {
                    Logger.Error($"{methodName}({updateItemKey})", e.Message, e);
                    // The failure is logged and recorded on this item's result but does not stop
                    // the loop, so later items are still applied.
                    result = new SharedTripUpdateFinishedEventArgs(false, updateItemKey, e);
                    anyException = true;
                }
                finally
                {
                    // Finished is raised for every returned item, whether it succeeded, returned
                    // false or threw.
                    RaiseUpdateFinished(updateParams.RaiseEvents, result);
                }
            }
            //Retry logic
            if (anyException)
            {
                // One exception after the whole batch signals that at least one item threw and
                // does not undo the items already applied; an item whose UpdateEntity returned
                // false does not trigger it.
                throw new DormevelException("Retry logic exception");
            }
        }

        public void PostUpdateProcessing()
        {
            var methodName = $"{Caller}.PostUpdateProcessing";
            Logger.Debug(methodName, "Start");

            var entities = _sharedTripRepository.All();

            foreach (var sharedTripEntity in entities)
            {
                // Only trips that MarkSharedIfOutdated reports as changed are written back, so
                // unchanged trips cost no repository update.
                if (_sharedTripManager.MarkSharedIfOutdated(sharedTripEntity))
                {
                    _sharedTripRepository.Update(sharedTripEntity);
                }
            }

            Logger.Debug(methodName, "End");
        }

        private void ProcessNotificationsIfNeeded(bool generateNotifications, string updateItemKey, SharedTripModel response)
        {
            if (!generateNotifications)
            {
                return;
            }

            var oldSharedTrip = _sharedTripManager.Get(updateItemKey);
            // The response is mapped onto the CloneJson result of the stored trip, and the
            // notification manager receives the stored trip and that mapped result as the old and
            // new states.
            var updatedSharedTrip = oldSharedTrip.CloneJson();
            updatedSharedTrip = SharedTripViewModelMapper.Map(updatedSharedTrip, response);

            _notificationManager.ProcessSharedTripsNotifications(oldSharedTrip, updatedSharedTrip);
        }

        private IEnumerable<SharedTripEntity> GetItemsForUpdate()
        {
            var result = new List<SharedTripEntity>();
            // Trips are ordered by FailUpdateCount, highest first, so previously failed trips come
            // first in the result and reach GetUpdateParams first.
            var sharedTrips = _sharedTripRepository.All().OrderByDescending(w => w.FailUpdateCount).ToArray();
            var firstBeforeDepSyncSpan = GlobalConstants.Update.SyncOrderBeforeDepatureSpan1;
            var secondBeforeDepSyncSpan = GlobalConstants.Update.SyncOrderBeforeDepatureSpan2;
            var halfAnHour = GlobalConstants.Update.SyncOrderBeforeArrival;
            var anHour = GlobalConstants.Update.SyncOrderAfterArrival;

            var fiveFiveSeconds = TimeSpan.FromSeconds(30);
            foreach (var sharedTrip in sharedTrips)
            {
                var currentTime = DateTime.UtcNow;
                // This adds 30 seconds to the elapsed time, so a trip last updated 10 minutes ago
                // is judged as 10 minutes 30 seconds old, and a trip up to 30 seconds short of a
                // threshold already passes it.
                var after = currentTime - sharedTrip.UpdateDateUtc + fiveFiveSeconds;
                // Below UpdateInterval a trip is never due; at or above SharedTripUpdateInterval
                // it is due regardless of flight times, without its stored view model being
                // deserialized.
                if (after < GlobalConstants.Update.UpdateInterval)
                {
                    continue;
                }
                if (after >= GlobalConstants.Update.SharedTripUpdateInterval)
                {
                    result.Add(sharedTrip);
                    continue;
                }
                // Between those bounds the decision depends on flight times, so the stored
                // SharedTrip string is deserialized to read its sectors.
                var sharedTripViewModel = BaseEntity.Deserialize<Dormevel.Mobile.Core.AL.ViewModels.Entities.
                    SharedTrip.SharedTripViewModel>(sharedTrip.SharedTrip);
                // Each later check applies only once enough time has passed for it, and the first
                // match adds the trip and moves on. Sectors come from the order's SectorsBest when
                // an order exists, otherwise from the single Sector, and null sectors are ignored.
                // Here a departure must be in the future and no further ahead than
                // firstBeforeDepSyncSpan.
                if (after >= GlobalConstants.Update.SyncIntervalForDeparture1)
                {
                    var infIt1 = (sharedTripViewModel.Order != null ? sharedTripViewModel.Order.Air.SectorsBest : new[]
                    {
                            sharedTripViewModel.Sector
                    }).Any(s => s != null &&
                        s.DepartureDateBestUtc - currentTime > TimeSpan.Zero &&
                        s.DepartureDateBestUtc - currentTime <= firstBeforeDepSyncSpan);

                    if (infIt1)
                    {
                        result.Add(sharedTrip);
                        continue;
                    }
                }
                // Same departure test, using the second elapsed threshold and the
                // secondBeforeDepSyncSpan window.
                if (after >= GlobalConstants.Update.SyncIntervalForDeparture2)
                {
                    var infIt2 = (sharedTripViewModel.Order != null ? sharedTripViewModel.Order.Air.SectorsBest : new[]
                    {
                            sharedTripViewModel.Sector
                    }).Any(s => s != null &&
                        s.DepartureDateBestUtc - currentTime > TimeSpan.Zero && s.DepartureDateBestUtc - currentTime <= secondBeforeDepSyncSpan);

                    if (infIt2)
                    {
                        result.Add(sharedTrip);
                        continue;
                    }
                }
                // The arrival must lie within halfAnHour ahead or within anHour behind now, and
                // the sector's ActualStatuses must not be Landed; the parentheses make the Landed
                // condition apply to both sides of the or. For example, at 12:00 an arrival at
                // 11:40 is 20 minutes past, which passes if anHour is at least 20 minutes and the
                // flight has not landed.
                if (after >= GlobalConstants.Update.SyncIntervalForArrival)
                {
                    var infItArr = (sharedTripViewModel.Order != null ? sharedTripViewModel.Order.Air.SectorsBest : new[]
                    {
                            sharedTripViewModel.Sector
                    }).Any(s => s != null && (s.ArrivalDateBestUtc - currentTime <= halfAnHour &&
                    //>0 means in future
                    s.ArrivalDateBestUtc - currentTime > TimeSpan.Zero ||
                    //<0 means in past
                    currentTime - s.ArrivalDateBestUtc <= anHour &&
                    currentTime - s.ArrivalDateBestUtc > TimeSpan.Zero) &&
                        !s.ActualStatuses.IsOneOf(FlightStatusTypeEnum.Landed));

                    if (infItArr)
                    {
                        result.Add(sharedTrip);
                    }
                }
            }
            Logger.Debug("SharedTripUpdater.GetItemsForUpdate()", $"{result.Count} Items for Update");
            return result;
        }

        private async Task<List<SharedTripModel>> GetSharedTripListByIds(List<string> ids, RequestPriority priority)
        {
            var result = new List<SharedTripModel>();
            try
            {
                // All keys go in one BatchRequest with past orders included; errors are logged and
                // rethrown, so the returned list only ever comes from a successful call.
                var models = await _sharedTripService.GetSharedTripModels(
                        priority,
                        new BatchRequest
                        {
                            Keys = ids,
                            IncludePastOrders = true
                        });
                result = models.ToList();
            }
            catch (Exception e)
            {
                Logger.Error($"{Caller}.GetSharedTripListByIds", e.Message, e);
                throw;
            }
            return result;
        }
    }
}
