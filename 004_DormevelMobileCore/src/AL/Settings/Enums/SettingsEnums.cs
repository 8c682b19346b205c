/*
 * Unit choices driven by settings, plus an extension that picks a distance unit to match a
 * temperature unit: Celsius gives km, Fahrenheit gives mile.
 */
namespace Dormevel.Mobile.Core.AL.Settings.Enums
{
    public enum TimeFormat
    {
        H12,
        H24,
    }

    public enum WeatherUnit
    {
        Fahrenheit,
        Celsius
    }

    public enum Weight
    {
        lb,
        kg
    }

    public enum Distance
    {
        mile,
        km
    }

    public static class Conversions
    {
        public static Distance GetDistanceUnitsFromWeather(this WeatherUnit weatherUnits)
            => weatherUnits == WeatherUnit.Celsius ? Distance.km : Distance.mile;
    }
}
