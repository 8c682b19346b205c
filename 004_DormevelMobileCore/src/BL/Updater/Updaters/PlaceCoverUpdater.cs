/*
 * Keeps a local cache of cover images for the arrival metro areas of upcoming orders and shared
 * trips. GetLocationList gathers the metro IDs, and GetUpdateParams picks the ones that have no
 * stored record, or have an empty cover whose interval has passed. ProceedUpdateWithParams fetches
 * each image through the content service and inserts or updates one PlaceCoverEntity per location.
 * Each record's UpdateDateUtc, FailUpdateCount and UpdateResult decide when GetUpdateParams next
 * selects that location.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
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
using AppSettingsManager = Dormevel.Mobile.Core.AL.Settings.Managers.Contracts.IAppSettingsManager;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters
{
    public sealed class PlaceCoverUpdater : BaseUpdater
    {
        private readonly IRepository<PlaceCoverEntity> _placeCoverRepository;
        private readonly IOrderManager _orderManager;
        private readonly ISharedTripManager _sharedTripManager;
        private readonly IContentService _contentService;

        protected override string Caller => nameof(PlaceCoverUpdater);

        public PlaceCoverUpdater(
            UpdateType updateType,
            IUpdaterDeposit updaterDeposit,
            AppSettingsManager settingsManager,
            IRepository<PlaceCoverEntity> placeCoverRepository,
            IOrderManager orderManager,
            ISharedTripManager sharedTripManager,
            IContentService contentService,
            ILogger logger)
            : base(updateType, updaterDeposit, settingsManager, logger)
        {
            _placeCoverRepository = placeCoverRepository;
            _sharedTripManager = sharedTripManager;
            _orderManager = orderManager;
            _contentService = contentService;
        }

        /// <summary>
        /// Returns null when the location list could not be built or no location needs work.
        /// Locations are matched to stored records case-insensitively, and a location whose stored
        /// cover is non-empty is never selected here.
        /// </summary>
        protected override BaseUpdateItem GetUpdateParams()
        {
            var locationList = GetLocationList();
            if (locationList == null)
            {
                return null;
            }
            var methodName = Caller + ".GetUpdateParams()";
            var updateParams = new PlaceCoverUpdateParams();
            foreach (var location in locationList)
            {
                try
                {
                    var entity = _placeCoverRepository
                        .FirstOrDefault(m => m.Location.Equals(location, StringComparison.OrdinalIgnoreCase));
                    if (entity == null)
                    {
                        updateParams.LocationsList.Add(location);
                        continue;
                    }
                    // A record that failed last time is not retried in this pass. Its counter is
                    // cleared and UpdateDateUtc is set to now, so on a later pass it is selected
                    // only after a full PlaceCoverUpdateInterval, and only if its cover is still
                    // empty.
                    if (entity.FailUpdateCount > 0)
                    {
                        Logger.Debug(methodName, "Reset FailUpdateCount");
                        entity.UpdateDateUtc = DateTime.UtcNow;
                        entity.FailUpdateCount = 0;
                        _placeCoverRepository.Update(entity);
                        continue;
                    }
                    // Elapsed time counts from UpdateDateUtc, which failed fetches in
                    // ProceedUpdateWithParams may have moved into the future.
                    if ((entity.Cover == null || entity.Cover.Length == 0))
                    {
                        if (DateTime.UtcNow - entity.UpdateDateUtc > GlobalConstants.Update.PlaceCoverUpdateInterval)
                        {
                            updateParams.LocationsList.Add(location);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An error for one location is logged and skips only that location.
                    Logger.Error(methodName, ex.Message, ex);
                }
            }
            return updateParams.LocationsList.Count > 0 ? updateParams : null;
        }

        /// <summary>
        /// Builds a single-location request from the first argument's string form and bypasses the
        /// selection rules. A null first argument puts a null entry in the list.
        /// </summary>
        protected override BaseUpdateItem GetForceUpdateParams(object[] args)
        {
            var updateParams = new PlaceCoverUpdateParams();
            updateParams.LocationsList.Add(args[0]?.ToString());
            return updateParams;
        }

        /// <summary>
        /// Handles locations one at a time, raising a started and a finished event for each. A null
        /// request still reports finished, passing true as the events flag. A request with an empty
        /// list reports finished with its own RaiseEvents flag.
        /// </summary>
        protected override async Task ProceedUpdateWithParams(BaseUpdateItem updateParams, RequestPriority priority)
        {
            var methodName = Caller + ".ProceedUpdateWithParams()";
            var result = new PlaceCoverUpdateFinishedEventArgs(false, "");
            if (updateParams == null)
            {
                RaiseUpdateFinished(true, result);
                return;
            }
            var argsParams = updateParams as PlaceCoverUpdateParams;
            if (argsParams?.LocationsList?.Count == 0)
            {
                RaiseUpdateFinished(updateParams.RaiseEvents, result);
                return;
            }
            Logger.Debug(methodName, "Start Update");
            foreach (var updateItemLocation in argsParams.LocationsList)
            {
                RaiseUpdateStarted(updateParams.RaiseEvents, new PlaceCoverUpdateStartedEventArgs(updateItemLocation));
                var resultByLocation = new PlaceCoverUpdateFinishedEventArgs(false, updateItemLocation);
                // Looked up before the fetch so the finally block knows whether to Update or
                // Insert.
                var placeCoverEnity = _placeCoverRepository
                    .FirstOrDefault(m => m.Location.Equals(updateItemLocation, StringComparison.OrdinalIgnoreCase));
                var isExistingEntity = placeCoverEnity != null;
                try
                {
                    var cover = await _contentService.GetImageContent(updateItemLocation, priority);
                    // A null response or null content leaves IsSuccess false, and the finally
                    // block records that as a failure.
                    var bytes = cover?.Content;
                    if (isExistingEntity)
                    {
                        if (bytes != null)
                        {
                            placeCoverEnity.Cover = bytes;
                            resultByLocation.IsSuccess = true;
                        }
                    }
                    else
                    {
                        placeCoverEnity = new PlaceCoverEntity();
                        if (bytes != null)
                        {
                            placeCoverEnity.CreateDateUtc = DateTime.UtcNow;
                            placeCoverEnity.Cover = bytes;
                            resultByLocation.IsSuccess = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // HTTP request errors are logged by message only, while other exceptions also
                    // hand the exception object to the logger.
                    if (ex is System.Net.Http.HttpRequestException)
                    {
                        Logger.Error(methodName + $"({updateItemLocation})", ex.Message);
                    }
                    else
                    {
                        Logger.Error(methodName + $"({updateItemLocation})", ex.Message, ex);
                    }
                    // The replaced result lets the finished event carry the exception. The rethrow
                    // ends the loop, so later locations in this request are not processed,
                    // although the finally block still stores this one.
                    resultByLocation = new PlaceCoverUpdateFinishedEventArgs(false, updateItemLocation, ex);
                    throw;
                }
                finally
                {
                    // This is null only when the fetch threw for a location with no record; a
                    // record is still created so the failure is tracked.
                    if (placeCoverEnity == null)
                    {
                        placeCoverEnity = new PlaceCoverEntity
                        {
                            CreateDateUtc = DateTime.UtcNow
                        };
                    }
                    if (resultByLocation.IsSuccess)
                    {
                        placeCoverEnity.UpdateDateUtc = DateTime.UtcNow;
                    }
                    else
                    {
                        // On failure UpdateDateUtc moves forward by FailUpdateInterval. A
                        // never-dated record starts at now plus the interval; a dated one grows
                        // from its previous value, so with interval F a record dated T becomes
                        // T+F, then T+2F after another failure.
                        placeCoverEnity.UpdateDateUtc = placeCoverEnity.UpdateDateUtc == DateTime.MinValue
                            ? DateTime.UtcNow.Add(GlobalConstants.Update.FailUpdateInterval)
                            : placeCoverEnity.UpdateDateUtc.Add(GlobalConstants.Update.FailUpdateInterval);
                    }
                    placeCoverEnity.Location = updateItemLocation;
                    // GetUpdateParams checks this counter to reset the record instead of fetching
                    // it again.
                    placeCoverEnity.FailUpdateCount = resultByLocation.IsSuccess ? 0 : placeCoverEnity.FailUpdateCount + 1;
                    placeCoverEnity.UpdateResult = resultByLocation.IsSuccess ? UpdateResult.Success : UpdateResult.Fail;

                    if (isExistingEntity)
                    {
                        _placeCoverRepository.Update(placeCoverEnity);
                    }
                    else
                    {
                        _placeCoverRepository.Insert(placeCoverEnity);
                    }

                    RaiseUpdateFinished(updateParams.RaiseEvents, resultByLocation);
                }
            }
        }

        /// <summary>
        /// Collects the distinct arrival MetroID values from every sector of the upcoming orders
        /// and the shared trips. A shared trip with its own Sector adds only that sector; otherwise
        /// it adds all sectors of its order's best itinerary. Union merges the sector objects, then
        /// Distinct removes repeated metro IDs. Any exception while walking them is logged at Info
        /// level and makes the whole result null.
        /// </summary>
        private List<string> GetLocationList()
        {
            try
            {
                var locationList = _orderManager.GetAllUpcomings()
                    .SelectMany(m => m.Air.AirItineraryBest.Legs
                        .SelectMany(l => l.Sectors))
                    .Union(_sharedTripManager.GetAll()
                        .SelectMany(p =>
                            p.Sector == null
                                ? p.Order.Air.AirItineraryBest.Legs
                                    .SelectMany(l => l.Sectors)
                                : new[] {p.Sector}))
                    .Select(p => p.ArrivalLocation.MetroID)
                    .Distinct()
                    .ToList();
                return locationList;
            }
            catch (Exception ex)
            {
                Logger.Info($"{nameof(PlaceCoverUpdater)}.{nameof(GetLocationList)}()", ex.Message, ex);
                return null;
            }
        }
    }
}
