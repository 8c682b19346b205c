/*
 * Holds the views of one saved-search row, looked up once at creation. It also wires two callbacks
 * from MySearchesAdapter: a tap on the row and a tap on its alert button.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Dormevel.Mobile.Droid.AL.Fragments.MySearches
{
    public class MySearchesItemViewHolder : RecyclerView.ViewHolder
    {
        public View NewItemIndicator { get; }
        public View HeaderDivider { get; }
        public ImageButton AlertButton { get; }
        public TextView RouteTitle { get; }
        public TextView DatesTitle { get; }
        public TextView CabinTitle { get; }
        public TextView FoundDateTitle { get; }
        public TextView TotalPriceTitle { get; }
        public ImageView TrendIcon { get; }
        public TextView PriceDifferenceTitle { get; }

        public MySearchesItemViewHolder(View itemView, Action<int> itemClick, Action<int, ImageButton> alertButtonClick) : base(itemView)
        {
            NewItemIndicator = itemView.FindViewById<View>(Resource.Id.new_item_indicator);
            HeaderDivider = itemView.FindViewById<View>(Resource.Id.list_hdivider);
            AlertButton = itemView.FindViewById<ImageButton>(Resource.Id.alert_btn);
            RouteTitle = itemView.FindViewById<TextView>(Resource.Id.legs);
            DatesTitle = itemView.FindViewById<TextView>(Resource.Id.dates);
            CabinTitle = itemView.FindViewById<TextView>(Resource.Id.cabin);
            FoundDateTitle = itemView.FindViewById<TextView>(Resource.Id.search_time_value);
            TotalPriceTitle = itemView.FindViewById<TextView>(Resource.Id.total_price_value);
            TrendIcon = itemView.FindViewById<ImageView>(Resource.Id.trend_icon);
            PriceDifferenceTitle = itemView.FindViewById<TextView>(Resource.Id.trend_value);
            
            // Both handlers read LayoutPosition at the moment of the tap rather than capturing a
            // position at creation, so a recycled holder reports the row it currently shows. The
            // alert callback also receives the button, so the adapter can change its image and
            // enabled state.
            itemView.Click     += (sender, e) => itemClick(LayoutPosition);
            AlertButton.Click += (s, e) => alertButtonClick.Invoke(LayoutPosition, AlertButton);
        }
    }
}
