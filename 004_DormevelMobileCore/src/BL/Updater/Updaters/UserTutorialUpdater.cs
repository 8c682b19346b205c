/*
 * Works out which tutorials need downloading, then fetches and stores them one at a time.
 * GetUpdateParams reads every TutorialEntity row. An empty table gets a placeholder UNDEFINED row
 * and a request for the whole list. A failed placeholder is retried after UpdateInterval. Each
 * typed tutorial older than UserTutorialUpdateInterval becomes an item carrying its type, language
 * and content hash. ProceedUpdateWithParams walks those items, uses the tutorial service to
 * download and the tutorial manager to store results, and raises a started and a finished event
 * for each item. Forced updates produce no parameters.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BRIRIBEX.Web.Models.MobileContent.UserTutorial;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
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
using JetBrains.Annotations;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters
{
    public class UserTutorialUpdater : BaseUpdater, IUpdater
    {
        public UserTutorialUpdater([NotNull] UpdateType                     updateType,
                                   [NotNull] IUpdaterDeposit                updaterDeposit,
                                   [NotNull] IAppSettingsManager            settingsManager,
                                   [NotNull] IRepository<TutorialEntity>    tutorialRepository,
                                   [NotNull] ITutorialManager               tutorialManager,
                                   [NotNull] ITutorialService               tutorialService,
                                   [NotNull] ILogger     logger)
            : base(updateType, updaterDeposit, settingsManager, logger)
        {
            _tutorialRepository    = tutorialRepository;
            _tutorialManager       = tutorialManager;
            _tutorialService       = tutorialService;
        }

        protected override string Caller => "UserTutorialUpdater";

        [CanBeNull]
        protected override BaseUpdateItem GetUpdateParams()
        {
            // Returns null only when an exception is thrown. Otherwise it returns a parameter
            // object, possibly with an empty TutorialTypeList, and then ProceedUpdateWithParams
            // raises no events.
            string methodName = Caller + ".GetUpdateParams()";
                {
                try
                {
                    TutorialEntity[]          tutorialsEntity = _tutorialRepository.All()?.ToArray();
                    UserTutorialUpdateParams updateParams  = new UserTutorialUpdateParams();

                    if (tutorialsEntity == null || !tutorialsEntity.Any())
                    {
                        Logger.Debug(methodName, "No tutorials found in db. Need to download tutorial list.");
                        // Inserting the UNDEFINED row means later calls find the table non-empty
                        // and judge the initial download by this row's UpdateResult and dates
                        // instead.
                        TutorialEntity tutorial = new TutorialEntity { CreateDateUtc = DateTime.UtcNow, TutorialType = TutorialType.UNDEFINED };
                        _tutorialRepository.Insert(tutorial);
                        updateParams.TutorialTypeList.Add(new UserTutorialUpdateItem(TutorialType.UNDEFINED));
                        return updateParams;
                    }

                    TutorialEntity initialEntity =
                        tutorialsEntity.FirstOrDefault(t => t.TutorialType == TutorialType.UNDEFINED);

                    // Only a placeholder whose last result is Fail is reconsidered, using the
                    // general UpdateInterval. An expired row with FailUpdateCount above zero is
                    // reset and restamped rather than retried, so the retry waits one more
                    // interval. With a count of zero, the method returns a list holding just the
                    // UNDEFINED item and skips the per-tutorial checks.
                    if (initialEntity != null && initialEntity.UpdateResult == UpdateResult.Fail)
                    {
                        //  check If date is expired
                        if (DateTime.UtcNow - initialEntity.UpdateDateUtc > GlobalConstants.Update.UpdateInterval)
                        {
                            if (initialEntity.FailUpdateCount > 0)
                            {
                                Logger.Debug(methodName, "Reset FailUpdateCount for initial load entity");

                                initialEntity.UpdateDateUtc   = DateTime.UtcNow;
                                initialEntity.FailUpdateCount = 0;
                                _tutorialRepository.Update(initialEntity);
                            }
                            else
                            {
                                Logger.Debug(methodName, "Try to load all tutorials from scratch again");
                                updateParams.TutorialTypeList.Add(new UserTutorialUpdateItem(TutorialType.UNDEFINED));
                                return updateParams;
                            }
                        }
                    }

                    // The placeholder is excluded here. Typed rows past UserTutorialUpdateInterval
                    // follow the same rule: reset when FailUpdateCount is above zero, otherwise
                    // request an update.
                    foreach (TutorialEntity tutorialEntity in tutorialsEntity)
                    {
                        //  check If date is expired
                        if (tutorialEntity.TutorialType != TutorialType.UNDEFINED &&
                            DateTime.UtcNow - tutorialEntity.UpdateDateUtc > GlobalConstants.Update.UserTutorialUpdateInterval)
                        {
                            if (tutorialEntity.FailUpdateCount > 0)
                            {
                                Logger.Debug(methodName, "Reset FailUpdateCount");

                                tutorialEntity.UpdateDateUtc   = DateTime.UtcNow;
                                tutorialEntity.FailUpdateCount = 0;
                                _tutorialRepository.Update(tutorialEntity);
                            }
                            else
                            {
                                Logger.Debug(methodName, "User tutorial needs to be updated");
                                // The stored ContentHashKey is sent only when images are loaded
                                // and the Tutorial text is non-empty; otherwise 0 is sent.
                                // Example: ImagesLoaded true with an empty Tutorial gives 0.
                                updateParams.TutorialTypeList.Add(new UserTutorialUpdateItem(tutorialEntity.TutorialType,
                                                                                             tutorialEntity.LanguageId,
                                                                                             tutorialEntity.ImagesLoaded && !string.IsNullOrEmpty(tutorialEntity.Tutorial)
                                                                                                 ? tutorialEntity.ContentHashKey
                                                                                                 : 0));
                            }
                        }
                    }

                    Logger.Debug(methodName, "User Tutorials is Up to Date");

                    return updateParams;
                }
                catch (Exception e)
                {
                    Logger.Error(methodName, e.Message, e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Always yields null, so forcing this updater supplies no items.
        /// </summary>
        [CanBeNull]
        protected override BaseUpdateItem GetForceUpdateParams(params object[] args)
        {
            return null;
        }

        /// <summary>
        /// Items run one after another in list order, each with its own started and finished event.
        /// No in-progress flag guards this method.
        /// </summary>
        protected override async Task ProceedUpdateWithParams([NotNull] BaseUpdateItem updateParams,
                                                              RequestPriority           priority)
        {
            var methodName = Caller + ".ProceedUpdateWithParams()";
            {
                UserTutorialUpdateFinishedEventArgs result = new UserTutorialUpdateFinishedEventArgs(false, null);

                if (updateParams == null)
                {
                    RaiseUpdateFinished(true, result);
                    return;
                }

                if (!(updateParams is UserTutorialUpdateParams userTutorialUpdateParams))
                {
                    RaiseUpdateFinished(updateParams.RaiseEvents, result);
                    return;
                }

                Logger.Debug(methodName, "Start Update");

                foreach (UserTutorialUpdateItem updateItem in userTutorialUpdateParams.TutorialTypeList)
                {
                    var updateItemResult = new UserTutorialUpdateFinishedEventArgs(false, null);
                    RaiseUpdateStarted(updateParams.RaiseEvents, new UserTutorialUpdateStartedEventArgs());
                    try
                    {
                        // An UNDEFINED item requests the full tutorial list and passes it to the
                        // manager in one call. The manager's return value becomes the item's
                        // success flag.
                        if (updateItem.TutorialType == TutorialType.UNDEFINED)
                        {
                            var tutorials = await _tutorialService.GetUserTutorials(RequestPriority.Background);
                            updateItemResult.IsSuccess = await _tutorialManager.UpdateTutorial(tutorials);
                            Logger.Debug(methodName, "Tutorials list successfully downloaded");
                        }
                        else
                        {
                            // A missing Hash is sent as 0. When the service returns no model, the
                            // manager resets the tutorial's last-update dates instead of storing
                            // content, and that call's result decides success.
                            var tutorialModel = await _tutorialService.GetUpdatedUserTutorial(RequestPriority.Background, updateItem.TutorialType, updateItem.LanguageId, updateItem.Hash ?? 0);
                            if (tutorialModel == null)
                            {
                                updateItemResult.IsSuccess = _tutorialManager.ResetTutorialLastUpdateDates(updateItem.TutorialType, updateItem.LanguageId);
                            }
                            else
                            {
                                updateItemResult.IsSuccess = await _tutorialManager.UpdateTutorial(tutorialModel);
                            }
                            Logger.Debug(methodName, "Tutorial Updated successfully");
                        }
                    }
                    catch (Exception e)
                    {
                        // Marks this type and language as failed before rethrowing. The rethrow
                        // ends the loop, so later items in the list are not attempted in this
                        // call.
                        _tutorialManager.ProcessAsFailedUpdate(updateItem.TutorialType, updateItem.LanguageId);
                        Logger.Error(methodName, e.Message, e);
                        updateItemResult = new UserTutorialUpdateFinishedEventArgs(false, e);
                        throw;
                    }
                    finally
                    {
                        // Runs on success and failure alike, so listeners receive the error args
                        // set in the catch block before the exception leaves the method.
                        RaiseUpdateFinished(updateParams.RaiseEvents, updateItemResult);
                    }
                }
            }
        }

        #region Fields 

        private readonly IRepository<TutorialEntity> _tutorialRepository;
        private readonly ITutorialManager            _tutorialManager;
        private readonly ITutorialService            _tutorialService;

        #endregion
    }
}
