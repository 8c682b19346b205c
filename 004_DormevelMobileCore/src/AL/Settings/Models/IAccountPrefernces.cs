/*
 * Holds account-level preferences: a metric measurement flag and a currency id.
 */
namespace Dormevel.Mobile.Core.AL.Settings.Models
{
	public interface IAccountPrefernces
	{
		bool IsMetricMeasurement { get; set; }

		string CurrencyId { get; set; }
	}
}
