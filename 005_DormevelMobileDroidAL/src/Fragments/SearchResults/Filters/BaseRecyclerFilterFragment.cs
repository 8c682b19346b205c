/*
 * Filter screen whose content is a vertical RecyclerView built in code and placed first in the
 * content container; subclasses supply the adapter and reload it in RefreshList whenever the view
 * model reports DataPrepared.
 */
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters.Common;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.Filters
{
    public abstract class BaseRecyclerFilterFragment<TViewModel, TItem, TFilterModel, TNavParam> : BaseFiltersFragment<TViewModel, TItem, TFilterModel, TNavParam>
        where TViewModel : BaseFiltersScreenViewModel<TItem, TFilterModel, TNavParam>
        where TItem : class
        where TFilterModel : class
        where TNavParam : class
    {
        RecyclerView _filtersListView;

        protected BaseRecyclerFilterFragment() { }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            // Every other property change is left to the base class.
            if (propertyName != nameof(ViewModel.DataPrepared))
                return;
            RefreshList();
        }

        protected abstract void RefreshList();

        protected override void InitContent()
        {
            // Built in code rather than from the layout, so its look is set here: no overscroll
            // effect, a fixed grey background and a divider drawable between rows.
            _filtersListView = new RecyclerView(Context);
            _filtersListView.OverScrollMode = OverScrollMode.Never;
            _filtersListView.SetBackgroundColor(Color.ParseColor("#EDEFF1"));

            var adapter = CreateAdapter();
            _filtersListView.SetAdapter(adapter);
            _filtersListView.SetLayoutManager(new LinearLayoutManager(Activity));
            var decorator = new DividerItemDecoration(Context, DividerItemDecoration.Vertical);
            decorator.Drawable = Context.GetDrawable(Resource.Drawable.filter_divider);
            _filtersListView.AddItemDecoration(decorator);

            // Inserted at index 0 so it comes before any views already in the content container,
            // and sized to fill it.
            _contentView.AddView(_filtersListView, 0, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        protected abstract RecyclerView.Adapter CreateAdapter();

        /// <summary>
        /// Subclasses hand this to their adapter so a tapped row goes to the view model's
        /// OnFilterSelected.
        /// </summary>
        protected void OnItemClick(TItem model)
        {
            ViewModel.OnFilterSelected(model);
        }
    }
}
