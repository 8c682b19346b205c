/*
 * Holds one forecast period's values for display. The unit they are expressed in is tracked in
 * WeatherUnit, which starts as Fahrenheit and is kept out of JSON.
 */
using System;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Weather.Mappers;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Weather.Extensions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Weather
{
    using Dormevel.Mobile.Core.AL.Settings.Enums;
    using Dormevel.Mobile.Core.AL.Settings.Managers;
    using Dormevel.Mobile.Core.AL.Settings.Models;
    using Dormevel.Mobile.Core.Utils.Converters;
    using Newtonsoft.Json;

    public sealed class WeatherForecastViewModel
    {
        /// <summary>
        /// Fahrenheit is the source unit the conversion extensions assume for freshly mapped
        /// forecasts.
        /// </summary>
        public WeatherForecastViewModel()
        {
            WeatherUnit = WeatherUnit.Fahrenheit;
        }
        public DateTime DateStart { get; set; }

        public DateTime DateEnd { get; set; }

        public string Description { get; set; }

        public double Temperature { get; set; }

        public double TemperatureLow { get; set; }

        public double WindSpeed { get; set; }

        public double WindDirection { get; set; }

        public string IconName { get; set; }

        public string WindDirectionShort { get; set; }

        /// <summary>
        /// After a JSON round trip the constructor's Fahrenheit remains, whatever unit the stored
        /// numbers are in.
        /// </summary>
        [JsonIgnore]
        public WeatherUnit WeatherUnit { get; set; }
    }
}
