/*
 * Holds one flight itinerary from a search result together with its legs. It exposes display
 * strings for the type, price, total price and flexible dates. Each formatted string is built on
 * first read and cached in a private field. Later changes to the price, currency, legs or flags do
 * not change a string that has already been read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Extentions;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Result
{
	public class SearchItinerary
	{
		public string Id { get; set; }

		public int PaxCount;

		public AirItineraryTypeNativeApiResponse Type { get; set; }

		public string Currency { get; set; } = string.Empty;

		public decimal PriceAmount { get; set; }

		public decimal TotalPriceAmount { get; set; }

		public string ValueTag { get; set; }

		public bool IsAlternativeDates { get; set; }

		public bool IsOtherDates { get; set; }

		public List<SearchItineraryLeg> Legs { get; set; }

		public bool IsFlexibleSearch { get; set; }

		public TripType TripType;

		public Amenities Amenities;

		public bool ShowFlexDates => IsFlexibleSearch || IsOtherDates;

		public string FormattedType => GetFormattedType();

		public string FormattedPrice => GetFormattedPrice();

		public string FormattedTotalPrice => GetFormattedTotalPrice();

		/// <summary>
		/// The cached text is uppercased again on every read.
		/// </summary>
		public string FormattedAlternativeDates => GetFormattedAlternativeDates().ToUpperInvariant();

		public string ResultHeaderColor => IsAlternativeDates
			? GlobalConstants.Color.Orange
			: GlobalConstants.Color.Blue;

		public string FormattedFlexDatesTitle => IsFlexibleSearch
			? AppStrings.SearchResult_ItnyFlexDatesStaticTitle.ToUpperInvariant()
			: string.Empty;

		private string _typeFormattedText, _priceFormattedText, _totalPriceFormattedText, _alternativeDatesFormattedText;

		/// <summary>
		/// A null field marks "not yet built". After the first read, the string stays fixed even if
		/// PriceAmount or Currency changes.
		/// </summary>
		private string GetFormattedPrice()
		{
			if (_priceFormattedText == null)
			{
				_priceFormattedText = PriceAmount.ToMoneyString(Currency, true, true);
			}

			return _priceFormattedText;
		}

		private string GetFormattedTotalPrice()
		{
			if (_totalPriceFormattedText == null)
			{
				// The total is shown only for more than one passenger and a non-zero total. For
				// example, 3 passengers with a total of 450 put the formatted 450 into the
				// total-price template.
				_totalPriceFormattedText = PaxCount > 1 && TotalPriceAmount != default
					? string.Format(AppStrings.SearchResult_ItnyTotalPriceTemplate, TotalPriceAmount.ToMoneyString(Currency, true, true))
					: string.Empty;
			}

			return _totalPriceFormattedText;
		}

		private string GetFormattedType()
		{
			if (_typeFormattedText == null)
			{
				// A null title would leave the cache null, so the title would be rebuilt on the
				// next read.
				_typeFormattedText = Type.GetItineraryTypeTitle(IsAlternativeDates)?.ToUpper();
			}

			return _typeFormattedText;
		}

		/// <summary>
		/// Shows dates only for flexible or other-dates results. One-way trips show the first leg's
		/// departure date. Other trips show a range from the first leg's departure to the last
		/// leg's departure.
		/// </summary>
		private string GetFormattedAlternativeDates()
		{
			if (_alternativeDatesFormattedText == null)
			{
				_alternativeDatesFormattedText = string.Empty;

				if (IsFlexibleSearch || IsOtherDates)
				{
					var date = Legs?.FirstOrDefault()?.DepartureDateTime.FormattedDate(false);

					_alternativeDatesFormattedText =
						TripType == TripType.OneWay
							? date ?? string.Empty
							: $"{date} - {Legs?.LastOrDefault()?.DepartureDateTime.FormattedDate(false)}";
				}
			}

			return _alternativeDatesFormattedText;
		}
	}
}
