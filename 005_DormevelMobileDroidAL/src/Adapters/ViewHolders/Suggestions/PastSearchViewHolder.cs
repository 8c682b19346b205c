/*
 * Holds the seven views of one past-search row. They are looked up once by resource id, so binding
 * code can set route, dates, cabin, passenger count, price and trend without repeated lookups.
 * Taps anywhere on the row go to the shared click listener.
 */
using Dormevel.Mobile.Droid.AL.Adapters.Common;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Droid.AL.Utils;
using Android.Views;
using Android.Widget;

namespace Dormevel.Mobile.Droid.AL.Adapters.ViewHolders.Suggestions
{
    public class PastSearchViewHolder : RecyclerView.ViewHolder
    {
        public TextView RouteLocationsLabel;
        public TextView DepartureToArrivalDatesLabel;
        public TextView CabinLabel;
        public TextView PassangersCountLabel;
        public TextView PriceLabel;
        public ImageView TrendImage;
        public TextView TrendLabel;

        public PastSearchViewHolder(View itemView, RecyclerViewClickListener clickListener) : base(itemView)
        {
            RouteLocationsLabel = itemView.FindViewById<TextView>(Resource.Id.routeLocationsLabel);
            DepartureToArrivalDatesLabel = itemView.FindViewById<TextView>(Resource.Id.departureToArrivalDatesLabel);
            CabinLabel = itemView.FindViewById<TextView>(Resource.Id.cabinLabel);
            PassangersCountLabel = itemView.FindViewById<TextView>(Resource.Id.passangersCountLabel);
            PriceLabel = itemView.FindViewById<TextView>(Resource.Id.priceLabel);
            TrendImage = itemView.FindViewById<ImageView>(Resource.Id.trendImage);
            TrendLabel = itemView.FindViewById<TextView>(Resource.Id.trendLabel);

            // The position is read at tap time, so a recycled holder reports the row it is bound
            // to now. It can be RecyclerView.NoPosition while the row is being removed.
            itemView.Click += (s, e) => clickListener.OnClick(itemView, BindingAdapterPosition);
        }
    }
}
