/*
 * Downloads user feedback from the server for each known survey and records the outcome in a
 * deposit row keyed by the survey-stats-from-server label. GetUpdateParams collects the external
 * ids of all reviews held by the review manager and returns them unless the stored row already
 * shows a successful result. ProceedUpdateWithParams walks those ids in order, raising a started
 * and a finished event per survey and rewriting the same deposit row after each one. A download
 * error stops the loop once its row and event are written, and the stored Fail result makes the
 * next GetUpdateParams call ask again.
 */
using System;
using System.Linq;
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
    public class ReviewFeedbackUpdater : BaseUpdater
    {
        private readonly IAirlineReviewFeedbackManager _feedbackManager;
        private readonly IAirlineReviewManager _reviewManager;
        private readonly IRepository<DepositEntity> _depositRepository;

        protected override string Caller => "ReviewFeedbackUpdater";

        /// <summary>
        /// Takes the review manager as well, because the survey ids to download come from the
        /// reviews it holds.
        /// </summary>
        public ReviewFeedbackUpdater(
            UpdateType updateType, 
            IUpdaterDeposit updaterDeposit, 
            IAppSettingsManager settingsManager,
            ILogger logger,
            IRepository<DepositEntity> depositRepository,
            IAirlineReviewFeedbackManager feedbackManager,
            IAirlineReviewManager reviewManager) : base(updateType, updaterDeposit, settingsManager, logger)
        {
            _reviewManager = reviewManager;
            _depositRepository = depositRepository;
            _feedbackManager = feedbackManager;
        }

        /// <summary>
        /// Returns null when no surveys exist or when the stored result is Success; once a Success
        /// is stored, automatic runs stop and only forced runs reach the download.
        /// </summary>
        protected override BaseUpdateItem GetUpdateParams()
        {
            var methodName = Caller + ".GetUpdateParams()";

            Logger.Debug(methodName, $"Check User Stats");
            var updateParams = new ReviewFeedbackUpdateParams();

            var depositEntity = _depositRepository.FirstOrDefault(m =>
                    m.Label == GlobalConstants.DepositLabel.SurveyStatsEntityFromServerLabel);
            
            var isDepositEntityNotExist = depositEntity == null;

            // Every review's ExternalId is taken as a survey id, and duplicates are kept as they
            // come.
            var surveyIdList = _reviewManager.GetAll().Select(s => s.ExternalId)?.ToList();

            if (surveyIdList == null || surveyIdList.Count == 0)
            {
                Logger.Debug(methodName, "There is no surveys at this moment in the system, can't identify what stats should be downloaded");
                return null;
            }
            
            updateParams.SurveyIdList.AddRange(surveyIdList);
            
            // Example: with 3 surveys and a row whose result is Fail, this is skipped and params
            // with 3 ids are returned; with result Success null is returned although the ids were
            // found.
            if (isDepositEntityNotExist == false
                && depositEntity.UpdateResult == UpdateResult.Success)
            {
                Logger.Debug(methodName, $"Found survey ids to update stats. Count: {surveyIdList.Count}");
                return null;
            }

            Logger.Debug(methodName, $"Found survey ids to update stats. Count: {surveyIdList.Count}");
            return updateParams;
        }

        /// <summary>
        /// Forced runs ignore args and add no survey ids to the new params, unlike GetUpdateParams,
        /// which copies every review's id.
        /// </summary>
        protected override BaseUpdateItem GetForceUpdateParams(object[] args)
        {
            return new ReviewFeedbackUpdateParams();
        }

        protected override async Task ProceedUpdateWithParams(BaseUpdateItem updateParams, RequestPriority priority)
        {
            var methodName = Caller + ".ProceedUpdateWithParams";
            Logger.Debug(methodName, "Start Update ReviewStat");
            
            var feedbackResult = 
                new ReviewFeedbackUpdateFinishedEventArgs(isSuccess: false, error: null);

            // A null request ends the run with no started event and no deposit change.
            if (updateParams == null)
            {
                RaiseUpdateFinished(false, feedbackResult);
                return;
            }

            // Any other request type gets a failed finished event, and nothing is downloaded or
            // stored.
            if (updateParams is ReviewFeedbackUpdateParams feedbackUpdateParams == false)
            {
                RaiseUpdateFinished(updateParams.RaiseEvents, feedbackResult);
                return;
            }
            
            var depositLabel = GlobalConstants.DepositLabel.SurveyStatsEntityFromServerLabel;

            // The row is looked up once before the loop and reused for every survey, so all
            // surveys share one row.
            var depositEntity = _depositRepository.FirstOrDefault(m => m.Label == depositLabel);
            var isExistingEntity = depositEntity != null;
            
            // Each survey gets its own started and finished pair; an empty id list raises no
            // events and writes no row.
            foreach (var updateItemSurveyId in feedbackUpdateParams.SurveyIdList)
            {
                RaiseUpdateStarted(updateParams.RaiseEvents, new ReviewFeedbackUpdateStartedEventArgs());
        
                var eachSurveyResult =
                    new ReviewFeedbackUpdateFinishedEventArgs(isSuccess: false, error: null);
                
                try
                {
                    // Surveys are downloaded one after another, each await completing before the
                    // next id is tried.
                    await _feedbackManager.DownloadUserFeedbacksFromServer(updateItemSurveyId);

                    eachSurveyResult.IsSuccess = true;
                }
                catch (Exception e)
                {
                    Logger.Error(methodName + "(" + updateItemSurveyId + ")", e.Message, e);

                    eachSurveyResult = new ReviewFeedbackUpdateFinishedEventArgs(isSuccess: false, error: e);

                    // Rethrowing ends the loop after the finally block stores Fail and raises this
                    // survey's finished event. Example: with ids A, B, C and B failing, A stores
                    // Success, B overwrites it with Fail, and C is never requested.
                    throw;
                }
                finally
                {
                    // A row is created only on the first pass when none existed; later passes
                    // reuse it because the insert branch below sets isExistingEntity.
                    if (!isExistingEntity)
                    {
                        depositEntity = new DepositEntity
                        {
                            CreateDateUtc = DateTime.UtcNow, UpdateDateUtc = DateTime.UtcNow, Label = depositLabel
                        };
                    }

                    // Success resets the failure count to 0, and failure adds one, e.g. 2 becomes
                    // 3.
                    depositEntity.FailUpdateCount =
                        eachSurveyResult.IsSuccess ? 0 : depositEntity.FailUpdateCount + 1;
                    depositEntity.UpdateResult = eachSurveyResult.IsSuccess
                        ? UpdateResult.Success
                        : UpdateResult.Fail;
                    // The current time is stored on success or when the count is positive;
                    // otherwise the current time plus FailUpdateInterval minus
                    // AirlineReviewUpdateInterval. Unlike the upload updater, no
                    // ScheduleUpdateDateUtc is written here.
                    depositEntity.UpdateDateUtc = eachSurveyResult.IsSuccess
                        ? SystemTime.UtcNow
                        : depositEntity.FailUpdateCount > 0
                            ? SystemTime.UtcNow
                            : SystemTime.UtcNow + GlobalConstants.Update.FailUpdateInterval -
                              GlobalConstants.Update.AirlineReviewUpdateInterval;
                    // A positive count is cleared before saving, so after the increment above this
                    // step stores zero.
                    depositEntity.FailUpdateCount =
                        depositEntity.FailUpdateCount > 0 ? 0 : depositEntity.FailUpdateCount;

                    if (isExistingEntity)
                    {
                        Logger.Debug(methodName, "Update Review Stat Entity");
                        _depositRepository.Update(depositEntity);
                    }
                    else
                    {
                        Logger.Debug(methodName, "Insert Review Stat Entity");
                        _depositRepository.Insert(depositEntity);
                        // Marking the row as existing makes later surveys update the inserted row
                        // rather than insert a second row with the same label.
                        isExistingEntity = true;
                    }
                    
                    // Each finished event carries only this survey's outcome and, on failure, its
                    // exception; it does not include the survey id.
                    RaiseUpdateFinished(updateParams.RaiseEvents, eachSurveyResult);
                }
                
            }
        }
    }
}
