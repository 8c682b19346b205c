/*
 * Adds one text view to the trip widget holder, found by id after the base constructor has
 * resolved and wired every inherited view.
 */
using System;
using Android.Views;
using Android.Widget;

namespace Dormevel.Mobile.Droid.AL.Adapters.ViewHolders
{
	public class SharedTripWidgetViewHolder : TripWidgetViewHolder
	{
		public TextView MakerNameTitle { get; }

		public SharedTripWidgetViewHolder(View itemView, Action<int> listener) : base(itemView, listener)
		{
			MakerNameTitle = itemView.FindViewById<TextView>(Resource.Id.branch_name);
		}
	}
}
