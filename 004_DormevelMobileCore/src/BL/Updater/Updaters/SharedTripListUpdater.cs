/*
 * Keeps the local list of shared trips in step with the server and records each sync attempt in a
 * DepositEntity found by SharedTripListEntityLabel. GetUpdateParams reads that record to decide
 * whether to run: a missing record yields a request flagged true, and an elapsed interval with no
 * prior failure yields one flagged false. ProceedUpdateWithParams then either loads full models or
 * syncs keys, and in its finally block stamps the record with success or failure. Both paths
 * delete local trips whose keys the server no longer returns, and GetStatus reads the same record.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.Notifications.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Model;
using Dormevel.Mobile.Core.BL.Updater.Updaters.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using AppSettingsManager = Dormevel.Mobile.Core.AL.Settings.Managers.Contracts.IAppSettingsManager;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters
{
    public class SharedTripListUpdater : BaseUpdater, ILoadingStatus
    {
        private readonly IRepository<DepositEntity>  _depositRepository;
        private readonly IRepository<SharedTripEntity> _sharedTripRepository;
        private readonly ISharedTripManager _sharedTripManager;
        private readonly ISharedTripService _sharedTripService;
        private ILocalNotificationManager _localNotificationManager;

        protected override string Caller => nameof(SharedTripListUpdater);

        /// <summary>
        /// Resolved from the IoC container on first use and cached in the field. Only
        /// RemoveUnusedSharedTrips needs it.
        /// </summary>
        private ILocalNotificationManager LocalNotificationManager => _localNotificationManager ??
                                                                      (_localNotificationManager =
                                                                          App.IoCContainer
                                                                              .Resolve<ILocalNotificationManager>());

        public SharedTripListUpdater(
            UpdateType updateType,
            IUpdaterDeposit updaterDeposit,
            AppSettingsManager settingsManager,
            IRepository<DepositEntity> depositRepository,
            IRepository<SharedTripEntity> sharedTripRepository,
            ISharedTripManager sharedTripManager,
            ISharedTripService sharedTripService,
            ILogger logger)
        : base(updateType, updaterDeposit, settingsManager, logger)
        {
            _depositRepository = depositRepository;
            _sharedTripRepository = sharedTripRepository;
            _sharedTripManager = sharedTripManager;
            _sharedTripService = sharedTripService;
        }

        /// <summary>
        /// Returns null when no work is due or when the check throws.
        /// </summary>
        protected override BaseUpdateItem GetUpdateParams()
        {
            var methodName = $"{Caller}.{nameof(GetUpdateParams)}()";
            try
            {
                Logger.Debug(methodName, "Check Shared Trip List");
                var entity = _depositRepository.FirstOrDefault(m =>
                    m.Label.Equals(GlobalConstants.DepositLabel.SharedTripListEntityLabel, StringComparison.OrdinalIgnoreCase));
                var result = true;
                if (entity == null)
                {
                    Logger.Debug(methodName, "Shared Trips List Need to Update");
                    // No record means no sync has been recorded, so the request carries true here,
                    // versus false for the interval-driven case below.
                    return new SharedTripListUpdateParams(result);
                }
                if (DateTime.UtcNow - entity.UpdateDateUtc > GlobalConstants.Update.SharedTripListUpdateInterval)
                {
                    // A failed run backdates UpdateDateUtc by a full interval, so the next check
                    // normally lands here, and instead of retrying it resets the record to now and
                    // reports up to date. Example: a failure at time T stores T minus I; a check
                    // at T plus one minute resets the stamp to that moment, so the next sync is
                    // requested only after T plus one minute plus I.
                    if (entity.FailUpdateCount > 0)
                    {
                        Logger.Debug(methodName, "Reset FailUpdateCount");
                        entity.UpdateDateUtc = DateTime.UtcNow;
                        entity.FailUpdateCount = 0;
                        _depositRepository.Update(entity);
                    }
                    else
                    {
                        Logger.Debug(methodName, "Shared Trip List Need to Update");
                        return new SharedTripListUpdateParams(false);
                    }
                }
                
                Logger.Debug(methodName, "Shared Trips List is Up to Date");
                return null;
            }
            catch (Exception ex)
            {
                Logger.Error(methodName, ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// The first argument, when present, must be a boxed bool. Null or empty args give false.
        /// </summary>
        protected override BaseUpdateItem GetForceUpdateParams(object[] args)
        {
            var forceAll = args != null && args.Length > 0 && (bool)args[0];
            return new SharedTripListUpdateParams(forceAll);
        }

        /// <summary>
        /// A null request reports finished with true as the events flag and a failed result. A
        /// request of another type reports finished without any fetch. Any exception is logged,
        /// stored in the finished result and rethrown after the finally block has recorded the
        /// failure.
        /// </summary>
        protected override async Task ProceedUpdateWithParams(BaseUpdateItem updateParams, RequestPriority priority)
        {
            var methodName = $"{Caller}.{nameof(ProceedUpdateWithParams)}()";
            var result = new SharedTripListUpdateFinishedEventArgs(false);
            Logger.Debug(methodName, "Start Update Shared Trip List");
            if (updateParams == null)
            {
                RaiseUpdateFinished(true, result);
                return;
            }
            if (!(updateParams is SharedTripListUpdateParams sharedTripUpdateParams))
            {
                RaiseUpdateFinished(updateParams.RaiseEvents, result);
                return;
            }

            RaiseUpdateStarted(updateParams.RaiseEvents, new SharedTripListUpdateStartedEventArgs());

            try
            {
                if (sharedTripUpdateParams.IsLoadModels)
                {
                    Logger.Debug(methodName, "Update Shared Trip Models");
                    result.IsSuccess = await UpdateSharedTripModels(priority);
                }
                else
                {
                    Logger.Debug(methodName, "Sync Shared Trip Keys");
                    result.IsSuccess = await SyncSharedTripKeys(priority);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(methodName, ex.Message, ex);
                result = new SharedTripListUpdateFinishedEventArgs(false, ex);
                throw;
            }
            finally
            {
                // The record is looked up again here whatever path led to this call.
                // GetNewUpdaterDeposit supplies a fresh one when none exists.
                var entity = _depositRepository.FirstOrDefault(m =>
                    m.Label.Equals(GlobalConstants.DepositLabel.SharedTripListEntityLabel, StringComparison.OrdinalIgnoreCase));
                var existingEntity = entity != null;
                if (!existingEntity)
                {
                    entity = GetNewUpdaterDeposit(GlobalConstants.DepositLabel.SharedTripListEntityLabel);
                }
                // Backdating by one SharedTripListUpdateInterval on failure makes the interval
                // test in GetUpdateParams pass on its next check, so its FailUpdateCount branch
                // runs.
                entity.UpdateDateUtc = result.IsSuccess
                    ? DateTime.UtcNow
                    : DateTime.UtcNow.Add(-GlobalConstants.Update.SharedTripListUpdateInterval);
                entity.FailUpdateCount = result.IsSuccess ? 0 : entity.FailUpdateCount + 1;
                entity.UpdateResult = result.IsSuccess ? UpdateResult.Success : UpdateResult.Fail;
                if (existingEntity)
                {
                    Logger.Debug(methodName, "Update Shared Trip List Entity");
                    _depositRepository.Update(entity);
                }
                else
                {
                    Logger.Debug(methodName, "Insert Shared Trip List Entity");
                    _depositRepository.Insert(entity);
                }
                
                RaiseUpdateFinished(updateParams.RaiseEvents, result);
            }
        }

        /// <summary>
        /// Matches the label with default string equality, which is case-sensitive, unlike the
        /// OrdinalIgnoreCase lookups above. A missing record is passed on to GetLoadingStatus as
        /// null.
        /// </summary>
        public LoadingStatus GetStatus()
        {
            var entity = _depositRepository
                .FirstOrDefault(p => p.Label.Equals(GlobalConstants.DepositLabel.SharedTripListEntityLabel));
            return GetLoadingStatus(entity);
        }

        #region Private

        /// <summary>
        /// Returns false only when the service returns null. Null entries are skipped both when
        /// building the server keys and when updating. Removals happen before updates, and the
        /// badge count is refreshed after all models are applied.
        /// </summary>
        private async Task<bool> UpdateSharedTripModels(RequestPriority priority)
        {
            
            var trips = await _sharedTripService.GetSharedTripModels(priority);
            if (trips == null)
            {
                return false;
            }
            // Reuses the sequence when it is already an array, so it is enumerated only once.
            var trip = trips as BRIRIBEX.Web.Models.Flights.SharedTripModel[] ?? trips.ToArray();
            var serverKeys = trip.Where(so => so != null)
                .Select(m => m.Key).ToArray();
            var localKeys = _sharedTripRepository.All().Select(m => m.Key).ToArray();
            RemoveUnusedSharedTrips(serverKeys, localKeys);
            foreach (var t in trip)
            {
                if (t != null)
                {
                    _sharedTripManager.UpdateEntity(t.Key, t);
                }
            }

            _sharedTripManager.RefreshBadgeCount();
            return true;
        }

        /// <summary>
        /// Adds a bare record with UpdateDateUtc at MinValue for each server key not stored
        /// locally, and leaves existing records untouched. Example: server keys {a, b} and local
        /// keys {b, c} delete c and insert a. Except here uses the default ordinal, case-sensitive
        /// comparison. Returns true whenever no exception is thrown.
        /// </summary>
        private async Task<bool> SyncSharedTripKeys(RequestPriority priority)
        {
            var trips = await _sharedTripService.GetSharedTripKeys(priority);
            var serverKeys = trips as string[] ?? trips.ToArray();
            var localKeys = _sharedTripRepository.All().Select(m => m.Key).ToArray();

            RemoveUnusedSharedTrips(serverKeys, localKeys);

            var localKeysForInsert = serverKeys.Except(localKeys).ToArray();

            foreach (var key in localKeysForInsert)
            {
                var sharedTripEntity = new SharedTripEntity
                {
                    CreateDateUtc = DateTime.UtcNow,
                    UpdateDateUtc = DateTime.MinValue,
                    Key = key
                };
                _sharedTripRepository.Insert(sharedTripEntity);
            }

            return true;
        }

        /// <summary>
        /// Deletes each local key missing from the server list, finding its record
        /// case-insensitively. It then passes the deleted keys to the notification manager, even
        /// when the list is empty.
        /// </summary>
        private void RemoveUnusedSharedTrips(string[] serverKeys, string[] localKeys)
        {
            var localKeysForDelete = localKeys.Except(serverKeys).ToArray();
            foreach (var keyForDelete in localKeysForDelete)
            {
                var entityForDel = _sharedTripRepository.FirstOrDefault(m => m.Key.Equals(keyForDelete, StringComparison.OrdinalIgnoreCase));
                if (entityForDel != null)
                {
                    _sharedTripRepository.Delete(entityForDel.Id);
                }
            }
            LocalNotificationManager.CheckParticularAirInfo(localKeysForDelete);
        }

        #endregion
    }
}
