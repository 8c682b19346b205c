/*
 * Converts weather forecasts in place from the unit each one carries to the unit in the app
 * settings. Temperatures go through TemperatureModel and wind speed through DistanceModel, whose
 * distance unit is derived from the weather unit. Afterwards each forecast's WeatherUnit is set to
 * the unit the converted temperature reports.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Weather.Extensions
{
    using System.Collections.Generic;
    using Dormevel.Mobile.Core.AL.Settings.Enums;
    using Dormevel.Mobile.Core.AL.Settings.Managers;
    using Dormevel.Mobile.Core.AL.Settings.Models;
    using Dormevel.Mobile.Core.BL.Data.Models.Multiculture;
    using Dormevel.Mobile.Core.Utils.Converters;

    public static class WeatherViewModelExtensions
    {
        /// <summary>
        /// A null sequence is ignored. Forecasts are mutated in place, so the sequence must yield
        /// the same objects on every enumeration for the change to persist.
        /// </summary>
        public static void ToCurrentUnits(this IEnumerable<WeatherForecastViewModel> weatherForecasts)
        {
            if (weatherForecasts == null)
            {
                return;
            }

            foreach (var weatherForecast in weatherForecasts)
            {
                weatherForecast.ToUserUnits();
            }
        }

        private static void ToUserUnits(this WeatherForecastViewModel t)
        {
            // Forecasts already in the settings unit are skipped, so a second call does not
            // convert values twice. Settings are read again for each forecast.
            if (t.WeatherUnit == AppSettingsManager.Instance.GetSettings().WeatherUnit)
            {
                return;
            }

            // Captured before WeatherUnit is overwritten at the end, so every conversion uses the
            // original source unit.
            var fromUnits = t.WeatherUnit;

            var updatedTemperature = GetConvertedTemperature(fromUnits, t.Temperature);
            t.Temperature = updatedTemperature.AmountValue;

            t.TemperatureLow = GetConvertedTemperature(fromUnits, t.TemperatureLow).AmountValue;
            t.WindSpeed = GetConvertedDistance(fromUnits, t.WindSpeed).AmountValue;
            // The new unit comes from the temperature result rather than directly from the
            // settings.
            t.WeatherUnit = updatedTemperature.TemperatureUnits;
        }

        private static TemperatureModel GetConvertedTemperature(WeatherUnit fromUnits, double value)
            => new TemperatureModel
            {
                AmountValue = value,
                TemperatureUnits = fromUnits
            }.ToUserTemperature();

        private static DistanceModel GetConvertedDistance(WeatherUnit fromUnits, double value)
            => new DistanceModel
            {
                AmountValue = value,
                DistanceUnits = fromUnits.GetDistanceUnitsFromWeather()
            }.ToUserDistance();
    }
}
