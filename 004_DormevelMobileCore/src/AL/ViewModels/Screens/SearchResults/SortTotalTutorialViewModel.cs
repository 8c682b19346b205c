/*
 * Holds the texts of a tutorial list item and reports where its bold fragment sits in the
 * description, as a start index and a length.
 */
using System;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Common;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults
{
	public class SortTotalTutorialViewModel : BaseScrollableItemViewModel
	{
		internal string DescriptionBoldText { get; set; }

		public string NewText { get; set; }

		public string DescriptionText { get; set; }

		public (int start, int count) GetBoldRange()
		{
			// The start is -1 when the fragment is not found, but the count is still the
			// fragment's length.
			return (DescriptionText.IndexOf(DescriptionBoldText, StringComparison.CurrentCulture), DescriptionBoldText.Length);
		}
	}
}
