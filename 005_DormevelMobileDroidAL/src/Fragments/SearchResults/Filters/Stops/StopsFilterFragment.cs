/*
 * Fragment for the stops filter screen. It creates and keeps a StopsFilterAdapter whose taps go to
 * the base OnItemClick, and on refresh gives the adapter the view model's Filters and applies them
 * on the UI thread.
 */
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.Filters.Stops
{
    public class StopsFilterFragment :
        BaseRecyclerFilterFragment<StopsFilterScreenViewModel, StopsFilterRowViewModel,
            Core.BL.Data.Models.Search.Filters.Models.StopFilterModel, SingleFilterNavParam>
    {
        private StopsFilterAdapter _adapter;

        public static StopsFilterFragment NewInstance() => new StopsFilterFragment();

        protected override void RefreshList()
        {
            Activity?.RunOnUiThread(() =>
            {
                _adapter.SetData(ViewModel.Filters);
                _adapter.ApplyNewDataSet();
            });
        }

        protected override RecyclerView.Adapter CreateAdapter()
        {
            // RefreshList reads _adapter, so this method has to run before any refresh.
            _adapter = new StopsFilterAdapter(Logger);
            _adapter.OnItemClick = OnItemClick;

            return _adapter;
        }
    }
}
