using System;

namespace BRIRIBEX.Web.ApiMessaging.Messages
{
    /// <summary>
    /// Forecast for one location over DateStart to DateEnd, split into detail periods.
    /// </summary>
    public class WeatherResponse
    {
        public string LocationCode { get; set; }
        public DateTime DateReceived;
        public DateTime DateStart;
        public DateTime DateEnd;

        public WeatherDetails[] WeatherDetails;
    }

    /// <summary>
    /// One forecast period; temperatures are in Celsius and wind speed in kph.
    /// </summary>
    public class WeatherDetails
    {
        public DateTime DateStart;

        public DateTime DateEnd;

        public string Description;

        /// <summary>
        /// Temperature High in celsius
        /// </summary>
        public double Temperature;

        /// <summary>
        /// Temperature low in celsius
        /// </summary>
        public double TemperatureLow;

        /// <summary>
        /// Temperature Comfort in celsius
        /// </summary>
        public double TemperatureComfort;

        /// <summary>
        /// Wind speed in kph
        /// </summary>
        public double WindSpeed;
        /// <summary>
        /// Numeric wind direction, with WindDirectionShort as its text form.
        /// </summary>
        public double WindDirection;
        public string IconName;
        public string WindDirectionShort;
    }
}
