/*
 * Decides when the stored airline survey data is due for a refresh and runs that refresh through
 * the base updater pipeline. GetUpdateParams decides from the stored entity's update time and fail
 * count. ProceedUpdateWithParams fetches surveys from the service, hands them to the manager to
 * store, and publishes started and finished messages. On failure it has the manager mark the
 * attempt as failed and then rethrows, leaving the base class to log the error.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BRIRIBEX.MiscModels.Surveys;
using BRIRIBEX.Web.Models.SurveyModels;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Model;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters
{
    public sealed class AirlineReviewUpdater : BaseUpdater
    {
        private readonly IRepository<AirlineReviewEntity> _airlineReviewRepository;
        private readonly IAirlineReviewManager _airlineReviewManager;
        private readonly IAirlineReviewService _airlineReviewService;

        protected override string Caller => "AirlineReviewUpdater";

        public AirlineReviewUpdater(
            UpdateType updateType,
            IUpdaterDeposit updaterDeposit,
            IAppSettingsManager settingsManager,
            IRepository<AirlineReviewEntity> airlineReviewRepository,
            IAirlineReviewManager airlineReviewManager,
            IAirlineReviewService airlineReviewService,
            ILogger logger)
            : base(updateType, updaterDeposit, settingsManager, logger)
        {
            _airlineReviewRepository = airlineReviewRepository;
            _airlineReviewManager = airlineReviewManager;
            _airlineReviewService = airlineReviewService;
        }

        protected override BaseUpdateItem GetUpdateParams()
        {
            var methodName = Caller + ".GetUpdateParams()";

            try
            {
                // Only the first stored record is consulted. No record at all means nothing has
                // been loaded yet, so an update is due.
                var entity = _airlineReviewRepository.All().FirstOrDefault();

                var currentUpdateItem = new AirlineReviewUpdateItem();

                if (entity == null)
                {
                    Logger.Debug(methodName, "Airline Review Need to Update");

                    return currentUpdateItem;
                }

                // Once the interval has passed, a record with failures is not updated right away:
                // its date is reset to now, its count to zero, and the method falls through to
                // report up to date. For example, after one failed attempt, the next due check
                // only resets the record, and a full further interval must pass before an item is
                // returned.
                if (DateTime.UtcNow - entity.UpdateDateUtc > GlobalConstants.Update.AirlineReviewUpdateInterval)
                {
                    if (entity.FailUpdateCount > 0)
                    {
                        Logger.Debug(methodName, "Reset FailUpdateCount");
                        entity.UpdateDateUtc = DateTime.UtcNow;
                        entity.FailUpdateCount = 0;
                        _airlineReviewRepository.Update(entity);
                    }
                    else
                    {
                        Logger.Debug(methodName, "Airline Review Need to Update");

                        return currentUpdateItem;
                    }
                }

                Logger.Debug(methodName, "Airline Review is Up to Date");

                // Returning null tells the base Update method to skip this round.
                return null;
            }
            catch (Exception e)
            {
                Logger.Error(methodName, e.Message, e);
                // Any error while checking also yields null, so a failed check skips the update
                // instead of forcing one.
                return null;
            }
        }

        protected override BaseUpdateItem GetForceUpdateParams(object[] args)
        {
            // Always returns an item, so a forced update always reaches ProceedUpdateWithParams.
            return new AirlineReviewUpdateItem();
        }

        protected override async Task ProceedUpdateWithParams(BaseUpdateItem updateParams, RequestPriority priority)
        {
            var methodName = Caller + ".ProceedUpdateWithParams()";

            var eventArgs = new AirlineReviewUpdateFinishedEventArgs(false, null);

            // A null item still publishes a finished message, with events forced on and IsSuccess
            // false, and it still records the last update date through the base class.
            if (updateParams == null)
            {
                RaiseUpdateFinished(true, eventArgs);

                return;
            }

            if (!(updateParams is AirlineReviewUpdateItem))
            {
                RaiseUpdateFinished(updateParams.RaiseEvents, eventArgs);

                return;
            }

            Logger.Debug(methodName, "Start Update");
            RaiseUpdateStarted(updateParams.RaiseEvents, new AirlineReviewUpdateStartedEventArgs());

            try
            {
                var airlineReviews = await _airlineReviewService.GetSurveys(SurveyTypeEnum.AirlineReview, priority);

                // IsSuccess reflects what the manager reports after storing the data, not merely
                // that the fetch completed.
                eventArgs.IsSuccess = _airlineReviewManager.UpdateEntity(airlineReviews, SurveyTypeEnum.AirlineReview);

                Logger.Info(methodName, "Successfully Updated");
            }
            catch (Exception e)
            {
                Logger.Error(methodName, e.Message, e);

                // Null data with the Undefined type is how the manager is told that this attempt
                // failed.
                _airlineReviewManager.UpdateEntity(null, SurveyTypeEnum.Undefined); // mark updating as fail

                RaiseUpdateFinished(updateParams.RaiseEvents, new AirlineReviewUpdateFinishedEventArgs(false, e));

                // Rethrown so BaseUpdater logs the failure. The finally block below still runs, so
                // this path publishes a second finished message, with IsSuccess false.
                throw;
            }
            finally
            {
                RaiseUpdateFinished(updateParams.RaiseEvents, eventArgs);
            }
        }
    }
}
