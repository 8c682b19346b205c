/*
 * Holds the title of one section header in a grouped filter list.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters.Common
{
    public class FilterItemGroupHeaderViewModel
    {
        public string Title { get; set; }
    }
}
