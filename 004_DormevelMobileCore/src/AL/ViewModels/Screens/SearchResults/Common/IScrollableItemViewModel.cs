/*
 * Gives a list item a string CellKey that identifies it for scrolling.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Common
{
    public interface IScrollableItemViewModel
    {
        string CellKey { get; }
    }
}
