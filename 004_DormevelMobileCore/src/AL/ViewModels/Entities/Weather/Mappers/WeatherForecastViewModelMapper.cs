/*
 * Builds a forecast view model from an API weather detail, one field at a time; a null detail
 * gives null.
 */
using BRIRIBEX.Web.ApiMessaging.Messages;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Weather;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Weather.Mappers
{
    public static class WeatherForecastViewModelMapper
    {
        /// <summary>
        /// WeatherUnit is not copied, so the result keeps the constructor's Fahrenheit, which the
        /// unit conversion then treats as the source unit.
        /// </summary>
        public static WeatherForecastViewModel Map(WeatherDetails weatherDetailModel)
        {
            if (weatherDetailModel == null)
            {
                return null;
            }

            return new WeatherForecastViewModel()
            {
                DateStart = weatherDetailModel.DateStart,
                DateEnd = weatherDetailModel.DateEnd,
                Description = weatherDetailModel.Description,
                Temperature = weatherDetailModel.Temperature,
                TemperatureLow = weatherDetailModel.TemperatureLow,
                WindSpeed = weatherDetailModel.WindSpeed,
                WindDirection = weatherDetailModel.WindDirection,
                WindDirectionShort = weatherDetailModel.WindDirectionShort,
                IconName = weatherDetailModel.IconName
            };
        }
    }
}
