/*
 * Formats money amounts as text with a currency symbol, plus small helpers for badge counts and
 * plural endings. The ToMoneyString variants first convert into the user's currency through
 * CurrencyConverter. They then pick a format: decimals, shortened millions or billions, or whole
 * numbers. DefineCurrencySymbolPlace puts the symbol before the number, or after it for RUB.
 * String.Format is called without a provider here, so separators follow the current culture.
 */
using System;
using System.Globalization;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Multiculture;
using Dormevel.Mobile.Core.Utils.Converters;

namespace Dormevel.Mobile.Core.Utils.Extentions
{
	public static class Formatting
	{
		private static ICurrencyRatesManager _ratesManager;
		private static ICurrencyRatesManager RatesManager => _ratesManager ?? (_ratesManager = App.IoCContainer.Resolve<ICurrencyRatesManager>());

		/// <summary>
		/// Converts first, then formats; shortPriceFormat defaults to true, so large whole amounts
		/// get M or B suffixes.
		/// </summary>
		public static string ToMoneyString(this decimal amount, string currencyISO, bool withoutDecimals = false, bool shortPriceFormat = true)
		{
			var converted = CurrencyConverter.ToUserCurrency(currencyISO, amount);
			return ToMoneyStringNoConversion(converted, withoutDecimals, shortPriceFormat);
		}

		public static string ToMoneyStringNoConversion(this AmountModel amountModel, bool withoutDecimals = false, bool shortPriceFormat = true)
		{
			// withoutDecimals wins over the amount rules; otherwise ShowDecimals decides.
			var shouldShowDecimals = !withoutDecimals && ShowDecimals(amountModel);

			if (shouldShowDecimals)
				return String.Format(DefineCurrencySymbolPlace(amountModel.Currency, "{0:N}"), amountModel.AmountValue);

			// Example: $2,500,000 with no decimals shown becomes "$2.50M".
			if (shortPriceFormat)
				return String.Format(DefineCurrencySymbolPlace(amountModel.Currency, "{0}"), amountModel.AmountValue.FormatShortPrice());

			return String.Format(DefineCurrencySymbolPlace(amountModel.Currency, "{0:N0}"), amountModel.AmountValue);
		}

		public static string ToMoneyStringWithDecimals(this decimal amount, string currencyISO)
		{
			var converted = CurrencyConverter.ToUserCurrency(currencyISO, amount);
			return String.Format(DefineCurrencySymbolPlace(converted.Currency, "{0:N}"), converted.AmountValue);
		}

		/// <summary>
		/// Goes through the decimal overload, so the amount is converted to the user's currency
		/// again and always uses the short format.
		/// </summary>
		public static string ToMoneyString(this AmountModel amount, bool withoutDecimal = false)
		{
			return amount.AmountValue.ToMoneyString(amount.Currency, withoutDecimal);
		}

		public static string GetCurrencySymbol(string currencyISO)
		{
			// A null code gets "US$", unlike "USD", which gets "$".
			if (currencyISO == null) return "US$";

			switch (currencyISO.ToUpperInvariant().Trim())
			{
				case "USD":
					return "$";
				case "CAD":
					return "C$";
				case "EUR":
					return "€";
				case "RUB":
					return "p";
				case "GBP":
					return "£";
				case "AUD":
					return "A$";
				case "JPY":
					return "¥";
				case "CNY":
					return "¥";
			}
			// Unknown codes fall back to the code itself, e.g. " chf" becomes "CHF".
			return currencyISO.ToUpper().Trim();
		}

		public static string BadgeCountToFormattedText(this int badgeCount)
		{
			// Negative counts are not handled specially: -3 gives "-3".
			if (badgeCount == 0)
				return string.Empty;
			if (badgeCount > 99)
				return "99+";

			return badgeCount.ToString();
		}

		public static string GetPluralEnding(this int amount, bool useES = false)
		{
			// Zero and negative amounts get no ending, as 1 does.
			if (amount <= 1)
				return string.Empty;

			if (useES)
				return "es";

			return "s";
		}

		private static bool ShowDecimals(AmountModel converted)
		{
			if (string.Equals(converted.Currency, "USD", StringComparison.OrdinalIgnoreCase))
				return ShowDecimalsByAmount(converted.AmountValue);

			// Currencies where one unit is worth less than 0.5 USD never show decimals; e.g. a
			// rate of 0.007 suppresses them whatever the amount.
			var rate = RatesManager.GetRate(converted.Currency, "USD");
			if (rate < .5m)
				return false;

			return ShowDecimalsByAmount(converted.AmountValue);
		}

		private static bool ShowDecimalsByAmount(decimal amount)
		{
			// Order matters: the ≤ 9999 check runs before the (int) cast, so the cast cannot
			// overflow. Example: 12.5 shows decimals, while 12 and 10000.5 do not.
			return amount > decimal.Zero
					&& amount <= 9999m
					&& amount != (int)amount;
		}

		private static string DefineCurrencySymbolPlace(string currency, string pattern)
		{
			// A null currency throws here on Trim. For RUB the pattern becomes "{0:N}p"; for
			// others it becomes, e.g., "${0:N}".
			if (string.Equals(currency.Trim(), "RUB", StringComparison.OrdinalIgnoreCase))
			{
				return string.Format(
					CultureInfo.InvariantCulture,
					"{0}{1}",
					pattern,
					GetCurrencySymbol(currency));
			}
			else
			{
				return string.Format(
					CultureInfo.InvariantCulture,
					"{0}{1}",
					GetCurrencySymbol(currency),
					pattern);
			}
		}

		/// <summary>
		/// Amounts up to 999,999 stay whole. Above that, floor(log10)/3 truncated picks the group:
		/// 2,500,000 gives 6/3=2, so "2.50M"; 12,345,678,901 gives 10/3→3, so "12.35B". Amounts of
		/// 1e12 and above get group 4 with no suffix.
		/// </summary>
		private static string FormatShortPrice(this decimal number)
		{
			if (number <= 999999)
				return number.ToString("N0");

			var digits = (int)(Math.Floor(Math.Log10((double)number)) / 3);
			decimal pow = (decimal)Math.Pow(10, digits * 3);

			var shortNumber = number / pow;
			return digits switch
			{
				2 => shortNumber.ToString("N2") + "M",
				3 => shortNumber.ToString("N2") + "B",
				_ => shortNumber.ToString("N2"),
			};
		}
	}
}
