/*
 * Adapter for the airline filter list. Headers show their group title. Each airline row is first
 * filled by the shared BindFrom step, then shows either a drawable looked up by the row's icon
 * name or, when no drawable is found, a text label cut from that name. Headers and rows use their
 * own layouts, li_filter_common_header and li_filter_airlines.
 */
using Android.Views;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters.Common;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.Filters.Common;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Enums;
using System;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.Filters.Airlines
{
    public class AirlinesFilterAdapter :
        BaseFiltersAdapter<AirlineFilterRowViewModel, FilterItemGroupHeaderViewModel,
            ImageSelectableViewHolder, LabeledHeaderViewHolder>
    {
        protected override int HeaderViewType { get; } = Resource.Layout.li_filter_common_header;
        protected override int ItemViewType { get; } = Resource.Layout.li_filter_airlines;

        public AirlinesFilterAdapter(ILogger logger) : base(logger)
        {
        }

        protected override LabeledHeaderViewHolder CreateHeaderViewHolder(View itemView) => new LabeledHeaderViewHolder(itemView);
        protected override ImageSelectableViewHolder CreateItemViewHolder(View itemView, Action<int> clickCallback) => new ImageSelectableViewHolder(itemView, clickCallback);

        protected override void BindHeader(LabeledHeaderViewHolder viewHolder, FilterItemGroupHeaderViewModel viewModel)
        {
            viewHolder.Title.Text = viewModel.Title;
        }

        protected override void BindItem(ImageSelectableViewHolder viewHolder, AirlineFilterRowViewModel viewModel)
        {
            viewHolder.BindFrom(viewModel);

            // The drawable id is resolved by name using the row view's context, and a result of
            // zero or less counts as no drawable.
            int iconResId = ResourceUtils.GetResourceIdByName(viewHolder?.ItemView?.Context, viewModel.AirlineIconName, ResourceType.Drawable);

            // Each branch sets the visibility of both views because a recycled holder keeps
            // whatever the previous row left.
            if (iconResId > 0)
            {
                viewHolder.CarrierIcon.SetImageResource(iconResId);
                viewHolder.CarrierIcon.Visibility = ViewStates.Visible;
                viewHolder.CarrierId.Visibility = ViewStates.Gone;
            }
            else
            {
                viewHolder.CarrierId.Visibility = ViewStates.Visible;
                // Drops the first character of the icon name, so a name such as "a5b" is shown as
                // "5b".
                viewHolder.CarrierId.Text = viewModel.AirlineIconName.Substring(1);
                viewHolder.CarrierIcon.Visibility = ViewStates.Gone;
            }
        }
    }
}
