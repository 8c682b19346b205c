/*
 * Gives each subclass a cell key equal to its concrete runtime type name.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Common
{
	public abstract class BaseScrollableItemViewModel : IScrollableItemViewModel
	{
		public string CellKey => GetType().Name;
	}
}
