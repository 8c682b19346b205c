/*
 * Keeps cached weather forecasts current for the arrival locations of upcoming trips, with one
 * WeatherEntity per location. GetUpdateParams collects location IDs from upcoming orders and
 * shared trips and queues those with no cached entry or a stale one. GetForceUpdateParams queues
 * whatever locations the caller passes. ProceedUpdateWithParams fetches each queued location in
 * turn and serializes the mapped forecasts into the entity. In a finally block it then stamps the
 * entity's update time, result and failure count, saves it and raises UpdateFinished for that
 * location.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Weather;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Weather.Mappers;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Model;
using Dormevel.Mobile.Core.BL.Updater.Updaters.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.SL.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters
{
    public sealed class WeatherUpdater : BaseUpdater, IUpdater
    {
        /// <summary>
        /// Cache of serialized forecasts, one entity per location string, matched against queued
        /// locations without regard to case.
        /// </summary>
        private readonly IRepository<WeatherEntity> _weatherRepository;
        private readonly IOrderManager _orderManager;
        private readonly ISharedTripManager _sharedTripManager;
        private readonly IWeatherService _weatherService;
        protected override string Caller
        {
            get { return "WeatherUpdater"; }
        }

        public WeatherUpdater(UpdateType updateType, IUpdaterDeposit updaterDeposit, IAppSettingsManager settingsManager, 
            IRepository<WeatherEntity> weatherRepository, IOrderManager orderManager, ISharedTripManager sharedTripManager,
            IWeatherService weatherService, ILogger logger) : base(updateType, updaterDeposit, settingsManager, logger)
        {
            _weatherRepository = weatherRepository;
            _orderManager = orderManager;
            _sharedTripManager = sharedTripManager;
            _weatherService = weatherService;
        }

        protected override BaseUpdateItem GetUpdateParams()
        {
            var methodName = Caller + ".GetUpdateParams()";
            try
            {
                // Sectors come from the best sectors of each upcoming order, plus each shared
                // trip's single sector or, when it has none, all best sectors of its order. Only
                // sectors flagged IsNeedWeather count, and Distinct keeps each arrival location ID
                // once.
                var locations =
                    _orderManager.GetAllUpcomings().SelectMany((m) => m.Air.SectorsBest.Where((p) => p.IsNeedWeather))
                        .Union(_sharedTripManager.GetAll()
                            .SelectMany((p) => p.Sector == null ? p.Order.Air.SectorsBest : new[] { p.Sector })
                            .Where((p) => p.IsNeedWeather))
                        .Select((p) => p.ArrivalLocation.LocationID)
                        .Distinct();


                var updateParams = new WeatherUpdateParams();
                foreach (var location in locations)
                {
                    var weatherEntity =
                        _weatherRepository.FirstOrDefault((m) => m.Location.Equals(location, StringComparison.OrdinalIgnoreCase));
                    if (weatherEntity == null)
                    {
                        updateParams.LocationList.Add(location);
                    }
                    else if (weatherEntity.FailUpdateCount > 0)
                    {
                        // An entry whose last fetch failed is not queued this round; its count is
                        // cleared and its time stamped now, so it next qualifies only after a full
                        // WeatherUpdateInterval from this moment.
                        Logger.Debug(methodName, "Reset FailUpdateCount");
                        weatherEntity.UpdateDateUtc = DateTime.UtcNow;
                        weatherEntity.FailUpdateCount = 0;
                        _weatherRepository.Update(weatherEntity);
                    }
                    else if (( DateTime.UtcNow - weatherEntity.UpdateDateUtc) > GlobalConstants.Update.WeatherUpdateInterval)
                    {
                        // Queued once now minus UpdateDateUtc exceeds WeatherUpdateInterval; an
                        // entry updated within the interval is skipped.
                        Logger.Debug(methodName, string.Format("Location for Update: {0}", weatherEntity.Location));
                        updateParams.LocationList.Add(weatherEntity.Location);
                    }
                }

                // The list may be empty, in which case ProceedUpdateWithParams loops zero times
                // and raises no events.
                return updateParams;
            }
            catch (Exception ex)
            {
                // Any failure while gathering returns null, which ProceedUpdateWithParams treats
                // as an immediate finish with nothing fetched.
                Logger.Error(methodName, ex.Message, ex);
                return null;
            }

        }

        protected override BaseUpdateItem GetForceUpdateParams(object[] args)
        {
            // Null or empty args mean no forced update.
            if (args == null || args.Length == 0)
            {
                return null;
            }

            var updateParams = new WeatherUpdateParams();
            // Each argument becomes a location through ToString, with no dedup or cache check, so
            // a repeated argument is fetched twice.
            updateParams.LocationList.AddRange(args.Select((x) => x.ToString()));

            return updateParams;
        }

        protected override async Task ProceedUpdateWithParams(BaseUpdateItem updateParams, RequestPriority priority)
        {
            var methodName = Caller + ".ProceedUpdateWithParams";
            // Result used only by the early exits below; the loop replaces it for each location.
            var result = new WeatherUpdateFinishedEventArgs(false, "", null);
            if (updateParams == null)
            {
                RaiseUpdateFinished(true, result);
                return;
            }

            var weatherUpdateParams = updateParams as WeatherUpdateParams;
            if (weatherUpdateParams == null)
            {
                RaiseUpdateFinished(updateParams.RaiseEvents, result);

                return;
            }
            
            // Locations are awaited one after another. An exception ends the loop after that
            // location's finally block, so later locations are not fetched in this run.
            foreach (var updateItemLocation in weatherUpdateParams.LocationList)
            {
                result = new WeatherUpdateFinishedEventArgs(false, "", null);
                Logger.Debug(methodName + "(" + updateItemLocation + ")", "Start Update");
                RaiseUpdateStarted(updateParams.RaiseEvents, new WeatherUpdateStartedEventArgs(updateItemLocation));

                // Looked up before the fetch; isExistingEntity then chooses Update or Insert in
                // the finally block.
                var weatherEntity =
                        _weatherRepository.FirstOrDefault(
                            (m) => m.Location.Equals(updateItemLocation, StringComparison.OrdinalIgnoreCase));
                var isExistingEntity = weatherEntity != null;

                try
                {
                    var weatherResponse = await _weatherService.GetWeather(updateItemLocation, priority);
                    // For a cached location only the Weather text is replaced; a null response
                    // keeps the old forecast and marks this location failed.
                    if (weatherEntity != null)
                    {
                        if (weatherResponse != null)
                        {
                            weatherEntity.Weather = BaseEntity.Serialize(weatherResponse.WeatherDetails.Select(
                                WeatherForecastViewModelMapper.Map));
                            result.IsSuccess = true;
                        }

                        // Leaving the try block with continue still runs the finally block, so the
                        // entity is saved and the event raised before the next location.
                        continue;
                    }

                    // A new entity is created even when the response is null, so a failed first
                    // fetch is still stored with its failure data.
                    weatherEntity = new WeatherEntity();
                    if (weatherResponse != null)
                    {
                        weatherEntity.CreateDateUtc = DateTime.UtcNow;
                        weatherEntity.Weather = BaseEntity.Serialize(weatherResponse.WeatherDetails.Select(
                            WeatherForecastViewModelMapper.Map));

                        result.IsSuccess = true;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(methodName + "(" + updateItemLocation + ")", ex.Message, ex);
                    result = new WeatherUpdateFinishedEventArgs(false, updateItemLocation, ex);
                    // Rethrown after the failure result is set; the finally block saves that
                    // failure for this location before the exception leaves the method.
                    throw;
                }
                finally
                {
                    // Reached only when the fetch threw for a location with no cached entity,
                    // before the new entity was created.
                    if (weatherEntity == null)
                    {
                        weatherEntity = new WeatherEntity {CreateDateUtc = DateTime.UtcNow};
                    }

                    // result is created afresh for each location, so IsSuccess reflects only this
                    // location's fetch.
                    if (result.IsSuccess)
                    {
                        weatherEntity.UpdateDateUtc = DateTime.UtcNow;
                    }
                    else
                    {
                        // A failure moves UpdateDateUtc forward by FailUpdateInterval, counting
                        // from now for an entity never stamped and otherwise from its previous
                        // stamp: a stamp of T becomes T plus the interval.
                        weatherEntity.UpdateDateUtc = weatherEntity.UpdateDateUtc == DateTime.MinValue
                            ? DateTime.UtcNow.Add(GlobalConstants.Update.FailUpdateInterval)
                            : weatherEntity.UpdateDateUtc.Add(GlobalConstants.Update.FailUpdateInterval);
                    }

                    // Stored in the spelling used for this fetch, which may differ in case from
                    // the existing entry's.
                    weatherEntity.Location = updateItemLocation;
                    // Success resets the count and each failure adds one; GetUpdateParams later
                    // sees a nonzero count and clears it.
                    weatherEntity.FailUpdateCount = result.IsSuccess ? 0 : weatherEntity.FailUpdateCount + 1;
                    weatherEntity.UpdateResult = result.IsSuccess ? UpdateResult.Success : UpdateResult.Fail;

                    if (isExistingEntity)
                    {
                        Logger.Debug(methodName + "(" + updateItemLocation + ")", "Update Entity");
                        _weatherRepository.Update(weatherEntity);
                    }
                    else
                    {
                        Logger.Debug(methodName + "(" + updateItemLocation + ")", "Insert Entity");
                        _weatherRepository.Insert(weatherEntity);
                    }
                    // Raised once per location, carrying that location's own result.
                    RaiseUpdateFinished(updateParams.RaiseEvents, result);
                }
            }
        }
    }
}
