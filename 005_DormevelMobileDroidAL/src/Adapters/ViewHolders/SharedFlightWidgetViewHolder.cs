/*
 * A flight widget holder with one extra text view, txt_maker_name, found once in the constructor.
 * The other views and the click listener come from FlightWidgetViewHolder.
 */
using System;
using Android.Views;
using Android.Widget;

namespace Dormevel.Mobile.Droid.AL.Adapters.ViewHolders
{
    public class SharedFlightWidgetViewHolder : FlightWidgetViewHolder
    {
        public TextView MakerName { get; }

        public SharedFlightWidgetViewHolder(View itemView, Action<int> listener) : base(itemView, listener)
        {
            MakerName = itemView.FindViewById<TextView>(Resource.Id.txt_maker_name);
        }
    }
}
