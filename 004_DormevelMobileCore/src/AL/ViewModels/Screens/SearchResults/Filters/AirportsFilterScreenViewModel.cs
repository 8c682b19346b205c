/*
 * Builds the rows of the airport filter screen. Each refresh clears and refills the group headers
 * and the filter groups from the shared filter data, then hands off to the base refresh.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters.Common;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.Models;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels;
using Dormevel.Mobile.Core.BL.EventsHub;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters
{
    /// <summary>
    /// Departure and arrival airports as two groups, each under its own header.
    /// </summary>
    public sealed class AirportsFilterScreenViewModel : BaseSingleFilterScreenViewModel<AirportFilterRowViewModel, AirportFilterModel, SingleFilterNavParam>
    {
        protected override AirSearchFilterType FilterType => AirSearchFilterType.Airport;

        public List<FilterItemGroupHeaderViewModel> GroupSections { get; }

        public AirportsFilterScreenViewModel(ISearchResultsFiltersManager filterManager, IEventAggregator aggregator)
            : base(filterManager, aggregator)
        {
            GroupSections = new List<FilterItemGroupHeaderViewModel>();
        }

        protected override void RefreshRows()
        {
            // Both lists are cleared together so headers and groups stay in step. Headers are
            // added only when airport groups exist, so with no airports both lists stay empty.
            GroupSections.Clear();
            Filters.Clear();

            if (_filterData.Airports != null)
            {
                GroupSections.AddRange(_filterData.Headers);
                Filters.AddRange(_filterData.Airports);
            }

            // Runs after the lists are filled, so the base refresh sees the new rows.
            base.RefreshRows();
        }
    }
}
