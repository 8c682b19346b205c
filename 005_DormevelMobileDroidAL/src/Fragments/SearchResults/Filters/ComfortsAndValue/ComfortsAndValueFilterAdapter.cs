/*
 * Adapter for the comforts and value filter list, built on the common header and item layouts.
 * Header holders show the group title. Item holders are bound by the shared BindFrom extension,
 * which sets the title, the price, a colour dimmed for inactive rows and the checkmark.
 */
using Android.Views;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters.Common;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.Filters.Common;
using System;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.Filters.ComfortsAndValue
{
    public class ComfortsAndValueFilterAdapter :
        BaseFiltersAdapter<ComfortsAndValueFilterRowViewModel, FilterItemGroupHeaderViewModel,
            PricedSelectableViewHolder, LabeledHeaderViewHolder>
    {
        protected override int HeaderViewType { get; } = Resource.Layout.li_filter_common_header;
        protected override int ItemViewType { get; } = Resource.Layout.li_filter_common;

        public ComfortsAndValueFilterAdapter(ILogger logger) : base(logger)
        {
        }

        protected override LabeledHeaderViewHolder CreateHeaderViewHolder(View itemView) => new LabeledHeaderViewHolder(itemView);
        /// <summary>
        /// The callback passed in is attached to the item view's click and receives the row's
        /// binding adapter position.
        /// </summary>
        protected override PricedSelectableViewHolder CreateItemViewHolder(View itemView, Action<int> clickCallback) => new PricedSelectableViewHolder(itemView, clickCallback);

        protected override void BindHeader(LabeledHeaderViewHolder viewHolder, FilterItemGroupHeaderViewModel viewModel)
        {
            // Header rows carry only a title, and nothing else on the header view is set here.
            viewHolder.Title.Text = viewModel.Title;
        }

        protected override void BindItem(PricedSelectableViewHolder viewHolder, ComfortsAndValueFilterRowViewModel viewModel)
        {
            viewHolder.BindFrom(viewModel);
        }
    }
}
