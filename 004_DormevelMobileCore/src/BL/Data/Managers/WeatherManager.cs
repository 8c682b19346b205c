/*
 * Looks up the stored forecast for a location and returns it as view models, one per calendar day
 * from a start date onward. The entity's serialized weather text is deserialized, grouped by day
 * and filtered. A blank location or no matching entity yields an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Weather;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    public sealed class WeatherManager : IWeatherManager
    {
        private readonly IRepository<WeatherEntity> _weatherRepository;
        private readonly ILogger _logger;

        public WeatherManager(IRepository<WeatherEntity> weatherRepository, ILogger logger)
        {
            _weatherRepository = weatherRepository;
            _logger = logger;
        }

        public IEnumerable<WeatherForecastViewModel> Get(string location, DateTime startDate)
        {
            List<WeatherForecastViewModel> weather = new List<WeatherForecastViewModel>();

            if (string.IsNullOrEmpty(location))
            {
                return weather;
            }

            // Entities with empty weather text are skipped, and location matching ignores case
            // through ToUpper, so "paris" matches "PARIS".
            var entity = _weatherRepository.Where(m => !string.IsNullOrEmpty(m.Weather))
                                                          .FirstOrDefault(w => w.Location.ToUpper() == location.ToUpper());

            if (entity == null)
            {
                _logger.Warning($"{nameof(WeatherManager)}.Get(location= {location}, startDate = {startDate})", "entity is null");
                return weather;
            }

            // Only the first forecast of each day is kept, in deserialized order. For example, two
            // entries on the 3rd and one on the 1st, with a start date of the 2nd, yield just the
            // first entry of the 3rd.
            return
                BaseEntity.Deserialize<IEnumerable<WeatherForecastViewModel>>(entity.Weather)
                            .GroupBy(w => w.DateStart.Date)
                            .Select(group => group.First())
                            .Where(p => p.DateStart.Date >= startDate.Date)
                            .Distinct()
                            .ToList();
        }
    }
}
