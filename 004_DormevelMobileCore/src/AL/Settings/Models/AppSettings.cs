/*
 * User preferences object. It stores six flags and a currency, and derives all display units from
 * the metric flag and the result layout from the package flag.
 */
using Dormevel.Mobile.Core.AL.Settings.Enums;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.AL.Settings.Models
{
    public sealed class AppSettings: IAccountPrefernces, IPlatformPrefernces
    {
        public bool IsMetricMeasurement { get; set; }
        public string CurrencyId { get; set; }
        public bool IsPushNotification { get; set; }
        public bool IsReview { get; set; }
        public bool IsCalendarSyncFlight { get; set; }
        public bool IsPackageSearchResults { get; set; }

        /// <summary>
        /// A single flag drives all four units: metric gives 24-hour time, Celsius, kg and km, and
        /// otherwise 12-hour, Fahrenheit, lb and mile.
        /// </summary>
        public TimeFormat TimeFormat => IsMetricMeasurement ? TimeFormat.H24 : TimeFormat.H12;
        public WeatherUnit WeatherUnit => IsMetricMeasurement ? WeatherUnit.Celsius : WeatherUnit.Fahrenheit;
        public Weight WeightUnit => IsMetricMeasurement ? Weight.kg : Weight.lb;
        public Distance DistanceUnit => IsMetricMeasurement ? Distance.km : Distance.mile;
        public SearchResultsType SearchResultsType => IsPackageSearchResults ? SearchResultsType.Package : SearchResultsType.PerLeg;
        
        /// <summary>
        /// Copies only the stored members; the derived units follow automatically from the copied
        /// flags.
        /// </summary>
        public AppSettings Clone()
        {
            return new AppSettings
            {
                IsMetricMeasurement = IsMetricMeasurement,
                CurrencyId = CurrencyId,
                IsPushNotification = IsPushNotification,
                IsReview = IsReview,
                IsCalendarSyncFlight = IsCalendarSyncFlight,
                IsPackageSearchResults = IsPackageSearchResults
            };
        }

        /// <summary>
        /// The JSON also contains the read-only derived properties, since Newtonsoft serializes
        /// public getters.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
