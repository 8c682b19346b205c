/*
 * Uploads pending review-feedback photos to the server as one scheduled update, and records each
 * attempt in a deposit record found by a fixed label. GetUpdateParams decides whether a run is
 * due: only when the feedback manager reports photos to upload and the record is missing or older
 * than the photo update interval. GetForceUpdateParams skips those checks. ProceedUpdateWithParams
 * raises UpdateStarted and runs the upload. Then, in a finally block, it inserts or updates the
 * deposit record and raises UpdateFinished, whether the upload succeeded or threw.
 */
using System;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Model;
using Dormevel.Mobile.Core.BL.Updater.Model.ReviewFeedbacks;
using Dormevel.Mobile.Core.BL.Updater.Updaters.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs.ReviewFeedbacks;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.ReviewFeedbacks
{
    public class ReviewFeedbackPhotosServerUpdater : BaseUpdater
    {
        /// <summary>
        /// Answers the pending-photo check and performs the upload itself.
        /// </summary>
        private readonly IAirlineReviewFeedbackManager _feedbackManager;
        /// <summary>
        /// Holds the deposit record whose UpdateDateUtc marks the last run; it is looked up by the
        /// same label both when scheduling and when recording a run.
        /// </summary>
        private readonly IRepository<DepositEntity> _depositRepository;

        protected override string Caller
        {
            get { return "ReviewFeedbackPhotosServerUpdater"; }
        }

        public ReviewFeedbackPhotosServerUpdater(UpdateType updateType, IUpdaterDeposit updaterDeposit, IAppSettingsManager settingsManager, ILogger logger,
            IRepository<DepositEntity> depositRepository, IAirlineReviewFeedbackManager feedbackManager) : base(updateType, updaterDeposit, settingsManager, logger)
        {
            _depositRepository = depositRepository;
            _feedbackManager = feedbackManager;
        }

        protected override BaseUpdateItem GetUpdateParams()
        {
            var methodName = Caller + ".GetUpdateParams()";
            Logger.Debug(methodName, "Check User Stats");
            // Checked first, so the deposit lookup is skipped when there is nothing to send; a
            // null return means no update this cycle.
            var requestUploadPhotos = _feedbackManager.HasPhotosToUpload();

            if (!requestUploadPhotos)
            {
                return null;
            }

            var entity = _depositRepository.FirstOrDefault((m) => m.Label == GlobalConstants.DepositLabel.SurveyStatsEntityPhotosToServerLabel);

            // With no record yet there is no last-run time, so the first run is due at once.
            if (entity == null)
            {
                return new ReviewFeedbackPhotosServerUpdateParams();
            }

            // Due only once the interval has fully passed: with a last run at T, a check at
            // exactly T plus the interval still returns null, and any later check returns params.
            if (entity.UpdateDateUtc + GlobalConstants.Update.AirlineReviewPhotoUpdateInterval < SystemTime.UtcNow)
            {
                return new ReviewFeedbackPhotosServerUpdateParams();
            }

            return null;
        }


        /// <summary>
        /// Manual trigger that returns params every time, ignoring args, the pending-photo check
        /// and the interval.
        /// </summary>
        protected override BaseUpdateItem GetForceUpdateParams(object[] args)
        {
            return new ReviewFeedbackPhotosServerUpdateParams();
        }

        protected override async Task ProceedUpdateWithParams(BaseUpdateItem updateParams, RequestPriority priority)
        {
            var methodName = Caller + ".ProceedUpdateWithParams()";
            Logger.Debug(methodName, "Start Update");
            ReviewFeedbackPhotosServerUpdateFinishedEventArgs result = new ReviewFeedbackPhotosServerUpdateFinishedEventArgs(false, null);

            // A null item finishes at once with events raised and IsSuccess false, and the deposit
            // record is left untouched.
            if (updateParams == null)
            {
                RaiseUpdateFinished(true, result);
                return;
            }

            var surveyStatsUpdateParams = updateParams as ReviewFeedbackPhotosServerUpdateParams;

            // An item of another type also finishes without uploading, using that item's own
            // RaiseEvents flag.
            if (surveyStatsUpdateParams == null)
            {
                RaiseUpdateFinished(updateParams.RaiseEvents, result);
                return;
            }

            RaiseUpdateStarted(updateParams.RaiseEvents, new ReviewFeedbackPhotosServerUpdateStartedEventArgs());

            var depositLabel = GlobalConstants.DepositLabel.SurveyStatsEntityPhotosToServerLabel;
            var depositEntity = _depositRepository.FirstOrDefault((m) => m.Label == depositLabel);
            // Captured before the upload so the finally block knows whether to insert a new record
            // or update the one found here.
            var isExistingEntity = depositEntity != null;

            try
            {
                await _feedbackManager.UploadAllPhotosToServer();
                result.IsSuccess = true;
            }
            catch (Exception ex)
            {
                Logger.Error(methodName, ex.Message, ex);
                result = new ReviewFeedbackPhotosServerUpdateFinishedEventArgs(false, ex);
                // Rethrown after logging; the finally block below still writes the record and
                // raises UpdateFinished before the exception reaches the caller.
                throw;
            }
            finally
            {
                // A new record gets both dates set to now and the shared label, so the next
                // GetUpdateParams lookup finds it.
                if (!isExistingEntity)
                {
                    depositEntity = new DepositEntity
                    {
                        CreateDateUtc = DateTime.UtcNow,
                        UpdateDateUtc = DateTime.UtcNow,
                        Label = depositLabel,
                    };
                }

                depositEntity.FailUpdateCount = result.IsSuccess ? 0 : depositEntity.FailUpdateCount + 1;
                depositEntity.UpdateResult = result.IsSuccess ? UpdateResult.Success : UpdateResult.Fail;
                depositEntity.UpdateDateUtc = result.IsSuccess ?
                            SystemTime.UtcNow:
                            depositEntity.FailUpdateCount > 0 ? SystemTime.UtcNow : SystemTime.UtcNow + GlobalConstants.Update.FailUpdateInterval - GlobalConstants.Update.AirlineReviewUpdateInterval;

                depositEntity.FailUpdateCount = depositEntity.FailUpdateCount > 0 ? 0 : depositEntity.FailUpdateCount;

                if (isExistingEntity)
                {
                    Logger.Debug(methodName, "Update Deposit Entity");
                    _depositRepository.Update(depositEntity);
                }
                else
                {
                    Logger.Debug(methodName, "Insert Deposit Entity");
                    _depositRepository.Insert(depositEntity);
                }

                // Raised last, after the record has been written, with the failure exception
                // attached when the upload threw.
                RaiseUpdateFinished(updateParams.RaiseEvents, result);
            }
        }
    }
}
