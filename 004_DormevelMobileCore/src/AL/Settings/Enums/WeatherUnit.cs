/*
 * Temperature unit setting; Fahrenheit is zero, the default.
 */
namespace Dormevel.Mobile.Core.AL.Settings.Enums
{
	public enum WeatherUnit
	{
		Fahrenheit = 0,
		Celsius = 1,
	}
}
