/*
 * Keeps a local store of airline review feedback (survey stats) and their photos, keyed by order,
 * sector and survey, and syncs both with a feedback service. Local writes go through
 * UpdateOrCreate, which marks a row pending by clearing its last-sync time. The upload methods
 * send pending stats, save the server's copies back as synced, and then tag local photos with the
 * returned stat id. Photos are pushed per stat by their own pending state. GetReviewAction and the
 * tutorial helpers combine stored orders, review state and per-sector flags in the deposit store
 * to decide which review screen or tutorial to show.
 */
using Dormevel.Mobile.Core.AL.AirlineReview.Enums;
using Dormevel.Mobile.Core.AL.AirlineReview.Extensions;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extension;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BRIRIBEX.MiscModels.Surveys;
using BRIRIBEX.Web.Models.SurveyModels;
using PortionOfJourneyDisplayCondition = BRIRIBEX.Web.Models.MobileContent.UserTutorial.PortionOfJourneyDisplayCondition;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    public sealed class AirlineReviewFeedbackManager : IAirlineReviewFeedbackManager
    {
        /// <summary>
        /// Prefix used only in the log caller text of IsNeedToShowPhotosTutorial.
        /// </summary>
        private const string Caller = "AirlineReviewFeedbackManager";
        private readonly IRepository<AirlineReviewFeedbackEntity> _airlineReviewFeedbackRepository;
        private readonly IRepository<AirlineReviewPhotoEntity> _photoRepository;
        private readonly IRepository<OrderEntity> _orderRepository;
        private readonly IFeedbackReviewService _feedbackReviewService;
        private readonly IAirlineReviewManager _reviewManager;
        private readonly IPhotoManager _photoManager;
        private readonly IDepositManager _depositManager;
        private readonly ILogger _logger;

        /// <summary>
        /// Not injected through the constructor; resolved from the app container on first use and
        /// then cached in this field.
        /// </summary>
        private IAuthenticationManager _authManager;
        private IAuthenticationManager AuthManager => _authManager ?? (_authManager = App.IoCContainer.Resolve<IAuthenticationManager>());

        public AirlineReviewFeedbackManager(IRepository<AirlineReviewFeedbackEntity> airlineReviewFeedbackRepository,
                                     IRepository<AirlineReviewPhotoEntity> photoRepository,
                                     IRepository<OrderEntity> orderRepository,
                                     IFeedbackReviewService feedbackReviewService,
                                     IAirlineReviewManager reviewManager,
                                     IPhotoManager photoManager,
                                     IDepositManager depositManager,
                                     ILogger logger)
        {
            _reviewManager = reviewManager;
            _feedbackReviewService = feedbackReviewService;
            _airlineReviewFeedbackRepository = airlineReviewFeedbackRepository;
            _orderRepository = orderRepository;
            _photoRepository = photoRepository;
            _photoManager = photoManager;
            _depositManager = depositManager;
            _logger = logger;
        }

        /// <summary>
        /// Each row keeps the whole stat as serialized text, so every row is deserialized here,
        /// with no filtering.
        /// </summary>
        public List<SurveyStatViewModel> GetAll()
        {
            return _airlineReviewFeedbackRepository.All()
                .Select(m => BaseEntity.Deserialize<SurveyStatViewModel>(m.AirlineReviewFeedback)).ToList();
        }

        /// <summary>
        /// Order and sector ids are matched case-insensitively and the survey id is ignored, so if
        /// one order and sector has stats for several surveys, the first match is returned.
        /// </summary>
        public SurveyStatViewModel Get(string orderId, string sectorId)
        {
            // A null or empty id returns null without querying the repository.
            if (string.IsNullOrEmpty(orderId) || string.IsNullOrEmpty(sectorId)) return null;

            var feedbackEntity = _airlineReviewFeedbackRepository.FirstOrDefault(
                m => orderId.Equals(m.OrderId, StringComparison.OrdinalIgnoreCase)
                    && sectorId.Equals(m.SectorId, StringComparison.OrdinalIgnoreCase)
                );
            if (feedbackEntity != null)
            {
                return BaseEntity.Deserialize<SurveyStatViewModel>(feedbackEntity.AirlineReviewFeedback);
            }

            return null;
        }

        /// <summary>
        /// Same lookup as Get, but keyed by survey and sector instead of order and sector.
        /// </summary>
        public SurveyStatViewModel GetForSurvey(string surveyId, string sectorId)
        {
            if (string.IsNullOrEmpty(surveyId) || string.IsNullOrEmpty(sectorId))
            {
                return null;
            }

            var feedbackEntity = _airlineReviewFeedbackRepository.FirstOrDefault(
                m => surveyId.Equals(m.SurveyId, StringComparison.OrdinalIgnoreCase)
                     && sectorId.Equals(m.SectorId, StringComparison.OrdinalIgnoreCase)
                    );
            if (feedbackEntity != null)
            {
                return BaseEntity.Deserialize<SurveyStatViewModel>(feedbackEntity.AirlineReviewFeedback);
            }

            return null;
        }

        /// <summary>
        /// Strictest lookup: all three ids must match, ignoring case. It returns null if any id is
        /// null or empty.
        /// </summary>
        public SurveyStatViewModel Get(string surveyId, string orderId, string sectorId)
        {
            if (string.IsNullOrEmpty(surveyId) || string.IsNullOrEmpty(orderId) || string.IsNullOrEmpty(sectorId))
            {
                return null;
            }

            var feedbackEntity = _airlineReviewFeedbackRepository.FirstOrDefault(
                m => surveyId.Equals(m.SurveyId, StringComparison.OrdinalIgnoreCase)
                     && orderId.Equals(m.OrderId, StringComparison.OrdinalIgnoreCase)
                     && sectorId.Equals(m.SectorId, StringComparison.OrdinalIgnoreCase)
                    );
            if (feedbackEntity != null)
            {
                return BaseEntity.Deserialize<SurveyStatViewModel>(feedbackEntity.AirlineReviewFeedback);
            }

            return null;
        }

        /// <summary>
        /// A row is pending when LastSuccessSyncDateUtc is unset; UpdateOrCreate clears it on every
        /// local save unless the caller says the data came from the server.
        /// </summary>
        public bool HasFeedbacksToUpload()
        {
            return _airlineReviewFeedbackRepository.Any(f => !f.LastSuccessSyncDateUtc.HasValue);
        }

        /// <summary>
        /// A photo counts only when it has a pending state and is already linked to a stat through
        /// SurveyStatId. UpdatePhotosInfo sets that link after a stat upload, so photos of stats
        /// that were never uploaded are not counted.
        /// </summary>
        public bool HasPhotosToUpload()
        {
            return _photoRepository.Any(p => p.State != EntityStateEnum.None && !string.IsNullOrWhiteSpace(p.SurveyStatId));
        }

        /// <summary>
        /// Runs on the thread pool and goes through the stats one after another, so each stat's
        /// photo upload finishes before the next begins.
        /// </summary>
        public async Task UploadAllPhotosToServer()
        {
            await Task.Run(async () =>
            {
                var caller = $"{nameof(AirlineReviewFeedbackManager)}.{nameof(UploadAllPhotosToServer)}()";
                _logger.Debug(caller, "Started");

                // Stats without an ExternalId are skipped, because UploadPhotosToServerForFeedback
                // finds its stat again by that id through GetFeedback.
                var feedbacks = GetAll().Where(f => !string.IsNullOrWhiteSpace(f.ExternalId));
                foreach (var feedback in feedbacks)
                {
                    await UploadPhotosToServerForFeedback(feedback.ExternalId).ConfigureAwait(false);
                }

                _logger.Debug(caller, "Ended");
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Looks up by ExternalId, the id the server returns for a stat, ignoring case.
        /// </summary>
        public SurveyStatViewModel GetFeedback(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }

            _logger.Debug($@"{nameof(AirlineReviewFeedbackManager)}.{nameof(GetFeedback)}({id}", "Started");
            var feedbackEntity = _airlineReviewFeedbackRepository.FirstOrDefault(m 
                => id.Equals(m.ExternalId, StringComparison.OrdinalIgnoreCase));
            if (feedbackEntity != null)
            {
                return BaseEntity.Deserialize<SurveyStatViewModel>(feedbackEntity.AirlineReviewFeedback);
            }

            return null;
        }

        /// <summary>
        /// Sends pending photos of one stat in three batches: deletes, then edits, then inserts.
        /// Each batch updates local state only after its send has returned. If a send throws, the
        /// later batches are not attempted, and the photos stay pending for the next run.
        /// </summary>
        public async Task UploadPhotosToServerForFeedback(string surveyStatId)
        {
            await Task.Run(async () =>
            {
                var caller =
                    $"{nameof(AirlineReviewFeedbackManager)}.{nameof(UploadPhotosToServerForFeedback)}({surveyStatId})";
                _logger.Debug(caller, "Started");

                var feedback = GetFeedback(surveyStatId);
                if (feedback == null)
                {
                    _logger.Warning(caller, "No feedback was found for provided stat id");
                    return;
                }

                // Photos are grouped by the stat's sector and survey, not by the stat id itself.
                var savedPhotos = _photoManager.GetPhotos(feedback.SectorId, feedback.SurveyId);
                var notSyncedPhotos = savedPhotos.Where(p => p.State != EntityStateEnum.None).ToArray();

                if (notSyncedPhotos.Length == 0)
                {
                    _logger.Debug(caller, "No pendings photos to upload.");
                    return;
                }

                // Deleted photos are removed locally only after the service call returns, so a
                // failed call leaves them marked for deletion.
                var deleted = notSyncedPhotos.Where(p => p.State == EntityStateEnum.Deleted).ToArray();

                if (deleted.Any())
                {
                    _logger.Debug(caller, $"There are deleted photos [{deleted.Length}], lets upload them...");
                    await _feedbackReviewService.SendPhotos(deleted, RequestPriority.Background, ActionEnum.Delete).ConfigureAwait(false);
                    _photoManager.Delete(deleted);
                    _logger.Debug(caller, "Uploaded");
                }
                else
                {
                    _logger.Debug(caller, "There are no deleted photos yet...");
                }

                // After a successful edit the photos are reset to None and saved, so
                // HasPhotosToUpload no longer counts them.
                var updated = notSyncedPhotos.Where(p => p.State == EntityStateEnum.Updated).ToArray();

                if (updated.Any())
                {
                    _logger.Debug(caller, $"There are updated photos [{updated.Length}], lets upload them...");
                    await _feedbackReviewService.SendPhotos(updated, RequestPriority.Background, ActionEnum.Edit).ConfigureAwait(false);
                    foreach (var updatedPhoto in updated)
                    {
                        updatedPhoto.State = EntityStateEnum.None;
                    }
                    _photoManager.Save(updated);
                    _logger.Debug(caller, "Uploaded");
                }
                else
                {
                    _logger.Debug(caller, "There are no updated photos yet...");
                }

                // For inserts, the objects returned by the service are reset to None and saved,
                // not the local ones that were sent.
                var inserted = notSyncedPhotos.Where(p => p.State == EntityStateEnum.Inserted).ToArray();

                if (inserted.Any())
                {
                    _logger.Debug(caller, $"There are inserted photos [{inserted.Length}], lets upload them...");
                    var newPhotos = await _feedbackReviewService.SendPhotos(inserted, RequestPriority.Background, ActionEnum.Insert).ConfigureAwait(false);
                    foreach (var insertedPhoto in newPhotos)
                    {
                        insertedPhoto.State = EntityStateEnum.None;
                    }
                    _photoManager.Save(newPhotos);
                    _logger.Debug(caller, "Uploaded");
                }
                else
                {
                    _logger.Debug(caller, "There are no inserted photos yet...");
                }

                _logger.Debug(caller, "Ended");
            });
        }

        /// <summary>
        /// Upsert keyed by the exact order, sector and survey ids. Unlike the getters, these use
        /// ==, so ids that differ only in case create a separate row. A null model is ignored.
        /// </summary>
        public void UpdateOrCreate(SurveyStatViewModel surveyStatModel, bool alreadySyncedWithServer = false)
        {
            if (surveyStatModel == null)
            {
                return;
            }

            var feedbackEntity = _airlineReviewFeedbackRepository.FirstOrDefault(m
                => m.OrderId == surveyStatModel.OrderId && m.SectorId == surveyStatModel.SectorId
                    && m.SurveyId == surveyStatModel.SurveyId
            );
            var exists = feedbackEntity != null;
            if (!exists)
            {
                // CreateDateUtc is set only for new rows; existing rows keep their original
                // creation time.
                feedbackEntity = new AirlineReviewFeedbackEntity
                {
                    CreateDateUtc = SystemTime.UtcNow
                };
            }

            // ExternalId is copied even when it is empty, so a local save can clear an id that was
            // stored before.
            feedbackEntity.ExternalId = surveyStatModel.ExternalId;
            feedbackEntity.OrderId = surveyStatModel.OrderId;
            feedbackEntity.SurveyId = surveyStatModel.SurveyId;
            feedbackEntity.SectorId = surveyStatModel.SectorId;
            feedbackEntity.IsExperienceFinished = surveyStatModel.IsExperienceFinished;
            feedbackEntity.IsPostFlightFinished = surveyStatModel.IsPostFlightFinished;
            // The full model is stored as serialized text, while the separate id and flag columns
            // are kept for queries.
            feedbackEntity.AirlineReviewFeedback = BaseEntity.Serialize(surveyStatModel);
            feedbackEntity.UpdateDateUtc = SystemTime.UtcNow;
            // A local edit clears the sync time so the row is uploaded again. A copy received from
            // the server is stamped as synced.
            feedbackEntity.LastSuccessSyncDateUtc = alreadySyncedWithServer ? SystemTime.UtcNow : (DateTime?)null;

            if (exists)
            {
                _airlineReviewFeedbackRepository.Update(feedbackEntity);
            }
            else
            {
                _airlineReviewFeedbackRepository.Insert(feedbackEntity);
            }
        }

        /// <summary>
        /// Sends each pending stat once. Stats without an ExternalId go as inserts, and those with
        /// one go as updates. Each reply is written back as synced, and the local photos are then
        /// linked to the stat ids.
        /// </summary>
        public async Task UploadNewReviewFeedbackToServer()
        {
            await Task.Run(async () =>
            {
                var caller = $"{nameof(AirlineReviewFeedbackManager)}.{nameof(UploadNewReviewFeedbackToServer)}()";
                _logger.Debug(caller, "Start");

                if (HasFeedbacksToUpload())
                {
                    // Same filter as HasFeedbacksToUpload, materialized so that the rows are read
                    // once.
                    var feedbackView = _airlineReviewFeedbackRepository.All()
                        .Where(f => !f.LastSuccessSyncDateUtc.HasValue).ToArray();
                    var localStats = feedbackView.Select(m
                        => BaseEntity.Deserialize<SurveyStatViewModel>(m.AirlineReviewFeedback));
                    // Photos are cleared from the models sent with the stat, because photos go
                    // separately through SendPhotos. The sequence is lazy, so each of the two
                    // filters below deserializes the rows again and clears Photos on its own
                    // copies.
                    localStats = localStats.Select(s =>
                    {
                        s.Photos = null;
                        return s;
                    });

                    // Example: three pending rows, one with an empty ExternalId and two with ids,
                    // give new [1] and updated [2] in the log below.
                    var newStats = localStats.Where(s => string.IsNullOrWhiteSpace(s.ExternalId)).ToList();
                    var updatedStats = localStats.Where(s => !string.IsNullOrWhiteSpace(s.ExternalId)).ToList();

                    _logger.Debug(caller, $"Found feedbacks to upload: new [{newStats.Count}], updated [{updatedStats.Count}]");

                    if (newStats.Any())
                    {
                        var serverStats =
                            await _feedbackReviewService.SendFeedback(newStats, RequestPriority.Background, ActionEnum.Insert)
                                .ConfigureAwait(false);
                        _logger.Debug(caller, $"Received inserted stats from server: {serverStats.Count()}");
                        foreach (var serverStat in serverStats)
                        {
                            // A returned stat whose order, sector and survey ids match a local row
                            // overwrites that row, picking up the server's ExternalId. Otherwise
                            // it is inserted as a new synced row.
                            UpdateOrCreate(serverStat, true);
                        }
                        // Uses the server's reply here, so each photo gets the ExternalId that was
                        // just assigned, which makes it visible to HasPhotosToUpload.
                        UpdatePhotosInfo(serverStats);
                    }

                    if (updatedStats.Any())
                    {
                        var serverStats =
                            await _feedbackReviewService.SendFeedback(updatedStats, RequestPriority.Background, ActionEnum.Put)
                                .ConfigureAwait(false);
                        _logger.Debug(caller, $"Received updated stats from server: {serverStats.Count()}");
                        foreach (var serverStat in serverStats)
                        {
                            UpdateOrCreate(serverStat, true);
                        }
                        // Updated stats already carried their ExternalId, so the local list can
                        // supply the photo link.
                        UpdatePhotosInfo(updatedStats);
                    }
                }

                _logger.Debug(caller, "Finished");
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// The id check runs before any work is queued. An empty surveyId throws instead of
        /// returning, unlike the lookups in this class.
        /// </summary>
        public async Task DownloadUserFeedbacksFromServer(string surveyId)
        {
            var caller = $"{nameof(AirlineReviewFeedbackManager)}.{nameof(DownloadUserFeedbacksFromServer)}()";
            _logger.Debug(caller, "Start");

            if (string.IsNullOrEmpty(surveyId))
            {
                throw new NotSupportedException("surveyId should not be null or empty");
            }

            await Task.Run(async () =>
            {
                var serverStats = await _feedbackReviewService.DownLoadFeedbacks(surveyId, RequestPriority.Background, true)
                    .ConfigureAwait(false);
                _logger.Debug(caller, $"Downloaded user stats: {serverStats.Count()}");

                // Nothing is written when the server returns no stats.
                if (!serverStats.Any())
                {
                    return;
                }

                // The local survey is needed to attach full answer models to each downloaded
                // answer id.
                var localSurvey = _reviewManager.Get(surveyId);
                foreach (var stat in serverStats)
                {
                    _logger.Debug(caller, "Process stat from server with id: " + stat.ExternalId);
                    // The flag turns false only when the local survey is missing. A stat with no
                    // answers is therefore saved even then, and an answer id the survey cannot
                    // resolve still counts as found.
                    var allAnswersAreFound = true;
                    foreach (var userAnswerStat in stat.SurveyStatAnswers)
                    {
                        if (localSurvey != null)
                        {
                            userAnswerStat.Answer = localSurvey.FindAnswerModel(userAnswerStat.AnswerId);
                        }
                        else
                        {
                            allAnswersAreFound = false;
                            _logger.Warning(caller, "Review #" + stat.SurveyId +
                                                    " is not found in local database, impossible to map the answer models with user stats");
                            break;
                        }
                    }

                    if (allAnswersAreFound)
                    {
                        // Stored as already synced so it is not uploaded back. Its photos are
                        // upserted by ExternalId under the stat's sector and survey.
                        UpdateOrCreate(stat, true);
                        UpdateOrCreatePhotos(stat, true);
                    }
                    else
                    {
                        _logger.Warning(caller,
                            "Since survey is not loaded yet, cant process downloading user stats");
                    }
                }

                _logger.Debug($"{nameof(AirlineReviewFeedbackManager)}.{nameof(DownloadUserFeedbacksFromServer)}()",
                    "Finished");
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Checks run in a fixed order, and the first match decides the result: missing or
        /// cancelled order or sector, review window not open yet, no surveys, cancelled order
        /// without feedback, editing period over, intro still needed, then resuming at photos or at
        /// the experience. Invalid ids or any exception give Undefined.
        /// </summary>
        public ReviewActionEnum GetReviewAction(string orderId, string sectorId)
        {
            if (string.IsNullOrEmpty(orderId) || string.IsNullOrEmpty(sectorId))
            {
                return ReviewActionEnum.Undefined;
            }

            var caller =
                $"{nameof(AirlineReviewFeedbackManager)}.{nameof(GetReviewAction)}(orderId: {orderId}, sectorId: {sectorId})";
            _logger.Debug(caller);

            try
            {
                var order = GetOrder(orderId);
                if (order == null)
                {
                    _logger.Warning(caller, "Order not found. Action UnAvailable");
                    return ReviewActionEnum.UnAvailable;
                }

                var sector =
                    order.Air?.SectorsBest?.FirstOrDefault(s => s.SectorId.Equals(sectorId));
                if (sector == null || FlightStatusTypeEnum.FlightCanceled.IsOneOf(sector.ActualStatuses))
                {
                    _logger.Warning(caller, "Sector not found or cancelled. Action UnAvailable");
                    return ReviewActionEnum.UnAvailable;
                }

                // Before the review window opens, only a reminder is offered, unless the whole
                // order is cancelled.
                if (IsReviewBeforeDeprature(sector))
                {
                    if (order.IsOrderCancelled())
                    {
                        return ReviewActionEnum.UnAvailable;
                    }

                    return ReviewActionEnum.ShowReminder;
                }

                var surveys = _reviewManager.GetAll(SurveyTypeEnum.AirlineReview);
                if (surveys == null || !surveys.Any())
                {
                    _logger.Warning(caller, "Questions are not found. Action UnAvailable");
                    return ReviewActionEnum.UnAvailable;
                }

                // Only feedback rows with stored content count. The survey id is not part of the
                // match, so any survey's feedback for this order and sector qualifies.
                var feedback = _airlineReviewFeedbackRepository.FirstOrDefault(m
                    => m.OrderId.ToUpper() == orderId.ToUpper() && m.SectorId.ToUpper() == sectorId.ToUpper()
                                                                && !string.IsNullOrEmpty(m.AirlineReviewFeedback)
                );

                // A cancelled order still allows access to feedback that already exists.
                if (feedback == null && order.IsOrderCancelled())
                {
                    return ReviewActionEnum.UnAvailable;
                }

                // Once the post-flight span has passed, existing feedback can only be viewed, and
                // missing feedback can no longer be started.
                if (IsReviewNotEditable(sector))
                {
                    if (feedback == null)
                    {
                        return ReviewActionEnum.UnAvailable;
                    }

                    return ReviewActionEnum.EditingDisabled;
                }

                // The intro screen is shown only to users starting a new review, and only until
                // MarkIntroScreenIsShown records it for this sector.
                if (feedback == null && IsNeedToShowIntroScreen(sectorId))
                {
                    return ReviewActionEnum.GoToIntro;
                }

                // Existing feedback with at least one saved photo for this sector and survey
                // resumes at the photo screen. Otherwise the flow starts at the experience
                // questions.
                var fromLastQuestion = feedback != null && _photoManager.Count(sectorId, feedback.SurveyId) > 0;
                return fromLastQuestion ? ReviewActionEnum.GoToUploadPhotoScreen : ReviewActionEnum.GoToExperience;
            }
            catch (Exception ex)
            {
                _logger.Error(caller, ex.Message, ex);
            }

            _logger.Debug(caller, $"returns {ReviewActionEnum.Undefined}");
            return ReviewActionEnum.Undefined;
        }

        /// <summary>
        /// The flag is stored per sector in the deposit store. The lifted negation maps a stored
        /// true to false, a stored false to true, and a missing or null value to true.
        /// </summary>
        public bool IsNeedToShowIntroScreen(string sectorId)
        {
            var key = string.Format(GlobalConstants.DepositLabel.AirlineReviewIntroScreenIsShownLabel, sectorId);
            var isAlreadyShownValue = _depositManager.Get(key);
            var isAlreadyShown = BaseEntity.Deserialize<bool?>(isAlreadyShownValue);
            var result = !isAlreadyShown ?? true;
            return result;
        }

        /// <summary>
        /// Stores true under the same per-sector key that IsNeedToShowIntroScreen reads, so the
        /// intro is shown once per sector. It always returns true.
        /// </summary>
        public bool MarkIntroScreenIsShown(string sectorId)
        {
            _logger.Debug($"{nameof(AirlineReviewFeedbackManager)}.{nameof(MarkIntroScreenIsShown)}(sectorId: {sectorId})", string.Empty);
            var key = string.Format(GlobalConstants.DepositLabel.AirlineReviewIntroScreenIsShownLabel, sectorId);
            _depositManager.Set(key, BaseEntity.Serialize(true));
            return true;
        }

        /// <summary>
        /// Same case-insensitive match as Get, but rows with empty stored feedback do not count.
        /// </summary>
        public bool HasFeedback(string orderId, string sectorId)
        {
            if (string.IsNullOrEmpty(orderId) || string.IsNullOrEmpty(sectorId))
            {
                return false;
            }

            var feedback = _airlineReviewFeedbackRepository.FirstOrDefault(m =>
                orderId.Equals(m.OrderId, StringComparison.OrdinalIgnoreCase)
                && sectorId.Equals(m.SectorId,
                    StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(m.AirlineReviewFeedback)
            );

            return feedback != null;
        }

        /// <summary>
        /// The boundary is inclusive: a sector landed exactly MaxSpanForPostFlightReview ago is
        /// already locked.
        /// </summary>
        public bool IsReviewNotEditable(OrderAirItinerarySectorViewModel sector)
        {
            return sector.TimeAfterLanding >= GlobalConstants.AirlineReview.MaxSpanForPostFlightReview;
        }

        /// <summary>
        /// Returns false when the user, the order or the leg is missing, when the user already has
        /// approved photos, or when any sector of the trip has a Completed tutorial. It returns
        /// true when no sector of the leg has seen it. Otherwise the display condition picks the
        /// sectors that must all be NotShown, and this sector must have no photos.
        /// </summary>
        public bool IsNeedToShowPhotosTutorial(string orderId, string sectorId, PortionOfJourneyDisplayCondition displayCondition)
        {
            var caller = $@"{Caller}.{nameof(IsNeedToShowPhotosTutorial)}({orderId}, {sectorId}, {displayCondition})";
            var account = AuthManager.User;
            if (account?.UserStatistics == null)
            {
                _logger.Error(caller, "Account or is null or user statistics is null");
                return false;
            }

            if (account.UserStatistics.HasApprovedAirlineReviewPhotos)
            {
                _logger.Debug(caller, "User already has got approved potos in the past. Returns false");
                return false;
            }

            var order = GetOrder(orderId);
            // The leg is the one whose sectors include the requested sector id, compared
            // case-sensitively.
            var leg = order?.Air.AirItineraryBest.Legs.FirstOrDefault(p => p.Sectors.Any(s => s.SectorId.Equals(sectorId)));

            if (order == null || leg == null)
            {
                _logger.Error(caller, "order or leg not found by orderId");
                return false;
            }

            if (order.Air.SectorsBest.Any(p => GetPhotosTutorialState(orderId, p.SectorId) == UserTutorialStateEnum.Completed))
            {
                _logger.Debug(caller, "User has completed the tutorial for this trip. reutrns false");
                return false;
            }

            // Example: a leg has sectors A and B, and A has a stored state that is neither
            // NotShown nor Completed. This check fails for B. With FlightSector the scope is B
            // alone, so B with no photos returns true. With FlightLeg the scope includes A, so the
            // result is false.
            if (leg.Sectors.All(s => GetPhotosTutorialState(orderId, s.SectorId) == UserTutorialStateEnum.NotShown))
            {
                _logger.Debug(caller, "User has not been shown tutorial for this leg. returns true");
                return true;
            }

            OrderAirItinerarySectorViewModel[] sectors;
            switch (displayCondition)
            {
                case PortionOfJourneyDisplayCondition.FlightSector:
                    sectors = leg.Sectors.Where(p => p.SectorId.Equals(sectorId)).ToArray();
                    break;
                case PortionOfJourneyDisplayCondition.FlightLeg:
                    sectors = leg.Sectors;
                    break;
                case PortionOfJourneyDisplayCondition.Journey:
                    sectors = order.Air.SectorsBest;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(displayCondition));
            }

            // Matches photo rows of this sector from any survey or order, ignoring their sync
            // state.
            var hasPhotos =  _photoRepository.Any(p => p.SectorId.Equals(sectorId));
            if (!hasPhotos
                && sectors.All(p => GetPhotosTutorialState(orderId, p.SectorId) == UserTutorialStateEnum.NotShown))
            {
                _logger.Debug(caller, "User has not added photos for this flight and has not been shown the tutorial for this PortionOfJourneyDisplayCondition. returns true");
                return true;
            }

            return false;
        }

        /// <summary>
        /// The state is kept per order and sector in the deposit store, as the enum name that
        /// SetPhotosTutorialState writes.
        /// </summary>
        public UserTutorialStateEnum GetPhotosTutorialState(string orderId, string sectorId)
        {
            var key = string.Format(GlobalConstants.DepositLabel.UserTutorialPhotosTutorialStateLabel, orderId, sectorId);
            var value = _depositManager.Get(key);
            var state = UserTutorialStateEnum.NotShown;
            Enum.TryParse(value, out state);
            return state;
        }

        public void SetPhotosTutorialState(string orderId, string sectorId, UserTutorialStateEnum newState)
        {
            var key = string.Format(GlobalConstants.DepositLabel.UserTutorialPhotosTutorialStateLabel, orderId, sectorId);
            _depositManager.Set(key, newState.ToString());
        }

        /// <summary>
        /// Photos are matched by ExternalId only, and each one is re-pointed to the stat's sector
        /// and survey. A stat without photos writes nothing.
        /// </summary>
        private void UpdateOrCreatePhotos(SurveyStatViewModel surveyStatModel, bool alreadySyncedWithServer)
        {
            var photos = surveyStatModel.Photos ?? new SurveyPhotoViewModel[] {};
            foreach (var surveyPhotoViewModel in photos)
            {
                var photoEntity =
                    _photoRepository.FirstOrDefault(p => p.ExternalId.Equals(surveyPhotoViewModel.ExternalId));
                var exists = photoEntity != null;
                photoEntity = photoEntity ?? new AirlineReviewPhotoEntity {CreateDateUtc = SystemTime.UtcNow};
                photoEntity.ExternalId = surveyPhotoViewModel.ExternalId;
                photoEntity.SectorId = surveyStatModel.SectorId;
                photoEntity.SurveyId = surveyStatModel.SurveyId;
                photoEntity.PhotoBytes = surveyPhotoViewModel.Photo;
                photoEntity.UpdateDateUtc = SystemTime.UtcNow;

                if (exists)
                {
                    _photoRepository.Update(photoEntity);
                }
                else
                {
                    _photoRepository.Insert(photoEntity);
                }
            }
        }

        /// <summary>
        /// Every local photo of the stat's sector and survey gets the stat's ExternalId. The
        /// assignment runs lazily while Save enumerates the sequence. A null list is ignored.
        /// </summary>
        private void UpdatePhotosInfo(IEnumerable<SurveyStatViewModel> updatedStats)
        {
            if (updatedStats == null) return;

            foreach (var stat in updatedStats)
            {
                var photos = _photoManager.GetPhotos(stat.SectorId, stat.SurveyId);
                photos = photos.Select(p => { p.SurveyStatId = stat.ExternalId; return p; });
                _photoManager.Save(photos);
            }
        }

        /// <summary>
        /// The order id is matched case-sensitively. When no row matches, an empty string is
        /// deserialized, and callers treat a null result as a missing order.
        /// </summary>
        private OrderViewModel GetOrder(string orderId)
        {
            var orderEntity =
                 _orderRepository.FirstOrDefault(p => p.OrderId.Equals(orderId));

            return BaseEntity.Deserialize<OrderViewModel>(orderEntity?.Order ?? string.Empty);
        }

        /// <summary>
        /// The review opens OpenReviewBeforeDeparture ahead of the best known departure time. Until
        /// then, including that exact moment, this returns true.
        /// </summary>
        private bool IsReviewBeforeDeprature(OrderAirItinerarySectorViewModel sector)
        {
            return DateTime.UtcNow <= sector.DepartureDateBestUtc.Add(-GlobalConstants.AirlineReview.OpenReviewBeforeDeparture);
        }
    }
}
