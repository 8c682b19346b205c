/*
 * Maps sort kinds to localized titles for lists and for buttons; any kind not listed gives an
 * empty string.
 */
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Result
{
	public static class SortKindExtensions
	{
		public static string GetTitle(this SortKind sortKind)
		{
			switch (sortKind)
			{
				case SortKind.LowestPrice:
					return AppStrings.Filter_BestPrice_Text;

				case SortKind.BestValue:
					return AppStrings.AirRecommendation_BestValue_Text;

				case SortKind.Duration:
					return AppStrings.Duration;

				case SortKind.BestTotal:
					return AppStrings.BestTotal;

				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// BestTotal has a list title but no button title, so here it falls through to the empty
		/// string.
		/// </summary>
		public static string GetButtonTitle(this SortKind sortKind)
		{
			switch (sortKind)
			{
				case SortKind.LowestPrice:
					return AppStrings.Price;

				case SortKind.BestValue:
					return AppStrings.Value;

				case SortKind.Duration:
					return AppStrings.Duration;

				default:
					return string.Empty;
			}
		}
	}
}
