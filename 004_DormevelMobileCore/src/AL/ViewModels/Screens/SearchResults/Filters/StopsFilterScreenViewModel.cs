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
    /// One list of the stop counts found in the results.
    /// </summary>
    public sealed class StopsFilterScreenViewModel : BaseSingleFilterScreenViewModel<StopsFilterRowViewModel, StopFilterModel, SingleFilterNavParam>
    {
        protected override AirSearchFilterType FilterType => AirSearchFilterType.Stop;

        public StopsFilterScreenViewModel(ISearchResultsFiltersManager filterManager, IEventAggregator aggregator)
            : base(filterManager, aggregator)
        {
        }

        protected override void RefreshRows()
        {
            Filters.Clear();

            if (_filterData.StopsVariants != null)
            {
                Filters.Add(new List<StopsFilterRowViewModel>(_filterData.StopsVariants));
            }

            // Must run last so the view is told only after the list is filled.
            base.RefreshRows();
        }
    }
}
