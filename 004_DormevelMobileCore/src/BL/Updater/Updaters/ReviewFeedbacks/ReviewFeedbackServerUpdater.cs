/*
 * Uploads locally stored review feedback to the server and records the outcome in a deposit row
 * keyed by the survey-stats-to-server label. GetUpdateParams asks for an upload only when the
 * feedback manager reports pending feedback and the row is missing or its scheduled time has
 * passed. ProceedUpdateWithParams raises a started event, calls the upload, and in a finally block
 * writes the row and raises the finished event. The schedule written there, one hour after success
 * or one minute after failure, is what the next GetUpdateParams call compares against.
 */
using System;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Model;
using Dormevel.Mobile.Core.BL.Updater.Model.ReviewFeedbacks;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs.ReviewFeedbacks;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.ReviewFeedbacks
{
    public class ReviewFeedbackServerUpdater : BaseUpdater
    {
        private readonly IAirlineReviewFeedbackManager _feedbackManager;
        private readonly IRepository<DepositEntity> _depositRepository;

        protected override string Caller => "ReviewFeedbackServerUpdater";

        /// <summary>
        /// Beyond the base updater's dependencies it takes the deposit repository that holds the
        /// schedule row and the feedback manager that reports and performs uploads.
        /// </summary>
        public ReviewFeedbackServerUpdater(
            UpdateType updateType, 
            IUpdaterDeposit updaterDeposit, 
            IAppSettingsManager settingsManager, 
            ILogger logger,
            IRepository<DepositEntity> depositRepository,
            IAirlineReviewFeedbackManager feedbackManager) : base(updateType, updaterDeposit, settingsManager, logger)
        {
            _depositRepository = depositRepository;
            _feedbackManager = feedbackManager;
        }

        /// <summary>
        /// Decides whether an automatic run is due, with null meaning skip; pending feedback is
        /// checked first, so a schedule that has passed never triggers an upload on its own.
        /// </summary>
        protected override BaseUpdateItem GetUpdateParams()
        {
            var methodName = Caller + ".GetUpdateParams()";

            Logger.Debug(methodName, $"Check User Stats");
            
            var hasFeedbacksToUpload = _feedbackManager.HasFeedbacksToUpload();
            if (!hasFeedbacksToUpload)
            {
                return null;
            }

            var entity = _depositRepository.FirstOrDefault(m =>
                    m.Label == GlobalConstants.DepositLabel.SurveyStatsEntityToServerLabel);
            
            // With no deposit row no upload has been recorded yet, so the first check that finds
            // pending feedback always returns params.
            if (entity == null)
            {
                return new ReviewFeedbackServerUpdateParams();
            }
            
            // Example: a run that failed at 10:00 schedules 10:01, so checks before 10:01 return
            // null and later checks return params.
            if (entity.ScheduleUpdateDateUtc < DateTime.UtcNow)
            {
                return new ReviewFeedbackServerUpdateParams();
            }

            return null;
        }

        /// <summary>
        /// Forced runs ignore args and skip both the pending-feedback check and the schedule.
        /// </summary>
        protected override BaseUpdateItem GetForceUpdateParams(object[] args)
        {
            return new ReviewFeedbackServerUpdateParams();
        }

        protected override async Task ProceedUpdateWithParams(BaseUpdateItem updateParams, RequestPriority priority)
        {
            var methodName = Caller + ".ProceedUpdateWithParams()";
            Logger.Debug(methodName, "Start Update");
            
            var feedbackServerResult = 
                new ReviewFeedbackServerUpdateFinishedEventArgs(isSuccess: false, error: null);

            // A null request ends the run with no started event and no deposit write; the first
            // argument here is false where the other calls pass RaiseEvents.
            if (updateParams == null)
            {
                RaiseUpdateFinished(false, feedbackServerResult);
                return;
            }
            
            // Any other request type ends with the failed result prepared above, and neither the
            // upload nor the deposit row is touched.
            if (updateParams is ReviewFeedbackServerUpdateParams feedbackServerUpdateParams == false)
            {
                RaiseUpdateFinished(updateParams.RaiseEvents, feedbackServerResult);
                return;
            }
            RaiseUpdateStarted(updateParams.RaiseEvents, new ReviewFeedbackServerUpdateStartedEventArgs());
            
            var depositLabel = GlobalConstants.DepositLabel.SurveyStatsEntityToServerLabel;

            // The row is read before the upload so the finally block knows whether to insert a new
            // row or update this one.
            var depositEntity = _depositRepository.FirstOrDefault(m => m.Label == depositLabel);
            var isExistingEntity = depositEntity != null;

            try
            {
                await _feedbackManager.UploadNewReviewFeedbackToServer();

                feedbackServerResult.IsSuccess = true;
            }
            catch (Exception e)
            {
                Logger.Error(methodName, e.Message, e);

                feedbackServerResult = new ReviewFeedbackServerUpdateFinishedEventArgs(isSuccess: false, error: e);

                // Rethrowing hands the exception to the caller, but the finally block runs first,
                // so the failure is stored and the finished event holding the exception is raised
                // before it propagates.
                throw;
            }
            finally
            {
                // A new row gets its creation time and label here; the fields below are then set
                // the same way for new and existing rows.
                if (!isExistingEntity)
                {
                    depositEntity = new DepositEntity
                    {
                        CreateDateUtc = DateTime.UtcNow, UpdateDateUtc = DateTime.UtcNow, Label = depositLabel
                    };
                }

                // Success resets the failure count to 0; failure adds one, e.g. a stored 0 becomes
                // 1.
                depositEntity.FailUpdateCount = feedbackServerResult.IsSuccess ? 0 : depositEntity.FailUpdateCount + 1;
                depositEntity.UpdateResult = feedbackServerResult.IsSuccess ? UpdateResult.Success : UpdateResult.Fail;
                // The current time is stored after success and after a failure that leaves the
                // count positive; only a failure whose count is still zero or below stores the
                // current time plus FailUpdateInterval minus AirlineReviewUpdateInterval.
                depositEntity.UpdateDateUtc = feedbackServerResult.IsSuccess 
                    ? SystemTime.UtcNow
                    : depositEntity.FailUpdateCount > 0 
                        ? SystemTime.UtcNow
                        : SystemTime.UtcNow + GlobalConstants.Update.FailUpdateInterval - GlobalConstants.Update.AirlineReviewUpdateInterval;
                // A positive count is cleared here before saving; for example a first failure
                // raises the count to 1 above and this step stores 0.
                depositEntity.FailUpdateCount = depositEntity.FailUpdateCount > 0 ? 0 : depositEntity.FailUpdateCount;
                // GetUpdateParams tests this value against the current time, so a failed upload is
                // retried after one minute and a successful one waits an hour.
                depositEntity.ScheduleUpdateDateUtc = feedbackServerResult.IsSuccess 
                    ? SystemTime.UtcNow.AddHours(1)
                    : SystemTime.UtcNow.AddMinutes(1);
                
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

                // Raised after every upload attempt, success or failure, carrying the exception
                // when one occurred.
                RaiseUpdateFinished(updateParams.RaiseEvents, feedbackServerResult);
            }
        }
    }
}
