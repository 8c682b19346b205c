/*
 * Turns search-result enums and raw values into display text, analytics tags and counts. Itinerary
 * types map to localized titles and to UTM tags, and an alternative-dates flag overrides the type
 * in both mappings. Value tags arrive as name-to-number dictionaries. Only the first entry is
 * parsed into ItineraryTagKey and formatted into a title or description template. The remaining
 * helpers work out next-day arrival markers, stop counts, leg sectors and short-stay warnings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Extentions;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.Resources;
using OffersNETApp.Infrastructure;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Result
{
	public static class Extensions
	{
		/// <summary>
		/// Alternative dates take precedence over the itinerary's Type. Only non-alternative
		/// itineraries go through the type mapping.
		/// </summary>
		public static GlobalConstants.UtmTags.SearchItineraryTypeUtmTag GetUtmTagItineraryType(this SearchItinerary itny)
		{
			if (itny.IsAlternativeDates)
			{
				return GlobalConstants.UtmTags.SearchItineraryTypeUtmTag.AlternativeDates;
			}

			return GetUtmByItnyType(itny.Type);
		}

		public static GlobalConstants.UtmTags.SearchItineraryTypeUtmTag GetUtmTagItineraryType(this AirItineraryTypeNativeApiResponse itnyType, bool isAltDates)
		{
			if (isAltDates)
			{
				return GlobalConstants.UtmTags.SearchItineraryTypeUtmTag.AlternativeDates;
			}
			
			return GetUtmByItnyType(itnyType);
		}

		/// <summary>
		/// Alternative dates override the type. UNDEFINED and any type without a case fall back to
		/// the generic itinerary title.
		/// </summary>
		public static string GetItineraryTypeTitle(this AirItineraryTypeNativeApiResponse itnyType, bool isAlternativeDates)
		{
			if (isAlternativeDates)
			{
				return AppStrings.AirRecommendation_AlterantiveDate_Text;
			}

			switch (itnyType)
			{
				case AirItineraryTypeNativeApiResponse.LowestPrice:
					return AppStrings.AirRecommendation_BestPrice_Text;

				case AirItineraryTypeNativeApiResponse.HighQuality:
					return AppStrings.AirRecommendation_HighQuality_Text;

				case AirItineraryTypeNativeApiResponse.GoodValue:
					return AppStrings.AirRecommendation_BestValue_Text;

				case AirItineraryTypeNativeApiResponse.GoodChoice:
					return AppStrings.AirRecommendation_GoodChoice_Text;

				case AirItineraryTypeNativeApiResponse.GreatValue:
					return AppStrings.AirRecommendation_GreatValue_Text;

				case AirItineraryTypeNativeApiResponse.UltimateValue:
					return AppStrings.AirRecommendation_UltimateValue_Text;

				case AirItineraryTypeNativeApiResponse.GreatQuality:
					return AppStrings.AirRecommendation_GreatQuality_Text;

				default:
					return AppStrings.SearchResults_YourItineraryTitle;
			}
		}

		/// <summary>
		/// Combines the two helpers below. For example, departing late one evening and landing
		/// early the next calendar day gives 1, which is shown as "+1".
		/// </summary>
		public static string GetNextDayArrivalText(this DateTime arrivalDate, DateTime depratureDate)
		{
			return GetNextDayArrivalTextByDaysDiff(GetDaysDiffForNextDayArrival(arrivalDate, depratureDate));
		}

		public static int GetDaysDiffForNextDayArrival(this DateTime arrivalDate, DateTime depratureDate)
		{
			// An unset (default) date on either side counts as a same-day arrival, so no marker is
			// shown.
			if (arrivalDate == default || depratureDate == default)
			{
				return 0;
			}

			// Only calendar dates are compared, so clock times are ignored. A 23:50 departure and
			// a 00:10 arrival one calendar day later give 1, not 0.
			return (arrivalDate.Date - depratureDate.Date).Days;
		}

		/// <summary>
		/// Zero gives empty text. Positive values get an explicit plus sign. Negative values
		/// already carry their minus sign from integer formatting, for example -1.
		/// </summary>
		public static string GetNextDayArrivalTextByDaysDiff(this int diffDays)
		{
			if (diffDays == 0)
			{
				return string.Empty;
			}

			return diffDays > 0
				? $"+{diffDays}"
				: $"{diffDays}";
		}

		/// <summary>
		/// Only the entry that First() returns is used. IDictionary defines no ordering, so with
		/// several tags the choice follows the dictionary's enumeration order.
		/// </summary>
		public static string GetValueTagTitle(this IDictionary<string, int?> tags)
		{
			if (tags == null || tags.Count == 0)
			{
				return string.Empty;
			}

			var firstTag = tags.First();
			var result = firstTag.GetValueTagTitle();
			return result;
		}

		/// <summary>
		/// The key is parsed case-insensitively. Unknown names become Custom, which has an empty
		/// template, so the result is empty. A null tag value formats as empty text inside the
		/// template.
		/// </summary>
		public static string GetValueTagTitle(this KeyValuePair<string, int?> tagKeyValue)
		{
			if (string.IsNullOrEmpty(tagKeyValue.Key))
			{
				return string.Empty;
			}

			string result = string.Empty;
			ItineraryTagKey titleHeader = GetTagKey(tagKeyValue.Key);
			// For example, the pair ("faredrop", 20) parses to FareDrop and puts 20 into the
			// price-drop title template.
			result = string.Format(GetValueTagTitle(titleHeader), tagKeyValue.Value);
			return result;
		}

		public static string GetValueTagTitle(this ItineraryTagKey itnyTagKey)
		{
			switch (itnyTagKey)
			{
				case ItineraryTagKey.SaleItem:
					return AppStrings.SearchResult_ItnyTagSale;

				case ItineraryTagKey.FareDrop:
					return AppStrings.SearchResult_ItnyTagPriceDrop;

				case ItineraryTagKey.GreatValue:
					return AppStrings.SearchResult_ItnyTagGrateValue;

				case ItineraryTagKey.AwesomePrice:
					return AppStrings.SearchResult_ItnyTagAwesomeDeal;

				case ItineraryTagKey.AwesomeDealOfWeek:
					return AppStrings.SearchResult_ItnyTagDealOfTheWeek;

				case ItineraryTagKey.AwesomeDealOfMonth:
					return AppStrings.SearchResult_ItnyTagDealOfTheMonth;

				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Works like GetValueTagTitle on the first entry, but uses the description templates. An
		/// empty key or an unknown tag gives an empty string.
		/// </summary>
		public static string GetValueTagDescription(this IDictionary<string, int?> tags)
		{
			if (tags == null || tags.Count == 0)
			{
				return string.Empty;
			}
			
			var firstTag = tags.First();
			if (string.IsNullOrEmpty(firstTag.Key))
			{
				return string.Empty;
			}

			var titleHeader = GetTagKey(firstTag.Key);
			var result = string.Format(GetValueTagDescriptionText(titleHeader), firstTag.Value);
			return result;
		}

		public static string GetValueTagDescriptionText(this ItineraryTagKey itnyTagKey)
		{
			switch (itnyTagKey)
			{
				// GreatValue and SaleItem share the sale description.
				case ItineraryTagKey.GreatValue:
				case ItineraryTagKey.SaleItem:
					return AppStrings.SearchResult_ItnyTagSale_Description;

				case ItineraryTagKey.AwesomePrice:
					return AppStrings.SearchResult_ItnyTagAwesomeDeal_Description;

				case ItineraryTagKey.AwesomeDealOfWeek:
				case ItineraryTagKey.AwesomeDealOfMonth:
					// The lowercased period word is put into the deal-of template here.
					// GetValueTagDescription then formats the result again with the tag's number.
					var period = itnyTagKey == ItineraryTagKey.AwesomeDealOfMonth
						? AppStrings.Month.ToLower()
						: AppStrings.Week.ToLower();

					return string.Format(AppStrings.SearchResult_ItnyTagDealOfX_Description, period);

				case ItineraryTagKey.FareDrop:
					return AppStrings.SearchResult_ItnyTagFareDrop_Description;

				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Only the six value-tag members return true. This set is disjoint from the one IsItnyType
		/// accepts.
		/// </summary>
		public static bool IsTag(this ItineraryTagKeyNativeApiModel tagType)
		{
			switch (tagType)
			{
				case ItineraryTagKeyNativeApiModel.AwesomePrice:
				case ItineraryTagKeyNativeApiModel.GreatValue:
				case ItineraryTagKeyNativeApiModel.AwesomeDealOfWeek:
				case ItineraryTagKeyNativeApiModel.AwesomeDealOfMonth:
				case ItineraryTagKeyNativeApiModel.FareDrop:
				case ItineraryTagKeyNativeApiModel.SaleItem:
					return true;

				default:
					return false;
			}
		}

		/// <summary>
		/// Only the five itinerary-type members return true. A value listed in neither switch
		/// returns false here and from IsTag.
		/// </summary>
		public static bool IsItnyType(this ItineraryTagKeyNativeApiModel tagType)
		{
			switch (tagType)
			{
				case ItineraryTagKeyNativeApiModel.LowestPrice:
				case ItineraryTagKeyNativeApiModel.HighQuality:
				case ItineraryTagKeyNativeApiModel.GoodValue:
				case ItineraryTagKeyNativeApiModel.GoodChoice:
				case ItineraryTagKeyNativeApiModel.UltimateValue:
					return true;

				default:
					return false;
			}
		}

		/// <summary>
		/// Covers both value tags and itinerary types, because headers use it for either kind.
		/// GreatValue maps to the full-results title rather than the recommendation text. Unlisted
		/// members give an empty string.
		/// </summary>
		public static string GetTitleByTag(this ItineraryTagKeyNativeApiModel tagType)
		{
			switch (tagType)
			{
				case ItineraryTagKeyNativeApiModel.AwesomePrice:
					return AppStrings.SearchResult_ItnyTagAwesomeDeal;

				case ItineraryTagKeyNativeApiModel.AwesomeDealOfMonth:
					return AppStrings.SearchResult_ItnyTagDealOfTheMonth;

				case ItineraryTagKeyNativeApiModel.AwesomeDealOfWeek:
					return AppStrings.SearchResult_ItnyTagDealOfTheWeek;
				
				case ItineraryTagKeyNativeApiModel.GreatValue:
					return AppStrings.FullResults_GreatValueTitle;

				case ItineraryTagKeyNativeApiModel.SaleItem:
					return AppStrings.FullResults_SaleTitle;

				case ItineraryTagKeyNativeApiModel.FareDrop:
					return AppStrings.FullResults_FareDropTitle;

				case ItineraryTagKeyNativeApiModel.LowestPrice:
					return AppStrings.AirRecommendation_BestPrice_Text;

				case ItineraryTagKeyNativeApiModel.GoodValue:
					return AppStrings.AirRecommendation_BestValue_Text;

				case ItineraryTagKeyNativeApiModel.HighQuality:
					return AppStrings.AirRecommendation_HighQuality_Text;

				case ItineraryTagKeyNativeApiModel.GoodChoice:
					return AppStrings.AirRecommendation_GoodChoice_Text;

				case ItineraryTagKeyNativeApiModel.UltimateValue:
					return AppStrings.AirRecommendation_UltimateValue_Text;

				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Only the five itinerary-type members have a counterpart. Every value tag maps to
		/// UNDEFINED.
		/// </summary>
		public static AirItineraryTypeNativeApiResponse Convert(this ItineraryTagKeyNativeApiModel type)
		{
			switch (type)
			{
				case ItineraryTagKeyNativeApiModel.LowestPrice:
					return AirItineraryTypeNativeApiResponse.LowestPrice;

				case ItineraryTagKeyNativeApiModel.GoodValue:
					return AirItineraryTypeNativeApiResponse.GoodValue;

				case ItineraryTagKeyNativeApiModel.HighQuality:
					return AirItineraryTypeNativeApiResponse.HighQuality;

				case ItineraryTagKeyNativeApiModel.GoodChoice:
					return AirItineraryTypeNativeApiResponse.GoodChoice;

				case ItineraryTagKeyNativeApiModel.UltimateValue:
					return AirItineraryTypeNativeApiResponse.UltimateValue;

				default:
					return AirItineraryTypeNativeApiResponse.UNDEFINED;

			}
		}

		/// <summary>
		/// Members without a TitleWeightAttribute get 99. In header selection the lower weight
		/// wins, so such members lose to any weighted member below 99.
		/// </summary>
		public static int GetTitleWeight(this ItineraryTagKeyNativeApiModel navigationTab)
		{
			int weight = 99;
			var attr = EnumAttributeCacher.Instance.Get<ItineraryTagKeyNativeApiModel, TitleWeightAttribute>(navigationTab);

			if (attr != null)
			{
				weight = attr.Weight;
			}

			return weight;
		}

		public static ItineraryTagKey GetTagKey(this string tagKeyName)
		{
			// The parse ignores case. Enum.TryParse also accepts numeric strings, such as "7",
			// even when no member has that value, so only non-numeric unknown names fall back to
			// Custom.
			var hasValue = Enum.TryParse<ItineraryTagKey>(tagKeyName, true, out var result);
			return hasValue
				? result
				: ItineraryTagKey.Custom;
		}

		public static IEnumerable<FlightSectorNativeApiResponse> GetLegSectors(this LegNativeApiResponse leg, IList<FlightSectorNativeApiResponse> allSectors)
		{
			// An inner join keeps the order of the leg's sector ids. An id with no matching sector
			// is dropped. An id matching several sectors yields each of them.
			return leg.Sectors.Join(allSectors, sectorId => sectorId, sector => sector.Id, (sectorId, sector) => sector);
		}

		public static int GetStopsCount(this IEnumerable<INumStopsContained> numStopsInSectors)
		{
			if (numStopsInSectors == null)
			{
				return 0;
			}

			// Counts the stops inside each sector plus the connections between sectors. For
			// example, sectors with 0 and 1 stops give 1 + 2 - 1 = 2.
			return numStopsInSectors.Sum(sector => sector.NumStops) + numStopsInSectors.Count() - 1;
		}

		/// <summary>
		/// Zero has its own text, and exactly one uses the singular template. Every other value,
		/// including negatives, goes into the plural template with the number.
		/// </summary>
		public static string GetStopsCountTitle(this int numberOfStops)
		{
			if (numberOfStops == 0)
			{
				return AppStrings.MyDealLeg_Stops_Text_Zero;
			}

			return string.Format(numberOfStops == 1
				? AppStrings.MyDealLeg_Stops_Text_Singular
				: AppStrings.MyDealLeg_Stops_Text_Plural, numberOfStops);
		}

		public static string GetShortStayDurationText(this double stayDurationHrsEst)
		{
			// Any stay shorter than one hour gets the under-a-day message, without an hour count.
			if (stayDurationHrsEst < 1)
				return AppStrings.SearchWizard_DatesInputScreen_ShortStayWarningMsgUnderADay;

			// Math.Round uses banker's rounding by default, so 2.5 hours becomes 2 and 3.5 becomes
			// 4.
			var roundedHours = (int)Math.Round(stayDurationHrsEst);

			return string.Format(AppStrings.SearchWizard_DatesInputScreen_ShortStayWarningMsgHours,
				roundedHours,
				Formatting.GetPluralEnding(roundedHours, false));
		}

		/// <summary>
		/// Maps each recommendation type to its UTM tag. UNDEFINED and unlisted values become the
		/// Undefined tag.
		/// </summary>
		private static GlobalConstants.UtmTags.SearchItineraryTypeUtmTag GetUtmByItnyType(AirItineraryTypeNativeApiResponse itnyType)
		{
			switch (itnyType)
			{
				case AirItineraryTypeNativeApiResponse.GoodValue:
					return GlobalConstants.UtmTags.SearchItineraryTypeUtmTag.BestValue;

				case AirItineraryTypeNativeApiResponse.HighQuality:
					return GlobalConstants.UtmTags.SearchItineraryTypeUtmTag.BestQuality;

				case AirItineraryTypeNativeApiResponse.LowestPrice:
					return GlobalConstants.UtmTags.SearchItineraryTypeUtmTag.BestPrice;

				case AirItineraryTypeNativeApiResponse.GoodChoice:
					return GlobalConstants.UtmTags.SearchItineraryTypeUtmTag.GoodChoice;

				case AirItineraryTypeNativeApiResponse.GreatValue:
					return GlobalConstants.UtmTags.SearchItineraryTypeUtmTag.GreatValue;

				case AirItineraryTypeNativeApiResponse.UltimateValue:
					return GlobalConstants.UtmTags.SearchItineraryTypeUtmTag.UltimateValue;

				case AirItineraryTypeNativeApiResponse.GreatQuality:
					return GlobalConstants.UtmTags.SearchItineraryTypeUtmTag.GreatQuality;

				default:
					return GlobalConstants.UtmTags.SearchItineraryTypeUtmTag.Undefined;
			}
		}
	}
}
