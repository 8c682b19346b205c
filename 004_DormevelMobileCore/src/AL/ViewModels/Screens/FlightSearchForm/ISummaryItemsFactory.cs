/*
 * Converts a SearchModel into an enumerable sequence of FlightSearchItemViewModel items for the
 * search form summary.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm.Multicity;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm
{
    public interface ISummaryItemsFactory
    {
        IEnumerable<FlightSearchItemViewModel> ConvertSearchModelToFlights(SearchModel searchModel);
    }
}
