/*
 * Turns distance, speed, weight and temperature models into display strings made of a whole-number
 * amount followed by a localized unit. Each method returns an empty string for a null model and
 * picks the unit from the model's unit enum. Any unit value other than the two handled leaves the
 * unit empty, so the result is the number followed by a trailing space.
 */
using Dormevel.Mobile.Core.AL.Settings.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Multiculture;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.Utils.Formatters
{
    public static class MeasurementsFormatter
    {
        #region Static members

        /// <summary>
        /// N0 rounds to a whole number using the current culture's group separators. An amount of
        /// 1234.6 prints as 1,235 under an English culture, followed by a space and the unit.
        /// </summary>
        const string _doubleDefaultFormat = "{0:N0} {1}";

        #endregion

        #region Distance

        public static string FormatDistance(DistanceModel model)
        {
            if (model == null)
            { return string.Empty; }

            string measurementsUnit = string.Empty;

            if (model.DistanceUnits == Distance.mile)
            {
                measurementsUnit = AppStrings.Miles;
            }
            else if (model.DistanceUnits == Distance.km)
            {
                measurementsUnit = AppStrings.Km;
            }

            return string.Format(_doubleDefaultFormat, model.AmountValue, measurementsUnit);
        }

        /// <summary>
        /// Reads the same DistanceModel as FormatDistance but chooses per-hour unit texts, so the
        /// amount is shown as a speed.
        /// </summary>
        public static string FormatSpeedPerHour(DistanceModel model)
        {
            if (model == null)
            { return string.Empty; }

            string measurementsUnit = string.Empty;

            if (model.DistanceUnits == Distance.mile)
            {
                measurementsUnit = AppStrings.Foramtting_Mph_Units;
            }
            else if (model.DistanceUnits == Distance.km)
            {
                measurementsUnit = AppStrings.Foramtting_Kmh_Units;
            }

            return string.Format(_doubleDefaultFormat, model.AmountValue, measurementsUnit);
        }

        #endregion

        #region Weight

        /// <summary>
        /// Only lb and kg get a unit text; any other Weight value prints the rounded number alone.
        /// </summary>
        public static string FormatWeight(WeightModel model)
        {
            if (model == null)
            { return string.Empty; }

            string measurementsUnit = string.Empty;

            if (model.WeightUnits == Weight.lb)
            {
                measurementsUnit = AppStrings.lb_abbreviation;
            }
            else if (model.WeightUnits == Weight.kg)
            {
                measurementsUnit = AppStrings.kg_abbreviation;
            }
            return string.Format(_doubleDefaultFormat, model.AmountValue, measurementsUnit);
        }

        #endregion

        #region Temperature

        /// <summary>
        /// Only Fahrenheit and Celsius get a unit text; any other WeatherUnit value prints the
        /// rounded number alone.
        /// </summary>
        public static string FormatTemperature(TemperatureModel model)
        {
            if (model == null)
            { return string.Empty; }

            string measurementsUnit = string.Empty;

            if (model.TemperatureUnits == WeatherUnit.Fahrenheit)
            {
                measurementsUnit = AppStrings.Temperature_Fahrenheit;
            }
            else if (model.TemperatureUnits == WeatherUnit.Celsius)
            {
                measurementsUnit = AppStrings.Temperature_Celsius;
            }
            return string.Format(_doubleDefaultFormat, model.AmountValue, measurementsUnit);
        }

        #endregion
    }
}
