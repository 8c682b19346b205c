/*
 * Maps each air search filter type to its localized section title from AppStrings.
 */
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.Models
{
	public static class AirSearchFilterTypeExstensions
	{
		public static string GetTitle(this AirSearchFilterType filterType)
		{
			switch (filterType)
			{
				case AirSearchFilterType.Airline:
					return AppStrings.SearchResultsFilter_Airlines;
				case AirSearchFilterType.Airport:
					return AppStrings.SearchResultsFilter_Airports;
				case AirSearchFilterType.Stop:
					return AppStrings.SearchResultsFilter_Stops;
				case AirSearchFilterType.Connection:
					return AppStrings.SearchResultsFilter_Connections;
				case AirSearchFilterType.Time:
					return AppStrings.SearchResultsFilter_Times;
				case AirSearchFilterType.ComfortsAndValue:
					return AppStrings.SearchResultsFilter_ComfortsAndValue;
				// A value with no case, such as an out-of-range cast, yields an empty title
				// instead of throwing.
				default:
					return string.Empty;
			}
		}
	}
}
