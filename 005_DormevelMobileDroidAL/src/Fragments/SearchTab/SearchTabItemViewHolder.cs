/*
 * Holds the six views of one past-search card, looked up once in the constructor so binding does
 * not search the layout again. Taps on the whole card are forwarded to the callback it was given.
 */
using System;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchTab
{
    public class SearchTabItemViewHolder : RecyclerView.ViewHolder
    {
        public TextView RouteTitle { get; }
        public TextView DatesTitle { get; }
        public TextView CabinTitle { get; }
        public TextView TotalPriceTitle { get; }
        public ImageView TrendIcon { get; }
        public TextView PriceDifferenceTitle { get; }

        public SearchTabItemViewHolder(View itemView, Action<int> itemClick) : base(itemView)
        {
            RouteTitle = itemView.FindViewById<TextView>(Resource.Id.itemSearchCard_RouteText);
            DatesTitle = itemView.FindViewById<TextView>(Resource.Id.itemSearchCard_DatesText);
            CabinTitle = itemView.FindViewById<TextView>(Resource.Id.itemSearchCard_CabinText);

            TotalPriceTitle = itemView.FindViewById<TextView>(Resource.Id.itemSearchCard_PriceFromText);
            TrendIcon = itemView.FindViewById<ImageView>(Resource.Id.itemSearchCard_TrendImageView);
            PriceDifferenceTitle = itemView.FindViewById<TextView>(Resource.Id.itemSearchCard_TrendText);

            // LayoutPosition is read at tap time, not when the holder is built, so a recycled
            // holder reports the position it currently shows.
            itemView.Click += (sender, e) => itemClick(LayoutPosition);
        }
    }
}
