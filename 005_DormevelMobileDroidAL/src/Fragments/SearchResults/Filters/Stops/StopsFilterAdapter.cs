/*
 * Adapter for the stops filter list, using the common header and item layouts. Group headers show
 * their title. Each stop row is bound by the shared BindFrom extension, which takes the text,
 * price, colour and checkmark state from the row view model.
 */
using Android.Views;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters.Common;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.Filters.Common;
using System;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.Filters.Stops
{
    public class StopsFilterAdapter :
        BaseFiltersAdapter<StopsFilterRowViewModel, FilterItemGroupHeaderViewModel,
            PricedSelectableViewHolder, LabeledHeaderViewHolder>
    {
        protected override int HeaderViewType { get; } = Resource.Layout.li_filter_common_header;
        protected override int ItemViewType { get; } = Resource.Layout.li_filter_common;

        public StopsFilterAdapter(ILogger logger) : base(logger)
        {
        }

        protected override LabeledHeaderViewHolder CreateHeaderViewHolder(View itemView) => new LabeledHeaderViewHolder(itemView);
        /// <summary>
        /// Item holders receive the click callback, which reports the tapped row's binding adapter
        /// position.
        /// </summary>
        protected override PricedSelectableViewHolder CreateItemViewHolder(View itemView, Action<int> clickCallback) => new PricedSelectableViewHolder(itemView, clickCallback);

        protected override void BindHeader(LabeledHeaderViewHolder viewHolder, FilterItemGroupHeaderViewModel viewModel)
        {
            viewHolder.Title.Text = viewModel.Title;
        }

        protected override void BindItem(PricedSelectableViewHolder viewHolder, StopsFilterRowViewModel viewModel)
        {
            // This single call sets every view the priced holder exposes.
            viewHolder.BindFrom(viewModel);
        }
    }
}
