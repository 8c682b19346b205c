/*
 * Returns weather forecast view models for a location, starting from a given date.
 */
using System;
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Weather;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IWeatherManager
    {
        IEnumerable<WeatherForecastViewModel> Get(string location, DateTime startDate);
    }
}
