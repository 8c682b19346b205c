/*
 * Holds the views of one feed row, so the adapter can fill them on each bind without looking them
 * up again, and forwards row taps. The constructor finds each child once by its resource id; an id
 * missing from the row layout leaves that property null. Rows include a new-item marker, route and
 * date texts, a price with its trend, and a price-prediction block.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Dormevel.Mobile.Droid.AL.Fragments.MyFeed
{
    public class MyFeedViewHolder : RecyclerView.ViewHolder
    {
        public View NewItemIndicator { get; }
        public ImageView ItemIcon { get; }
        public TextView TitleText { get; }
        public TextView FoundDateText { get; }
        public TextView RouteText { get; }
        public TextView RouteDatesText { get; }
        public TextView CabinText { get; }
        public TextView PriceFromText { get; }
        public ImageView TrendIcon { get; }
        public TextView TrendText { get; }
        /// <summary>
        /// The price-prediction block: a background, an image, a title and a value.
        /// </summary>
        public View PricePredictBackground { get; }
        public ImageView PricePredictImage { get; }
        public TextView PricePredictTitleText { get; }
        public TextView PricePredictValueText { get; }

        public MyFeedViewHolder(View itemView, Action<int> itemClick) : base(itemView)
        {
            NewItemIndicator = itemView.FindViewById<View>(Resource.Id.NewItemIndicator);
            ItemIcon = itemView.FindViewById<ImageView>(Resource.Id.ItemIcon);
            TitleText = itemView.FindViewById<TextView>(Resource.Id.TitleText);
            FoundDateText = itemView.FindViewById<TextView>(Resource.Id.FoundDateText);
            RouteText = itemView.FindViewById<TextView>(Resource.Id.RouteText);
            RouteDatesText = itemView.FindViewById<TextView>(Resource.Id.RouteDatesText);
            CabinText = itemView.FindViewById<TextView>(Resource.Id.CabinText);
            PriceFromText = itemView.FindViewById<TextView>(Resource.Id.PriceFromText);
            TrendIcon = itemView.FindViewById<ImageView>(Resource.Id.TrendIcon);
            TrendText = itemView.FindViewById<TextView>(Resource.Id.TrendText);
            PricePredictBackground = itemView.FindViewById<View>(Resource.Id.PricePredictBackground);
            PricePredictImage = itemView.FindViewById<ImageView>(Resource.Id.PricePredictImage);
            PricePredictTitleText = itemView.FindViewById<TextView>(Resource.Id.PricePredictTitleText);
            PricePredictValueText = itemView.FindViewById<TextView>(Resource.Id.PricePredictValueText);
            // LayoutPosition is read at click time, not at construction, so a recycled holder
            // reports its current row; for example, a holder first bound to row 7 and later
            // rebound to row 2 reports 2. The handler is attached once, here, so rebinding adds no
            // extra handlers.
            itemView.Click += (sender, e) => itemClick(LayoutPosition);
        }
    }
}
