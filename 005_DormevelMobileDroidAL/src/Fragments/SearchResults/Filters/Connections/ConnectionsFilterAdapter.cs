/*
 * Adapter for the connection filter list, using the common header and item layouts. Headers are
 * given their group title. Each connection row is bound through the shared BindFrom extension, so
 * it follows the same display rules as the other priced, selectable filter rows.
 */
using Android.Views;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters.Common;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.Filters.Common;
using System;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.Filters.Connections
{
    public class ConnectionsFilterAdapter :
        BaseFiltersAdapter<ConnectionFilterRowViewModel, FilterItemGroupHeaderViewModel,
            PricedSelectableViewHolder, LabeledHeaderViewHolder>
    {
        protected override int HeaderViewType { get; } = Resource.Layout.li_filter_common_header;
        protected override int ItemViewType { get; } = Resource.Layout.li_filter_common;

        public ConnectionsFilterAdapter(ILogger logger) : base(logger)
        {
        }

        protected override void BindHeader(LabeledHeaderViewHolder viewHolder, FilterItemGroupHeaderViewModel viewModel)
        {
            viewHolder.Title.Text = viewModel.Title;
        }

        protected override void BindItem(PricedSelectableViewHolder viewHolder, ConnectionFilterRowViewModel viewModel)
        {
            // Row state, including the dimmed colour for inactive rows and the checkmark
            // visibility, is set on every bind. A recycled holder therefore shows nothing from its
            // previous row in these views.
            viewHolder.BindFrom(viewModel);
        }

        protected override LabeledHeaderViewHolder CreateHeaderViewHolder(View itemView) => new LabeledHeaderViewHolder(itemView);
        protected override PricedSelectableViewHolder CreateItemViewHolder(View itemView, Action<int> clickCallback) => new PricedSelectableViewHolder(itemView, clickCallback);
    }
}
