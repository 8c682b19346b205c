/*
 * Holds a "change leg" row in the offer-details list. It wires a chevron tap to a callback given
 * the row's position, and on large screens adds 20 dp side margins.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using AndroidX.RecyclerView.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using DK.Ostebaronen.Droid.ViewPagerIndicator;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails;
using Dormevel.Mobile.Droid.AL.Listeners;
using Android.Text;
using Android.Text.Style;
using Android.Text.Method;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails
{
    public class OfferDetailsChangeLegViewHolder : RecyclerView.ViewHolder
    {
        public TextView Title;
        public TextView Button;

        public OfferDetailsChangeLegViewHolder(View itemView, bool largeScreen, Action<int> changeLiegAction) : base(itemView)
        {
            Title = itemView.FindViewById<TextView>(Resource.Id.text_description);
            Button = itemView.FindViewById<TextView>(Resource.Id.btn_chevron);
            // LayoutPosition is read at tap time, not at construction, so a recycled holder
            // reports its current row; a null action is ignored.
            Button.Click += (s, e) => changeLiegAction?.Invoke(LayoutPosition);

            if (largeScreen)
            {
                // 20 dp is converted to pixels; for example, at density 2.625 this is 52.5, which
                // the int cast truncates to 52.
                float standartMarginSize = TypedValue.ApplyDimension(ComplexUnitType.Dip, 20, itemView.Context.Resources.DisplayMetrics);

                // The cast requires the item to already carry RecyclerView.LayoutParams;
                // reassigning them makes the margins take effect.
                var itemLayoutParams = (RecyclerView.LayoutParams)itemView.LayoutParameters;
                itemLayoutParams.SetMargins((int)standartMarginSize, 0, (int)standartMarginSize, 0);

                itemView.LayoutParameters = itemLayoutParams;
            }
        }
    }
}
