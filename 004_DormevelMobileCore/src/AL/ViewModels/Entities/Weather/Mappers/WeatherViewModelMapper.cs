/*
 * Fills a weather view model from an API weather response, creating the target if null and mapping
 * each weather detail to a forecast.
 */
using System.Linq;
using BRIRIBEX.Web.ApiMessaging.Messages;
using Dormevel.Mobile.Core.BL.Data.Extensions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Weather.Mappers
{
    public static class WeatherViewModelMapper
    {
        public static WeatherViewModel Map(this WeatherViewModel weatherViewModel, WeatherResponse weatherModel)
        {
            // A null response returns the target unchanged, which may itself be null.
            if (weatherModel == null)
            {
                return weatherViewModel;
            }

            if (weatherViewModel == null)
            {
                weatherViewModel = new WeatherViewModel();
            }

            weatherViewModel.Location = weatherModel.LocationCode;
            weatherViewModel.DateReceived = weatherModel.DateReceived;
            weatherViewModel.DateStart = weatherModel.DateStart;
            weatherViewModel.DateEnd = weatherModel.DateEnd;
            // Each null detail becomes a null forecast in the array; a null WeatherDetails makes
            // Select throw.
            weatherViewModel.Forecasts = weatherModel.WeatherDetails.Select(WeatherForecastViewModelMapper.Map).ToArray();

            return weatherViewModel;
        }
    }
}
