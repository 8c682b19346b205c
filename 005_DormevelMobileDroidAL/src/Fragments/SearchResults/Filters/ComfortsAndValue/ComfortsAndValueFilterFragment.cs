/*
 * Comforts and value filter screen: it creates the concrete adapter, wires its clicks to the base
 * OnItemClick, and reloads it from ViewModel.Filters when data is ready.
 */
using Android.Views;
using Android.OS;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.Models;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.Filters.ComfortsAndValue
{
    public class ComfortsAndValueFilterFragment : BaseRecyclerFilterFragment<
        ComfortsAndValueFilterScreenViewModel,
        ComfortsAndValueFilterRowViewModel,
        ComfortsAndValueFilterModel,
        SingleFilterNavParam>
    {
        /// <summary>
        /// Set in CreateAdapter, which runs during InitContent, so RefreshList relies on view setup
        /// having happened.
        /// </summary>
        ComfortsAndValueFilterAdapter _adapter;

        public static ComfortsAndValueFilterFragment NewInstance()
        {
            return new ComfortsAndValueFilterFragment();
        }

        protected override void RefreshList()
        {
            // Adapter updates run on the UI thread; with no attached activity the refresh is
            // skipped.
            Activity?.RunOnUiThread(() =>
            {
                _adapter.SetData(ViewModel.Filters);
                // Needed after SetData, since only this updates ItemCount and redraws the list.
                _adapter.ApplyNewDataSet();
            });
        }

        protected override RecyclerView.Adapter CreateAdapter()
        {
            _adapter = new ComfortsAndValueFilterAdapter(Logger);
            _adapter.OnItemClick = OnItemClick;
            return _adapter;
        }
    }
}
