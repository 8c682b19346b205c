/*
 * Wraps a raw weather number together with its unit in a temperature or distance model and passes
 * it to MeasurementsFormatter for display text.
 */
using Dormevel.Mobile.Core.AL.Settings.Enums;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Models.Multiculture;
using Dormevel.Mobile.Core.Utils.Formatters;

namespace Dormevel.Mobile.Core.BL.Data.Extensions
{
    public static class WeatherExtensions
    {
        public static string TemperatureBySettings(this double value, WeatherUnit units)
        {
            return MeasurementsFormatter.FormatTemperature(new TemperatureModel
            {
                AmountValue = value,
                TemperatureUnits = units
            });
        }

        /// <summary>
        /// Speed is formatted as distance per hour, so the weather unit is first converted to the
        /// matching distance unit.
        /// </summary>
        public static string SpeedBySettings(this double value, WeatherUnit units)
        {
            return MeasurementsFormatter.FormatSpeedPerHour(new DistanceModel
            {
                AmountValue = value,
                DistanceUnits = Conversions.GetDistanceUnitsFromWeather(units)
            });
        }
    }
}
