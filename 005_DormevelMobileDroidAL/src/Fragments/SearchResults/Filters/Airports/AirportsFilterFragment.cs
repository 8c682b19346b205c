/*
 * Fragment for the airport filter screen. It builds an AirportsFilterAdapter wired to the base
 * OnItemClick. On each refresh it gives the adapter both the filter rows and the view model's
 * group sections, then applies the new data set on the UI thread.
 */
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.Filters.Airports
{
    public class AirportsFilterFragment :
        BaseRecyclerFilterFragment<AirportsFilterScreenViewModel,
            AirportFilterRowViewModel, Core.BL.Data.Models.Search.Filters.Models.AirportFilterModel,
            SingleFilterNavParam>
    {
        private AirportsFilterAdapter _adapter;

        public static AirportsFilterFragment NewInstance() => new AirportsFilterFragment();

        protected override void RefreshList()
        {
            Activity?.RunOnUiThread(() =>
            {
                _adapter.SetData(ViewModel.Filters);
                // Section headers are set along with the rows so both are in place when
                // ApplyNewDataSet runs.
                _adapter.SetSectionHeaders(ViewModel.GroupSections);
                _adapter.ApplyNewDataSet();
            });
        }

        protected override RecyclerView.Adapter CreateAdapter()
        {
            _adapter = new AirportsFilterAdapter(Logger);
            _adapter.OnItemClick = OnItemClick;

            return _adapter;
        }
    }
}
