/*
 * Holds an amenity kind for each category along with optional format arguments, and turns each
 * into a localized title. The Formated methods fill the kind's resource string with the arguments
 * when they are present; otherwise they return the string unchanged.
 */
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Result
{
	/// <summary>
	/// Each kind field is paired with a params array that supplies the string.Format arguments for
	/// its title.
	/// </summary>
	public class Amenities
	{
		public BaggageType Baggage;
		public string[] BaggageTitleParams;
		public MealType Meal;
		public string[] MealTitleParams;
		public LegroomType Legroom;
		public string[] LegroomTitleParams;
		public InternetType WiFi;
		public string[] WiFiTitleParams;
	}

	public static class AmenitiesExtentions
	{
		public static string GetBaggageFormatedTitle(this Amenities amenities)
		{
			// A placeholder index beyond the number of params makes string.Format throw a
			// FormatException, so each resource text must match its arguments.
			return amenities.BaggageTitleParams != null
				   ? string.Format(amenities.Baggage.GetTitle(), amenities.BaggageTitleParams)
				   : amenities.Baggage.GetTitle();
		}

		public static string GetMealFormatedTitle(this Amenities amenities)
		{
			return amenities.MealTitleParams != null
				   ? string.Format(amenities.Meal.GetTitle(), amenities.MealTitleParams)
				   : amenities.Meal.GetTitle();
		}

		public static string GetLegroomFormatedTitle(this Amenities amenities)
		{
			return amenities.LegroomTitleParams != null
				   ? string.Format(amenities.Legroom.GetTitle(), amenities.LegroomTitleParams)
				   : amenities.Legroom.GetTitle();
		}

		public static string GetInternetFormatedTitle(this Amenities amenities)
		{
			return amenities.WiFiTitleParams != null
				   ? string.Format(amenities.WiFi.GetTitle(), amenities.WiFiTitleParams)
				   : amenities.WiFi.GetTitle();
		}

		/// <summary>
		/// Values not listed here show the shared no-info text.
		/// </summary>
		public static string GetTitle(this BaggageType baggage)
		{
			switch(baggage)
			{
				case BaggageType.Included:
					return AppStrings.Amenity_baggage_included;

				case BaggageType.NotIncluded:
					return AppStrings.Amenity_baggage_not_included;

				case BaggageType.Partial:
					return AppStrings.Amenity_baggage_partial;

				default:
					return AppStrings.No_info_text;
			}
		}

		public static string GetTitle(this MealType freeMeal)
		{
			switch(freeMeal)
			{
				case MealType.Paid:
					return AppStrings.Amenity_food_paid;

				case MealType.Free:
					return AppStrings.Amenity_food_free;

				default:
					return AppStrings.No_info_text;
			}
		}

		/// <summary>
		/// All three legroom levels use one description string, so only the no-info case reads
		/// differently.
		/// </summary>
		public static string GetTitle(this LegroomType legrooom)
		{
			switch(legrooom)
			{
				case LegroomType.BelowAverage:
					return AppStrings.Amenity_legroom_description;

				case LegroomType.Average:
					return AppStrings.Amenity_legroom_description;

				case LegroomType.ExtraLegroom:
					return AppStrings.Amenity_legroom_description;

				default:
					return AppStrings.No_info_text;
			}
		}

		public static string GetTitle(this InternetType wifi)
		{
			switch(wifi)
			{
				case InternetType.Available:
					return AppStrings.Amenity_internet_available;

				case InternetType.NotAvailable:
					return AppStrings.Amenity_internet_no;

				default:
					return AppStrings.No_info_text;
			}
		}
	}
}
