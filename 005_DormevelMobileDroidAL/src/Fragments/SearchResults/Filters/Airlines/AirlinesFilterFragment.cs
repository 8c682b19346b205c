/*
 * Fragment for the airline filter screen. It creates an AirlinesFilterAdapter whose taps go to the
 * base fragment's OnItemClick, and on refresh hands the view model's Filters to it on the UI
 * thread without setting section headers.
 */
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.Filters.Airlines
{
    public class AirlinesFilterFragment :
        BaseRecyclerFilterFragment<AirlinesFilterScreenViewModel, AirlineFilterRowViewModel,
            Core.BL.Data.Models.Search.Filters.Models.AirlineFilterModel, SingleFilterNavParam>
    {
        private AirlinesFilterAdapter _adapter;

        public static AirlinesFilterFragment NewInstance() => new AirlinesFilterFragment();

        protected override void RefreshList()
        {
            // If Activity is null the refresh is skipped. Otherwise SetData must come before
            // ApplyNewDataSet, and _adapter must already be set by CreateAdapter.
            Activity?.RunOnUiThread(() =>
            {
                _adapter.SetData(ViewModel.Filters);
                _adapter.ApplyNewDataSet();
            });
        }

        protected override RecyclerView.Adapter CreateAdapter()
        {
            _adapter = new AirlinesFilterAdapter(Logger);
            _adapter.OnItemClick = OnItemClick;

            return _adapter;
        }
    }
}
