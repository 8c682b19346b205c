/*
 * Holds a weather response for one location: when it was received, the period it covers and its
 * forecasts.
 */
using System;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Weather
{
    public sealed class WeatherViewModel
    {
        public string Location { get; set; }

        public DateTime DateReceived { get; set; }

        public DateTime DateStart { get; set; }

        public DateTime DateEnd { get; set; }

        public WeatherForecastViewModel[] Forecasts { get; set; }
    }
}
