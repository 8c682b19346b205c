/*
 * A trip row view holder that adds a label, a card container and an icon to what TripViewHolder
 * already binds. It passes the row view and the touch callback straight to the base constructor.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using System;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Droid.AL.Adapters.ViewHolders.Contracts;
using TripAdapter = Dormevel.Mobile.Droid.AL.Adapters.TripsAdapter;

namespace Dormevel.Mobile.Droid.AL.Adapters.ViewHolders
{
	public class SharedTripViewHolder : TripViewHolder
	{
		internal TextView TxtSharedByLabel;

		internal CardView BoxCard;

		internal ImageView ImgNotificationsIcon;

		public SharedTripViewHolder(View itemView, Action<int> touchListener)
			: base(itemView, touchListener)
		{
			// Each lookup returns null if the inflated layout has no view with that id.
			TxtSharedByLabel = itemView.FindViewById<TextView>(Resource.Id.txtSharedByLabel);
			BoxCard = itemView.FindViewById<CardView>(Resource.Id.boxCard);
			ImgNotificationsIcon = itemView.FindViewById<ImageView>(Resource.Id.imgNotificationsIcon);
		}
	}
}
