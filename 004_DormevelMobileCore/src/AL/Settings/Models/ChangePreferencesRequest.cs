/*
 * Server payload for preference changes; AppSettingsManager leaves IsMetricMeasurement null when
 * the unit flag did not change.
 */
namespace Dormevel.Mobile.Core.AL.Settings.Models
{
    public sealed class ChangePreferencesRequest
    {
        public bool? IsMetricMeasurement { get; set; }
        public string CurrencyId { get; set; }
    }
}
