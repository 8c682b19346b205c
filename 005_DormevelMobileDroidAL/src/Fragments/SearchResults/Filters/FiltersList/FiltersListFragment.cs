/*
 * Shows a list of search filters in a RecyclerView. The fragment takes the first filter group from
 * its view model and hands it to FiltersListAdapter, which copies the items, inflates one row per
 * item through FiltersListViewHolder, and paints texts and icon tints from the colour strings each
 * item carries. Row taps go back to the fragment's OnItemClick with the matching item, while taps
 * on a row's cross button go straight to that item's OnCrossButtonClick. The adapter must exist
 * before any refresh, because CreateAdapter is the only place that sets it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters.FiltersList;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.Models;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.Filters.FiltersList
{
    public class FiltersListFragment : BaseRecyclerFilterFragment<FiltersListViewModel, FiltersListItemViewModel, AirSearchFilterModel[], FiltersListNavigationParameter>
    {
        public static FiltersListFragment NewInstance()
        {
            return new FiltersListFragment();
        }

        private FiltersListAdapter _adapter;

        /// <summary>
        /// Only the first entry of ViewModel.Filters is displayed; when Filters has no entries,
        /// FirstOrDefault yields null and SetData empties the list. The update is posted to the UI
        /// thread and is dropped when the fragment has no Activity.
        /// </summary>
        protected override void RefreshList()
        {
            Activity?.RunOnUiThread(() =>
            {
                _adapter.SetData(ViewModel.Filters.FirstOrDefault());
            });
        }

        protected override RecyclerView.Adapter CreateAdapter()
        {
            // Keeps the created adapter in _adapter so RefreshList can feed it later; RefreshList
            // depends on this having run first.
            return _adapter = new FiltersListAdapter(OnItemClick, Logger);
        }
    }

    public class FiltersListAdapter : RecyclerView.Adapter
    {
        private readonly ILogger _logger;

        private readonly List<FiltersListItemViewModel> _items;

        public FiltersListAdapter(
            Action<FiltersListItemViewModel> itemClick,
            ILogger logger)
        {
            _itemClick = itemClick;
            _logger = logger;
            _items = new List<FiltersListItemViewModel>();
        }

        private readonly Action<FiltersListItemViewModel> _itemClick;

        public override int ItemCount
        {
            get => _items.Count;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Skips positions past the end, e.g. position 3 when there are 3 items (indexes 0 to
            // 2).
            if (position > ItemCount - 1)
                return;

            // Exceptions during binding, such as Color.ParseColor rejecting a malformed colour
            // string, are logged and not rethrown, so the row may be left partly bound.
            try
            {
                if(holder is FiltersListViewHolder typedHolder)
                {
                    var cellData = GetModelByPosition(position);

                    if(cellData != null)
                        BindItem(typedHolder, cellData);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(nameof(FiltersListAdapter), ex.Message, ex);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(Android.Views.ViewGroup parent, int viewType)
        {
            var itemView = Android.Views.LayoutInflater.From(parent.Context)
                                                       .Inflate(Resource.Layout.view_filter_list_item, parent, false);

            var viewHolder = new FiltersListViewHolder(itemView, OnItemClick, OnResetFilterClick);

            return viewHolder;
        }

        /// <summary>
        /// Copies the given items into the adapter's own list, so later changes to the caller's
        /// list appear only after another SetData call; null or empty input leaves the list empty.
        /// NotifyDataSetChanged then redraws every row.
        /// </summary>
        public void SetData(List<FiltersListItemViewModel> data)
        {
            _items.Clear();

            if (data != null && data.Count > 0)
                _items.AddRange(data);

            NotifyDataSetChanged();
        }

        private FiltersListItemViewModel GetModelByPosition(int position)
        {
            // Returns null for a position outside the list instead of throwing, which both click
            // handlers and the binding rely on.
            return _items.ElementAtOrDefault(position);
        }

        private void BindItem(FiltersListViewHolder viewHolder, FiltersListItemViewModel cellViewModel)
        {
            viewHolder.Title.Text = cellViewModel.Title;
            viewHolder.Title.SetTextColor(Color.ParseColor(cellViewModel.TitleTextColor));

            viewHolder.Description.Text = cellViewModel.Description;
            viewHolder.Description.SetTextColor(Color.ParseColor(cellViewModel.DescriptionTextColor));

            // Both icons are tinted with SrcIn, which keeps the icon's shape and replaces its
            // colours with the tint.
            viewHolder.ResetFilterButton
                      .SetColorFilter(Color.ParseColor(cellViewModel.CrossIconTintColor), 
                                      PorterDuff.Mode.SrcIn);

            viewHolder.ArrowIcon.SetColorFilter(
                Color.ParseColor(cellViewModel.ArrowIconTintColor), PorterDuff.Mode.SrcIn);
        }

        private void OnResetFilterClick(int position)
        {
            GetModelByPosition(position)?.OnCrossButtonClick();
        }

        private void OnItemClick(int position)
        {
            // Passes the item at the tapped position, or null when that position no longer maps to
            // an item.
            _itemClick?.Invoke(GetModelByPosition(position));
        }
    }

    public class FiltersListViewHolder : RecyclerView.ViewHolder
    {
        public TextView Title { get; set; }
        public TextView Description { get; set; }
        public ImageButton ResetFilterButton { get; set; }
        public ImageView ArrowIcon { get; set; }

        public FiltersListViewHolder(
            Android.Views.View itemView,
            Action<int> itemClick,
            Action<int> resetFilterClick)
            : base(itemView)
        {
            Title = itemView.FindViewById<TextView>(Resource.Id.tv_text_view);
            Description = itemView.FindViewById<TextView>(Resource.Id.tv_filter_description);
            ResetFilterButton = itemView.FindViewById<ImageButton>(Resource.Id.cell_model_details_close_btn);
            ArrowIcon = itemView.FindViewById<ImageView>(Resource.Id.iv_my_trips_list_item_arrow);

            // LayoutPosition is read when the tap happens, not when the holder is created, so a
            // recycled holder reports the row it currently shows.
            itemView.Click += (sender, e) => itemClick(LayoutPosition);
            ResetFilterButton.Click += (sender, e) => resetFilterClick(LayoutPosition);
        }
    }
}
