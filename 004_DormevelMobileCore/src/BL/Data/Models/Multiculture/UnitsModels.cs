/*
 * Numeric amounts tagged with a distance, temperature or weight unit. They use public fields,
 * which Json.NET writes by default, and the shared ToString serializes the runtime type, so the
 * derived unit field appears beside AmountValue.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Multiculture
{
    using Dormevel.Mobile.Core.AL.Settings.Enums;
    using Newtonsoft.Json;

    public sealed class DistanceModel
        : AmountBaseModel
    {
        public Distance DistanceUnits;
    }

    public sealed class TemperatureModel
        : AmountBaseModel
    {
        public WeatherUnit TemperatureUnits;
    }

    public sealed class WeightModel
        : AmountBaseModel
    {
        public Weight WeightUnits;
    }

    public abstract class AmountBaseModel
    {
        public double AmountValue;
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
