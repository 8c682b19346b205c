/*
 * Fetches a WeatherResponse asynchronously for a location string at the given request priority.
 */
using BRIRIBEX.Web.ApiMessaging.Messages;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.SL.Contracts
{
    public interface IWeatherService
    {
        Task<WeatherResponse> GetWeather(string location, RequestPriority priority);
    }
}
