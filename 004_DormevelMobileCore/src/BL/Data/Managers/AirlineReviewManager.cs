/*
 * Keeps the app's airline review surveys as one serialized list in the first row of the review
 * repository, and lets callers read the part of it that matches the current UI language.
 * UpdateEntity merges a batch of server surveys of one type into that list. Every call also
 * records on the row whether the update succeeded and how many times in a row it has failed. The
 * read methods all go through GetSurveysForCulture, which deserializes the stored list again on
 * each call. Two flags in the deposit store track whether the photo instructions were already
 * shown and how often the user declined the review prompt.
 */
using BRIRIBEX.MiscModels.Surveys;
using BRIRIBEX.Web.Models.SurveyModels;
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.Localization.Contracts;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview.Mappers;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    public sealed class AirlineReviewManager : IAirlineReviewManager
    {
        /// <summary>
        /// English Language
        /// </summary>
        private const string DEFAULT_LANGUAGE_CODE = "EN";

        private readonly IDepositManager _depositManager;

        private readonly IAppSettingsManager _settingsManager;

        private readonly IRepository<AirlineReviewEntity> _airlineReviewRepository;

        private readonly ILocalize _localizer;

        private readonly ILogger _logger;

        /// <summary>
        /// Upper-cased with the invariant culture because GetSurveysForCulture compares LanguageId
        /// with case-sensitive Equals; a culture code "de" becomes "DE".
        /// </summary>
        private string CurrentCultureCode => _localizer.GetCurrentCultureCode().ToString().ToUpperInvariant();


        public AirlineReviewManager(IRepository<AirlineReviewEntity> airlineReviewRepository,
            ILocalize localizer, ILogger logger, IAppSettingsManager settingsManager, IDepositManager depositManager)
        {
            _airlineReviewRepository = airlineReviewRepository;
            _logger = logger;
            _depositManager = depositManager;
            _settingsManager = settingsManager;
            _localizer = localizer;
        }

        public List<SurveyViewModel> GetAll()
        {
            return GetSurveysForCulture().ToList();
        }

        public List<SurveyViewModel> GetAll(SurveyTypeEnum type)
        {
            return GetSurveysForCulture().Where(m => m.SurveyType == type).ToList();
        }

        public SurveyViewModel Get(string surveyId)
        {
            // Both sides are upper-cased, so "abc" and "ABC" name the same survey; only surveys in
            // the current or fallback language are searched.
            return GetSurveysForCulture().FirstOrDefault(m => m.ExternalId.ToUpper() == surveyId.ToUpper());
        }

        public SurveyViewModel GetActiveReview()
        {
            // Returns the first active survey in stored order, or null when none is active or
            // nothing is stored.
            return GetSurveysForCulture().FirstOrDefault(r => r.IsActive);
        }

        public bool UpdateEntity(IEnumerable<SurveyModel> surveys, SurveyTypeEnum surveyType)
        {
            _logger.Debug("AirlineReviewManager.UpdateEntity()", "Update ActiveReview Entity");

            // Materializes the sequence once so it is not enumerated again by later LINQ calls.
            var surveyModels = surveys as SurveyModel[] ?? surveys.ToArray();

            var isUpdateSuccessfull = false;

            // Only the first row is read and written, so the whole survey list lives in a single
            // entity.
            var entity = _airlineReviewRepository.All().FirstOrDefault();

            var isUpdate = false;

            try
            {
                var serverViewModels =
                    surveyModels.Select(m => SurveyViewModelMapper.Map(new SurveyViewModel(), m))
                        .ToArray();

                if (entity != null)
                {
                    isUpdate = true;

                    // An existing row with an empty server batch is left as it is and counts as a
                    // failed update.
                    if (serverViewModels.Any())
                    {
                        // An existing row without stored text takes the server list unchanged and
                        // needs no merge.
                        if (string.IsNullOrEmpty(entity.AirlineReview))
                        {
                            entity.AirlineReview = BaseEntity.Serialize(serverViewModels);
                            isUpdateSuccessfull = true;
                        }
                        else
                        {
                            var currentReviews =
                                BaseEntity.Deserialize<IEnumerable<SurveyViewModel>>(entity.AirlineReview)
                                    .ToList();
                            // Only stored surveys of the requested type take part in the merge;
                            // stored surveys of other types pass through untouched.
                            var currentIds =
                                currentReviews.Where(s => s.SurveyType == surveyType).Select(m => m.ExternalId)
                                    .ToArray();
                            var serverIds = serverViewModels.Select(m => m.ExternalId).ToArray();

                            // Stored surveys of this type that the server no longer sends are kept
                            // but switched off. With stored A,B and server B,C, A is deactivated,
                            // B is replaced and C is appended.
                            var disableLocalIds = currentIds.Except(serverIds).ToArray();
                            for (int i = 0; i < disableLocalIds.Length; i++)
                            {
                                var disableItem =
                                    currentReviews.FirstOrDefault(
                                        m => m.ExternalId.ToUpper() == disableLocalIds[i].ToUpper());
                                if (disableItem != null) disableItem.IsActive = false;
                            }

                            // Surveys known on both sides are swapped in place at their stored
                            // index, so the list order stays the same.
                            var existingIds = serverIds.Intersect(currentIds).ToArray();
                            for (int i = 0; i < existingIds.Length; i++)
                            {
                                var currentItem =
                                    currentReviews.FirstOrDefault(
                                        m => m.ExternalId.ToUpper() == existingIds[i].ToUpper());
                                var serverItem =
                                    serverViewModels.FirstOrDefault(m => m.ExternalId.ToUpper() == existingIds[i].ToUpper());
                                var index = currentReviews.IndexOf(currentItem);
                                currentReviews[index] = serverItem;
                            }


                            // Server surveys not stored yet are appended to the end of the list.
                            var newServerIds = serverIds.Except(currentIds).ToArray();
                            for (int i = 0; i < newServerIds.Length; i++)
                            {
                                var newServerItem =
                                    serverViewModels.FirstOrDefault(
                                        m => m.ExternalId.ToUpper() == newServerIds[i].ToUpper());
                                if (newServerItem != null) currentReviews.Add(newServerItem);
                            }


                            entity.AirlineReview = BaseEntity.Serialize(currentReviews);
                            isUpdateSuccessfull = true;
                        }
                    }
                }
                else
                {
                    if (serverViewModels.Any())
                    {
                        entity = new AirlineReviewEntity()
                        {
                            CreateDateUtc = DateTime.UtcNow,
                            AirlineReview = BaseEntity.Serialize(serverViewModels)
                        };
                        isUpdateSuccessfull = true;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("AirlineReviewManager.UpdateEntity()", ex.Message, ex);
            }
            finally
            {
                // The finally block runs even after an exception, so a failed first update still
                // inserts a row that carries only its dates and failure data.
                if (entity == null)
                {
                    entity = new AirlineReviewEntity() {CreateDateUtc = DateTime.UtcNow};
                }

                // On failure the timestamp is set back by one AirlineReviewUpdateInterval instead
                // of being set to now.
                entity.UpdateDateUtc = isUpdateSuccessfull ? DateTime.UtcNow : DateTime.UtcNow.Add(-GlobalConstants.Update.AirlineReviewUpdateInterval);

                // Counts failures in a row and resets to zero after any success.
                entity.FailUpdateCount = isUpdateSuccessfull ? 0 : entity.FailUpdateCount + 1;

                entity.UpdateResult = isUpdateSuccessfull ? UpdateResult.Success : UpdateResult.Fail;

                // isUpdate depends only on whether a row existed before the call, not on whether
                // the merge succeeded.
                if (isUpdate)
                {
                    _logger.Debug("AirlineReviewManager.UpdateEntity()", "Update");
                    _airlineReviewRepository.Update(entity);
                }
                else
                {
                    _logger.Debug("AirlineReviewManager.UpdateEntity()", "Insert");
                    _airlineReviewRepository.Insert(entity);
                }
            }

            return isUpdateSuccessfull;
        }

        /// <summary>
        /// Returns true only on the first call, when no stored true flag exists. It then stores
        /// true, so every later call returns false.
        /// </summary>
        public bool IsAirlineReviewShownFirstTime()
        {
            var label = GlobalConstants.DepositLabel.AirlineReviewInstructionsForPhotoLabel;

            var depositValue = _depositManager.Get(label);
            var entity = BaseEntity.Deserialize<bool?>(depositValue);
            if(entity != null && (bool)entity)
            {
                return false;
            }
            else
            {
                _depositManager.Set(label, BaseEntity.Serialize(true));
                return true;
            }
        }

        public void HandleNoThanksClicked()
        {
            var label = _depositManager.Get(GlobalConstants.DepositLabel.AirlineReviewNoThanksClicksAmountLabel);

            var entity = BaseEntity.Deserialize<int?>(label);

            // Lifted arithmetic turns a missing count (null + 1) into null, which ?? replaces with
            // 1.
            int? newClicksAmount = entity + 1 ?? 1;

            // Clicks one and two are stored. On the third (2 + 1 = 3) the count is not stored and
            // the review setting is switched off. Later clicks compute 3 again and take the same
            // branch.
            if(newClicksAmount < 3)
            {
                _depositManager.Set(GlobalConstants.DepositLabel.AirlineReviewNoThanksClicksAmountLabel, BaseEntity.Serialize(newClicksAmount));
            }
            else
            {
                var settings = _settingsManager.GetSettings();

                // Saves nothing when reviews are already disabled.
                if (!settings.IsReview)
                {
                    return;
                }
                settings.IsReview = false;
                _settingsManager.UpdateSettings(settings);
            }
        }


        private IEnumerable<SurveyViewModel> GetSurveysForCulture()
        {
            // Picks the first row that has stored review text, or returns an empty list when there
            // is none.
            var inDb = _airlineReviewRepository.FirstOrDefault(m => !string.IsNullOrEmpty(m.AirlineReview));
            if(inDb == null)
                return new List<SurveyViewModel>();

            var inDbEntity = inDb.AirlineReview;

            var surveys = BaseEntity.Deserialize<List<SurveyViewModel>>(inDbEntity);

            var currentCultureCode = CurrentCultureCode;
            IEnumerable<SurveyViewModel> results;

            // Falls back to English only when no survey at all matches the current culture, not
            // per survey.
            if (surveys.Any(r => r.LanguageId.Equals(currentCultureCode)))
                results = surveys.Where(r => r.LanguageId.Equals(currentCultureCode));
            else
                results = surveys.Where(r => r.LanguageId.Equals(DEFAULT_LANGUAGE_CODE));

            // The returned Where is lazy; the public methods materialize it or take a single item
            // from it.
            return results;
        }
    }
}
