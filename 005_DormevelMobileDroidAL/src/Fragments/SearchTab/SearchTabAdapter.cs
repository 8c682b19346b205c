/*
 * Feeds a RecyclerView with past-search cards from the search tab view model. The adapter keeps
 * its own copy of the items. UpdateData clears that copy, refills it from the view model's
 * PastSearchItems and asks the list to redraw, so the list stays empty until UpdateData is first
 * called. OnCreateViewHolder inflates a card and gives the holder a click callback. A tap reports
 * the holder's position back here, where the item is looked up and passed to the view model.
 * OnBindViewHolder fills the card's texts, price colour and trend icon from the item at that
 * position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Dormevel.Mobile.Core.AL.ViewModels.CommonComponents.ListItems;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchTab
{
    public class SearchTabAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter
    {
        private SearchTabViewModel _viewModel;
        private ILogger _logger;
        /// <summary>
        /// Binding and clicks read positions from this snapshot, not from the view model, so both
        /// match what the list was last told to show.
        /// </summary>
        private List<PastSearchItemViewModel> _items;
        WeakReference<SearchTabFragment> _parent;

        public SearchTabAdapter(SearchTabFragment fragment, SearchTabViewModel viewModel, ILogger logger)
        {
            _parent = new WeakReference<SearchTabFragment>(fragment);
            _viewModel = viewModel;
            _logger = logger;

            _items = new List<PastSearchItemViewModel>();
        }

        public void UpdateData()
        {
            // Clearing first means a null view model or an empty list gives zero rows rather than
            // stale ones.
            _items.Clear();

            if (_viewModel?.PastSearchItems != null && _viewModel.PastSearchItems.Count > 0)
                _items.AddRange(_viewModel.PastSearchItems);

            NotifyDataSetChanged();
        }

        public override int ItemCount => _items.Count;

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                // Positions past the end are ignored. With 3 items, position 3 returns without
                // binding.
                if (position > ItemCount - 1)
                    return;

                if (holder is SearchTabItemViewHolder viewHolder)
                {
                    var item = GetItemByPosition(position);
                    if (item != null)
                        BindItem(viewHolder, position);
                }
            }
            catch (Exception e)
            {
                // Binding errors are logged instead of thrown, for example a colour string that
                // Color.ParseColor rejects. The row keeps whatever it showed before.
                _logger.Error(nameof(SearchTabAdapter), e.Message, e);
            }
        }

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context)
                                        .Inflate(Resource.Layout.item_search_card, parent, false);

            return new SearchTabItemViewHolder(view, OnClick);
        }

        private void OnClick(int position)
        {
            var item = GetItemByPosition(position);
            _viewModel?.OnPastSearchItemClick(item);
        }

        private PastSearchItemViewModel GetItemByPosition(int position)
        {
            // ElementAtOrDefault returns null for an out-of-range position instead of throwing, so
            // a click on such a position hands null to the view model.
            return _items.ElementAtOrDefault(position);
        }

        private void BindItem(SearchTabItemViewHolder viewHolder, int position)
        {
            var item = GetItemByPosition(position);

            viewHolder.RouteTitle.Text = item.Legs.Trim();
            viewHolder.DatesTitle.Text = item.TripDates;
            viewHolder.CabinTitle.Text = item.CabinTypeTitle;

            viewHolder.TotalPriceTitle.Text = item.PriceFromShortText;
            viewHolder.TotalPriceTitle.SetTextColor(Color.ParseColor(item.PriceColorHex));

            viewHolder.PriceDifferenceTitle.Text = item.TrendFormattedText;

            // With no trend, both the icon and the difference text are set to Gone, so a recycled
            // card does not keep the previous item's trend.
            if (item.IsAnyTrend)
            {
                viewHolder.TrendIcon.SetImageResource(item.IsUpTrend ? Resource.Drawable.monitoring_increase : Resource.Drawable.monitoring_decrease);
                viewHolder.PriceDifferenceTitle.SetTextColor(Color.ParseColor(item.TrendColorHex));

                viewHolder.TrendIcon.Visibility = ViewStates.Visible;
                viewHolder.PriceDifferenceTitle.Visibility = ViewStates.Visible;
            }
            else
            {
                viewHolder.TrendIcon.Visibility = ViewStates.Gone;
                viewHolder.PriceDifferenceTitle.Visibility = ViewStates.Gone;
            }
        }
    }
}
