/*
 * Caches the text and layout views of a trip row and reports taps to a callback with the holder's
 * current layout position. Unlike the widget holders, its fields are internal and are assigned in
 * the constructor, which appears above their declarations.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Droid.AL.CustomUI;

namespace Dormevel.Mobile.Droid.AL.Adapters.ViewHolders
{
	public class TripViewHolder : RecyclerView.ViewHolder
	{
		public TripViewHolder(View itemView, Action<int> listener) : base(itemView)
		{
			RouteTitle = itemView.FindViewById<TextView>(Resource.Id.business_name);
			DepartLabel = itemView.FindViewById<TextView>(Resource.Id.totalPrice_title);
			ReturnLabel = itemView.FindViewById<TextView>(Resource.Id.chat_badge);
			DepartDate = itemView.FindViewById<TextView>(Resource.Id.languages);
			ReturnDate = itemView.FindViewById<TextView>(Resource.Id.main_subtitle);
			ScheduleChangeLabel = itemView.FindViewById<TextView>(Resource.Id.schedule_change_label);
			ViewScheduleChange = itemView.FindViewById<LinearLayout>(Resource.Id.viewScheduleChange);
			ActiveLine = itemView.FindViewById<LinearLayout>(Resource.Id.activeLine);
			FreeChangeView = itemView.FindViewById<FreeChangeView>(Resource.Id.freeChangeView);

			// The free-change view is optional here: when the layout lacks it, FindViewById yields
			// null and no handler is attached.
			if (FreeChangeView != null)
				FreeChangeView.Click += (sender, e) => listener(LayoutPosition);

			// The whole row is clickable, and a tap on the free-change view reports the same
			// position as a tap anywhere else.
			itemView.Click += (sender, e) => listener(LayoutPosition);
		}

		internal TextView ReturnDate;

		internal TextView ReturnLabel;

		internal TextView DepartDate;

		internal TextView DepartLabel;

		internal TextView RouteTitle;
		internal TextView ScheduleChangeLabel;

		internal LinearLayout ViewScheduleChange;

		internal LinearLayout ActiveLine;
		internal FreeChangeView FreeChangeView;
	}
}
