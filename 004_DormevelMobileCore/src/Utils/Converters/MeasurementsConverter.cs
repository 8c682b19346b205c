/*
 * Extension helpers that express distance, temperature and weight models in the units stored in
 * the user's settings. Each call reads the settings again. If the settings are null or the unit
 * already matches, the input object is returned as is. Otherwise a new model is built with the
 * value converted by StandardConverters. Each conversion only switches between two units: a target
 * that is not mile, Fahrenheit or lb is treated as the metric unit.
 */
using Dormevel.Mobile.Core.AL.Settings.Enums;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Multiculture;

namespace Dormevel.Mobile.Core.Utils.Converters
{
	public static class MeasurementsConverter
	{
		private static IAppSettingsManager _settingsManager;
		private static IAppSettingsManager SettingsManager =>
			_settingsManager ?? (_settingsManager = App.IoCContainer.Resolve<IAppSettingsManager>());

		public static DistanceModel ToUserDistance(this DistanceModel distanceModel)
		{
			// Zero or negative distances are clamped by mutating the caller's object, which is
			// returned without reading settings or converting.
			if (distanceModel.AmountValue <= 0d)
			{
				distanceModel.AmountValue = 0d;
				return distanceModel;
			}

			var userSettings = SettingsManager.GetSettings();
			if (userSettings == null)
			{
				return distanceModel;
			}

			if (userSettings.DistanceUnit == distanceModel.DistanceUnits)
			{
				return distanceModel;
			}

			// Example: with settings in miles and a 10 km input, the result is a new mile-based
			// model holding ConvertKMToMI(10).
			return new DistanceModel
			{
				DistanceUnits = userSettings.DistanceUnit,
				AmountValue = userSettings.DistanceUnit == Distance.mile
					? StandardConverters.ConvertKMToMI(distanceModel.AmountValue)
					: StandardConverters.ConvertMIToKM(distanceModel.AmountValue)
			};
		}

		/// <summary>
		/// Unlike distance and weight there is no clamping here, so values below zero are converted
		/// as they are.
		/// </summary>
		public static TemperatureModel ToUserTemperature(this TemperatureModel temperatureModel)
		{
			var userSettings = SettingsManager.GetSettings();

			if (userSettings == null)
			{
				return temperatureModel;
			}

			var settingsUnit = userSettings.WeatherUnit;

			if (settingsUnit == temperatureModel.TemperatureUnits)
			{
				return temperatureModel;
			}

			return new TemperatureModel
			{
				TemperatureUnits = settingsUnit,
				AmountValue = settingsUnit == WeatherUnit.Fahrenheit
					? StandardConverters.ConvertCelsiusToFarenheit(temperatureModel.AmountValue)
					: StandardConverters.ConvertFarenheitToCelsius(temperatureModel.AmountValue)
			};
		}

		/// <summary>
		/// Not declared as an extension method, so it is called as
		/// MeasurementsConverter.ToUserWeight(model); a non-positive weight is zeroed in place like
		/// distance.
		/// </summary>
		public static WeightModel ToUserWeight(WeightModel weightModel)
		{
			if (weightModel.AmountValue <= 0d)
			{
				weightModel.AmountValue = 0d;
				return weightModel;
			}

			var userSettings = SettingsManager.GetSettings();
			if (userSettings == null)
			{
				return weightModel;
			}

			var settingsUnit = userSettings.WeightUnit;
			if (settingsUnit == weightModel.WeightUnits)
			{
				return weightModel;
			}

			return new WeightModel
			{
				WeightUnits = settingsUnit,
				AmountValue = settingsUnit == Weight.lb
					? StandardConverters.ConvertKGToPounds(weightModel.AmountValue)
					: StandardConverters.ConvertPoundsToKG(weightModel.AmountValue)
			};
		}
	}
}
