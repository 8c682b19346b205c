/*
 * Converts an amount into the currency chosen in the user's app settings, falling back to USD when
 * that setting is null or empty. Both managers are resolved from the IoC container on first use
 * and cached in static fields, unless they were set earlier through the internal setters.
 * Conversions between two non-USD currencies go through USD as a cross rate. A rate of zero or
 * below leaves the amount in its original currency.
 */
using System;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Multiculture;

namespace Dormevel.Mobile.Core.Utils.Converters
{
	public static class CurrencyConverter
	{
		private static IAppSettingsManager _settingsManager;
		private static ICurrencyRatesManager _ratesManager;

		private static IAppSettingsManager SettingsManager =>
			_settingsManager ?? (_settingsManager = App.IoCContainer.Resolve<IAppSettingsManager>());

		private static ICurrencyRatesManager RatesManager =>
			_ratesManager ?? (_ratesManager = App.IoCContainer.Resolve<ICurrencyRatesManager>());

		private static readonly string DefaultCurrency = "USD";

		public static AmountModel ToUserCurrency(AmountModel money)
		{
			return ToUserCurrency(money.Currency, money.AmountValue);
		}

		public static AmountModel ToUserCurrency(string baseCurrencyIso, decimal amount)
		{
			var userCurrencyIso = SettingsManager.GetSettings().CurrencyId;

			if (string.IsNullOrEmpty(userCurrencyIso))
			{
				userCurrencyIso = DefaultCurrency;
			}

			// A currency match ignores case and needs no rate lookup; the result keeps the
			// caller's spelling of the code.
			if (string.Equals(baseCurrencyIso, userCurrencyIso, StringComparison.OrdinalIgnoreCase))
			{
				return new AmountModel(baseCurrencyIso, amount);
			}

			decimal rate;
			// Cross-rate example: with EUR→USD 1.1 and USD→GBP 0.8, the rate is 0.88, so 100 EUR
			// becomes 88 GBP.
			if (string.Equals(baseCurrencyIso, DefaultCurrency, StringComparison.OrdinalIgnoreCase)
				|| string.Equals(userCurrencyIso, DefaultCurrency, StringComparison.OrdinalIgnoreCase))
			{
				// Conversion via default currency is not required
				rate = RatesManager.GetRate(baseCurrencyIso, userCurrencyIso);
			}
			else
			{
				// Convert amount to default currency and then from default to user currency
				rate = RatesManager.GetRate(baseCurrencyIso, DefaultCurrency)
					   * RatesManager.GetRate(DefaultCurrency, userCurrencyIso);
			}

			// A non-positive rate is treated as unusable, so the caller gets the unconverted
			// amount labelled with its own currency.
			if (rate <= decimal.Zero)
			{
				return new AmountModel(baseCurrencyIso, amount);
			}

			return new AmountModel(userCurrencyIso, amount * rate);
		}

		/// <summary>
		/// Replaces the cached manager; passing null makes the next access resolve from the
		/// container again.
		/// </summary>
		internal static void SetAppSettingsManager(IAppSettingsManager appSettingsManager)
		{
			_settingsManager = appSettingsManager;
		}

		internal static void SetCurrencyRatesManager(ICurrencyRatesManager appSettingsManager)
		{
			_ratesManager = appSettingsManager;
		}
	}
}
