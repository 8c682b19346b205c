namespace Dormevel.Mobile.Core.SL.Services
{
    using System.Net;
    using System.Threading.Tasks;

    using BRIRIBEX.Web.ApiMessaging.Messages;

    using Dormevel.Mobile.Core.BL.Auth.Contracts;
    using Dormevel.Mobile.Core.SL.Contracts;
    using Dormevel.Mobile.Core.Utils.Logger.Contracts;
    using Dormevel.Mobile.Core.Utils.WebClient;
    using Dormevel.Mobile.Core.Utils.WebClient.Contracts;

    /// <summary>
    /// Weather service implementation
    /// </summary>
    public sealed class WeatherService : BaseService, IWeatherService
    {
        /// <summary>
        /// Number of returned forecasts
        /// </summary>
        public const int NumberOfForecasts = 15;

        /// <summary>
        /// Initializes a new instance of the <see cref="WeatherService"/> class
        /// </summary>
        /// <param name="restClient">
        /// The rest client
        /// </param>
        /// <param name="authManager">
        /// The authentication manager
        /// </param>
        /// <param name="logger">
        /// The logger
        /// </param>
        public WeatherService(IRestClient restClient, IAuthenticationManager authManager, ILogger logger) : base(
            restClient,
            authManager,
            logger)
        {
            // Used as the logging prefix for this service.
            this.Caller = "WeatherService";
        }

        /// <summary>
        /// Gets the weather
        /// </summary>
        /// <returns>
        /// Weather response object
        /// </returns>
        public async Task<WeatherResponse> GetWeather(string location, RequestPriority priority)
        {
            WeatherResponse result = null;

            // The country argument is always "US" and the forecast count is always 15, filling the
            // endpoint's placeholders in that order.
            var url = string.Format(
                         GlobalConstants.Api.Weather,
                         location,
                         "US",
                          NumberOfForecasts);

            var weather = await this.GetAsync<WeatherResponse>(url, priority).ConfigureAwait(false);
            if (weather != null)
            {
                if (weather.StatusCode == HttpStatusCode.OK)
                {
                    result = weather.Value;
                    this.Logger.Debug(
                        $"{this.Caller}.GetWeather()",
                        $"Received Weather by Location: {location}");
                }
                else
                {
                    ProccessUnexpectedErrors(weather.Error);
                }
            }

            // Null when the response is null or the request failed without the handler throwing.
            return result;
        }
    }
}
