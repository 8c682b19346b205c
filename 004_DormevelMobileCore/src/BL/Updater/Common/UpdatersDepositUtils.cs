/*
 * Keeps one deposit record, found by the last-successful-update label, holding the date of the
 * last successful background update and the result of the latest run. RecordLastUpdateDate writes
 * it after each run. IsDataOutdated and IsOfflineMoreThan compare the record's age, measured
 * against SystemTime.UtcNow, with an interval. With no record, or a null repository, both checks
 * return false.
 */
using System;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.BL.Updater.Common
{
	public class UpdatersDepositUtils : IUpdaterDeposit
    {
        private const string Caller = "UpdatersDepositUtils";

        private readonly IRepository<DepositEntity> _depositRepository;
        private readonly ILogger _logger;

        public UpdatersDepositUtils(IRepository<DepositEntity> depositRepository,
                                    ILogger logger)
        {
            _depositRepository = depositRepository;
            _logger = logger;
        }

        public bool IsDataOutdated(TimeSpan syncInterval)
        {
            // A null repository yields null here, so the method returns false just as when no
            // record exists.
            var updateNotification = _depositRepository?.FirstOrDefault(p =>
                                     p.Label.Equals(GlobalConstants.DepositLabel.LastSuccessfulUpdateDateLabel));

            // Example: record dated 10:00, now 10:45, interval 30 minutes gives 45 > 30, so true;
            // an age of exactly 30 minutes gives false, because the comparison is strict.
            return updateNotification != null && SystemTime.UtcNow - updateNotification.UpdateDateUtc > syncInterval;
        }

        /// <summary>
        /// True only when the last run failed and the stored date is older than the interval; a
        /// success of any age returns false.
        /// </summary>
        public bool IsOfflineMoreThan(TimeSpan syncInterval)
        {
            var updateNotification = _depositRepository?.FirstOrDefault(p => 
                                     p.Label.Equals(GlobalConstants.DepositLabel.LastSuccessfulUpdateDateLabel));

            // Example: interval of one hour and a stored date two hours old gives true after a
            // failed run and false after a successful one.
            return updateNotification != null &&
                   updateNotification.UpdateResult == UpdateResult.Fail &&
                   SystemTime.UtcNow - updateNotification.UpdateDateUtc > syncInterval;
        }

        /// <summary>
        /// Records every run under the same label, whether it worked or failed; the stored date
        /// moves only on success, so it is the last successful update.
        /// </summary>
        public void RecordLastUpdateDate(bool isSuccess)
        {
            var updateResult = isSuccess ? UpdateResult.Success : UpdateResult.Fail;
            try
            {
                var prevSuccess = _depositRepository?.FirstOrDefault(p =>
                                                                     p.Label.Equals(GlobalConstants.DepositLabel
                                                                                          .LastSuccessfulUpdateDateLabel));
                if (prevSuccess == null)
                {
                    // The first record takes the current time even when this run failed, so until
                    // a success its date is the first run's time.
                    prevSuccess = new DepositEntity
                    {
                        Label = GlobalConstants.DepositLabel.LastSuccessfulUpdateDateLabel,
                        UpdateDateUtc = SystemTime.UtcNow,
                        UpdateResult = updateResult
                    };
                    _depositRepository?.Insert(prevSuccess);
                }
                else
                {
                    if (isSuccess)
                    {
                        prevSuccess.UpdateDateUtc = SystemTime.UtcNow;
                    }
                    // The result is written on every call, so a failure after a success keeps the
                    // old date but sets Fail, which IsOfflineMoreThan requires.
                    prevSuccess.UpdateResult = updateResult;

                    _depositRepository?.Update(prevSuccess);
                }
            }
            catch (Exception wrn)
            {
                // Storage errors are logged here and do not reach the caller, so the update run
                // goes on.
                _logger.Error("UpdatersDepositUtilsRecordLastSuccessfullUpdate()", wrn.Message, wrn);
            }
        }
    }
}
