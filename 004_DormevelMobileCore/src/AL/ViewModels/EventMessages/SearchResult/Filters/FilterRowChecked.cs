/*
 * Event message carrying the filter row view model it refers to, fixed at construction.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels;
using Dormevel.Mobile.Core.BL.EventsHub;

namespace Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchResult.Filters
{
    public class FilterRowChecked : EventMessage
    {
        public FilterRowViewModel ViewModel { get; }

        public FilterRowChecked(FilterRowViewModel viewModel)
        {
            ViewModel = viewModel;
        }
    }
}
