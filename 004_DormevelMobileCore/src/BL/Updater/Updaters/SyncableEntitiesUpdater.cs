/*
 * Runs one whole synchronization through an IWebSyncable and keeps a DepositEntity record, found
 * by label, of when it last ran and whether it succeeded. GetUpdateParams reads that record to
 * decide whether a run is due: no record exists yet, the interval has passed, or the last run
 * failed. ProceedUpdateWithParams runs the sync and, whether it succeeds or throws, writes the
 * record back before raising the finished event. The next GetUpdateParams and GetStatus calls
 * therefore see the outcome.
 */
using System;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Model;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;
using Dormevel.Mobile.Core.BL.Updater.Updaters.Syncable;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Updaters.Contracts;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.Utils.Extentions;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters
{
    internal sealed class SyncableEntitiesUpdater : BaseUpdater, ILoadingStatus
    {
        private readonly UpdateType _updateType;
        private readonly IRepository<DepositEntity> _depositRepository;
        private readonly string _depositLabel;
        private readonly IWebSyncable _webSyncable;
        private TimeSpan _updateInterval;

        protected override string Caller => nameof(SyncableEntitiesUpdater);

        public SyncableEntitiesUpdater(
            UpdateType updateType,
            IUpdaterDeposit updaterDeposit,
            IAppSettingsManager settingsManager,
            IRepository<DepositEntity> depositRepository,
            string depositLabel,
            TimeSpan updateInterval,
            IWebSyncable webSyncable,
            ILogger logger)
            : base(updateType, updaterDeposit, settingsManager, logger)
        {
            _updateType = updateType;
            _depositRepository = depositRepository;
            _depositLabel = depositLabel;
            _webSyncable = webSyncable;
            _updateInterval = updateInterval;
        }

        protected override BaseUpdateItem GetUpdateParams()
        {
            var methodName = $"{Caller}.GetUpdateParams()";
            Logger.Debug(methodName, $"{_updateType.GetUpdateTypeTitle()} FindItemForUpdate");
            var deposit = GetUpdaterDeposit();
            // For example, with a one hour interval and a record written 40 minutes ago after a
            // success, no update is needed; the same record with FailUpdateCount 1 is due at once.
            var updateNeeded = deposit == null ||
                               DateTime.UtcNow - deposit.UpdateDateUtc > _updateInterval ||
                               deposit.FailUpdateCount > 0;
            Logger.Debug(methodName, $"{_updateType.GetUpdateTypeTitle()} UpdateNeeded = {updateNeeded}");
            return updateNeeded ? new SyncableEntityUpdateParams(_updateType) : null;
        }

        protected override BaseUpdateItem GetForceUpdateParams(object[] args)
        {
            // Forced runs skip the interval and failure checks and ignore args.
            return new SyncableEntityUpdateParams(_updateType);
        }

        protected override async Task ProceedUpdateWithParams(BaseUpdateItem updateParams, RequestPriority priority)
        {
            var methodName = $"{Caller}.ProceedUpdateWithParams()";
            Logger.Debug(methodName, $"{_updateType.GetUpdateTypeTitle()} Update started");
            // The result starts as a failure, so it stays failed unless RunSynchronization
            // completes.
            var result = new UpdateFinishedEventArgs(false, _updateType, null);
            if (updateParams == null)
            {
                RaiseUpdateFinished(true, result);
                return;
            }

            if (!(updateParams is SyncableEntityUpdateParams syncableEntityUpdateParams))
            {
                // Params of another type end the run without syncing or touching the deposit
                // record.
                RaiseUpdateFinished(updateParams.RaiseEvents, result);
                return;
            }
            RaiseUpdateStarted(updateParams.RaiseEvents, new UpdateStartedEventArgs(_updateType));
            try
            {
                await _webSyncable.RunSynchronization(priority).ConfigureAwait(false);
                result.IsSuccess = true;
            }
            catch (Exception e)
            {
                Logger.Error(Caller, $"{_updateType.GetUpdateTypeTitle()} {e.Message}", e);
                result.Error = e;
                // The error is stored on result and then rethrown, but the finally block still
                // records the failure and raises finished before the exception reaches the caller.
                throw;
            }
            finally
            {
                Logger.Info(methodName, $"{_updateType.GetUpdateTypeTitle()} ProceedUpdateWithParams. Success_status = {result.IsSuccess}");
                var deposit = GetUpdaterDeposit();
                var isNew = false;
                // When no record exists for this label yet, a new one is built and inserted rather
                // than updated.
                if (deposit == null)
                {
                    deposit = GetNewUpdaterDeposit();
                    isNew = true;
                }
                deposit.UpdateDateUtc = DateTime.UtcNow;
                // On success the counter goes back to 0. On failure it grows by one, starting
                // from 0, and UpdateResult is set to Fail.
                deposit.FailUpdateCount = result.IsSuccess ? 0 : deposit.FailUpdateCount + 1;
                deposit.UpdateResult = result.IsSuccess ? UpdateResult.Success : UpdateResult.Fail;
                // Data holds the success flag as text, True or False.
                deposit.Data = result.IsSuccess.ToString();
                if (isNew)
                {
                    _depositRepository.Insert(deposit);
                }
                else
                {
                    _depositRepository.Update(deposit);
                }
                RaiseUpdateFinished(updateParams.RaiseEvents, result);
            }
        }

        public LoadingStatus GetStatus()
        {
            // The status comes from the stored record for this label, which is null before the
            // first run has written one.
            var info = GetUpdaterDeposit();
            return GetLoadingStatus(info);
        }

        /// <summary>
        /// Get updater info from the storage
        /// </summary>
        /// <returns>Updater info</returns>
        private DepositEntity GetUpdaterDeposit() => _depositRepository.FirstOrDefault(m =>
            m.Label.Equals(_depositLabel, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Only the creation time and label are set here; the finally block in
        /// ProceedUpdateWithParams fills the update fields before the insert.
        /// </summary>
        private DepositEntity GetNewUpdaterDeposit()
        {
            return new DepositEntity
            {
                CreateDateUtc = DateTime.UtcNow,
                Label = _depositLabel
            };
        }


    }
}
