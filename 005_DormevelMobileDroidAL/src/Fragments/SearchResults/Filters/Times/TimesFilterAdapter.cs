/*
 * Adapter for the time filter list, using the common layouts. Header rows show the group title
 * over a light gray background. Item rows are bound inline with the same steps as BindFrom: title
 * and price text, a foreground colour parsed from the view model and dimmed when the row is
 * inactive, and checkmark visibility.
 */
using Android.Graphics;
using Android.Views;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters.Common;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.Filters.Common;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using System;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.Filters.Times
{
    public class TimesFilterAdapter :
        BaseFiltersAdapter<TimeFilterRowViewModel, FilterItemGroupHeaderViewModel,
            PricedSelectableViewHolder, LabeledHeaderViewHolder>
    {
        protected override int HeaderViewType { get; } = Resource.Layout.li_filter_common_header;
        protected override int ItemViewType { get; } = Resource.Layout.li_filter_common;

        public TimesFilterAdapter(ILogger logger) : base(logger)
        {
        }

        protected override LabeledHeaderViewHolder CreateHeaderViewHolder(View itemView) => new LabeledHeaderViewHolder(itemView);
        protected override PricedSelectableViewHolder CreateItemViewHolder(View itemView, Action<int> clickCallback) => new PricedSelectableViewHolder(itemView, clickCallback);

        protected override void BindHeader(LabeledHeaderViewHolder viewHolder, FilterItemGroupHeaderViewModel viewModel)
        {
            viewHolder.Title.Text = viewModel.Title;
            // The background is set on every header bind, so every header row shows it whether or
            // not it was recycled.
            viewHolder.ItemView.SetBackgroundResource(Resource.Color.color_light_gray);
        }

        protected override void BindItem(PricedSelectableViewHolder viewHolder, TimeFilterRowViewModel viewModel)
        {
            var activeColor = Color.ParseColor(viewModel.ForeColor);

            // Alpha 128 leaves inactive rows at about half opacity, while active rows keep the
            // parsed alpha.
            if (!viewModel.IsActive)
                activeColor.A = 128;

            viewHolder.Title.Text = viewModel.RowTitle;
            viewHolder.Title.SetTextColor(activeColor);

            viewHolder.Price.Text = viewModel.PriceFormatted;
            viewHolder.Price.SetTextColor(activeColor);

            // Visibility comes from the GetVisibility extension on IsChecked. It is set on each
            // bind so a recycled row does not keep an old checkmark.
            viewHolder.CheckmarkIcon.Visibility = viewModel.IsChecked.GetVisibility();
        }
    }
}
