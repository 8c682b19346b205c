/*
 * Caches the views of one leg summary row in the offer-details list: date, route, duration, stops,
 * arrival day, baggage, and a five-image review block. Its constructor also sets the row's padding
 * and, on large screens, its side margins. Binding values into these views is left to whoever
 * holds the public fields.
 */
using Style = Android.Resource.Style;
using Android;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Newtonsoft.Json;
using Dormevel.Mobile.Core.AL;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails;
using Dormevel.Mobile.Droid.AL.Listeners;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails
{
    public class OfferDetailsLegViewHolder : RecyclerView.ViewHolder
    {
        public TextView MonthText;
        public TextView DayText;
        public TextView RouteText;
        public TextView LegDurationText;
        public TextView LegStopsText;
        public TextView LegDayArrivalText;
        public TextView LegCarryOnBaggageText;
        public TextView LegBaggageText;
        public ImageView LegCarryOnBaggageImage;
        public ImageView LegBaggageImage;
        //Rate legReview
        public ImageView LegReviewStart1Image;
        public ImageView LegReviewStart2Image;
        public ImageView LegReviewStart3Image;
        public ImageView LegReviewStart4Image;
        public ImageView LegReviewStart5Image;
        public Button LegReviewButton;
        public LinearLayout LegReviewLayout;

        /// <summary>
        /// Containers for the baggage and review groups, so a binder can hide a whole group at
        /// once.
        /// </summary>
        public LinearLayout LegBaggageLayout;
        public View DotView1;
        public View DotView2;

        /// <summary>
        /// isExpandableCell only changes the top padding; largeScreen only adds side margins.
        /// </summary>
        public OfferDetailsLegViewHolder(View itemView, bool largeScreen, bool isExpandableCell) : base(itemView)
        {
            MonthText = itemView.FindViewById<TextView>(Resource.Id.ticket_month_text);
            DayText = itemView.FindViewById<TextView>(Resource.Id.ticket_day_text);
            RouteText = itemView.FindViewById<TextView>(Resource.Id.routeText);
            LegDurationText = itemView.FindViewById<TextView>(Resource.Id.ticket_duration_text);
            LegStopsText = itemView.FindViewById<TextView>(Resource.Id.ticket_stops_text);
            LegDayArrivalText = itemView.FindViewById<TextView>(Resource.Id.ticket_day_arrival_text);
            LegCarryOnBaggageText = itemView.FindViewById<TextView>(Resource.Id.legCarryOnBaggageText);
            LegBaggageText = itemView.FindViewById<TextView>(Resource.Id.legBaggageText);
            LegCarryOnBaggageImage = itemView.FindViewById<ImageView>(Resource.Id.legCarryOnBaggageImage);
            LegBaggageImage = itemView.FindViewById<ImageView>(Resource.Id.legBaggageImage);
            LegReviewStart1Image = itemView.FindViewById<ImageView>(Resource.Id.legReviewStart1Image);
            LegReviewStart2Image = itemView.FindViewById<ImageView>(Resource.Id.legReviewStart2Image);
            LegReviewStart3Image = itemView.FindViewById<ImageView>(Resource.Id.legReviewStart3Image);
            LegReviewStart4Image = itemView.FindViewById<ImageView>(Resource.Id.legReviewStart4Image);
            LegReviewStart5Image = itemView.FindViewById<ImageView>(Resource.Id.legReviewStart5Image);
            LegReviewButton = itemView.FindViewById<Button>(Resource.Id.legReviewButton);
            LegBaggageLayout = itemView.FindViewById<LinearLayout>(Resource.Id.legBaggageLayout);
            LegReviewLayout = itemView.FindViewById<LinearLayout>(Resource.Id.legReviewLayout);

            DotView1 = itemView.FindViewById(Resource.Id.dotView1);
            DotView2 = itemView.FindViewById(Resource.Id.dotView2);

            // Expandable cells get no top padding, others 12 dp; the bottom is always 8 dp. For
            // example, at density 2 a normal cell gets 24 px top and 16 px bottom.
            int topMarging = isExpandableCell ? 0 : ContextUtils.ConvertDpToPx(itemView.Context, 12);
            int bottomMarging = ContextUtils.ConvertDpToPx(itemView.Context, 8);

            // Padding, not margin, so the spacing lies inside the item's bounds; left and right
            // padding are reset to 0.
            itemView.SetPadding(0, topMarging, 0, bottomMarging);

            if (largeScreen)
            {
               // Same 20 dp side margin as the other holders, truncated to whole pixels.
               float standartMarginSize = TypedValue.ApplyDimension(ComplexUnitType.Dip, 20, itemView.Context.Resources.DisplayMetrics);
               // The cast requires RecyclerView.LayoutParams on the item; reassigning applies the
               // margins.
               var itemLayoutParams = (RecyclerView.LayoutParams)itemView.LayoutParameters;
               itemLayoutParams.SetMargins((int)standartMarginSize, 0, (int)standartMarginSize, 0);
               itemView.LayoutParameters = itemLayoutParams;
            }

        }
    }
}
