/*
 * Holds the views of one fare details row and forwards taps on its expand button to the callback
 * from the adapter. It passes itself, so the adapter can read the row's layout position.
 */
using Android.Views;
using Android.Widget;

using AndroidX.RecyclerView.Widget;

using System;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails.FareRules
{
    public class FareDetailsViewHolder : RecyclerView.ViewHolder
    {
        public View ViewTopDivider;
        public ImageView ImgAirlineLogo;
        public TextView TxtAirlineCode;
        public TextView TxtAirlineName;
        public ImageButton BtnExpand;
        public View ViewBottomDivider;
        /// <summary>
        /// The adapter clears and refills this layout with rule views on every bind.
        /// </summary>
        public LinearLayout RulesContainer;

        public FareDetailsViewHolder(View itemView, Action<FareDetailsViewHolder> toggleDetails) : base(itemView)
        {
            ViewTopDivider = itemView.FindViewById<View>(Resource.Id.view_item_top_divider);
            ImgAirlineLogo = itemView.FindViewById<ImageView>(Resource.Id.img_item_airline_logo);
            TxtAirlineCode = itemView.FindViewById<TextView>(Resource.Id.txt_item_airline_code);
            TxtAirlineName = itemView.FindViewById<TextView>(Resource.Id.txt_item_airline_name);
            BtnExpand = itemView.FindViewById<ImageButton>(Resource.Id.btn_item_expand);
            ViewBottomDivider = itemView.FindViewById<View>(Resource.Id.view_item_bottom_divider);
            RulesContainer = itemView.FindViewById<LinearLayout>(Resource.Id.ll_item_rules_container);

            // Attached once when the holder is created, so a recycled holder keeps the same
            // callback. If toggleDetails is null, taps do nothing.
            BtnExpand.Click += (sender, e) =>
            {
                toggleDetails?.Invoke(this);
            };
        }
    }
}
