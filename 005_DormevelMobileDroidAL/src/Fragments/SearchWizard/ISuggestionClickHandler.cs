/*
 * Callback invoked with the search suggestion a user clicked.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchWizard
{
	internal interface ISuggestionClickHandler
	{
		void OnSuggestionClick(ISearchSuggestion suggestion);
	}
}
