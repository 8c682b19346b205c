/*
 * Caches the views of a trip widget row, resolving all of them by resource id in the constructor.
 * Taps on the wrapper layout and the free-change view go to a callback with the holder's current
 * layout position. SharedTripWidgetViewHolder derives from this class and looks up one more view
 * after this constructor has run.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Droid.AL.Adapters.ViewHolders.Contracts;
using Dormevel.Mobile.Droid.AL.CustomUI;

namespace Dormevel.Mobile.Droid.AL.Adapters.ViewHolders
{
	public class TripWidgetViewHolder : RecyclerView.ViewHolder, IOtherTripsHeader
	{
		/// <summary>
		/// This is the only public field. The other views are get-only properties, so they cannot
		/// be replaced after construction.
		/// </summary>
		public FreeChangeView FreeChangeView;
		public TextView RouteTitle { get; }
		public TextView DepartLabel { get; }
		public TextView ArriveLabel { get; }
		public TextView DepartDate { get; }
		public TextView ReturnDate { get; }
		public TextView DepartureInTitle { get; }
		public TextView SheduleChangeLabel { get; }
		public LinearLayout ViewSheduleChange { get; }
		public LinearLayout BoxClickableContent { get; }
		public LinearLayout WidgetLayout { get; }
		public TextView OtherTripsHeader { get; }

		public TripWidgetViewHolder(View itemView, Action<int> listener) : base(itemView)
		{
			RouteTitle = itemView.FindViewById<TextView>(Resource.Id.business_name);
			DepartLabel = itemView.FindViewById<TextView>(Resource.Id.totalPrice_title);
			ArriveLabel = itemView.FindViewById<TextView>(Resource.Id.chat_badge);
			DepartDate = itemView.FindViewById<TextView>(Resource.Id.languages);
			ReturnDate = itemView.FindViewById<TextView>(Resource.Id.main_subtitle);
			DepartureInTitle = itemView.FindViewById<TextView>(Resource.Id.txtDepartureIn);
			SheduleChangeLabel = itemView.FindViewById<TextView>(Resource.Id.schedule_change_label);
			ViewSheduleChange = itemView.FindViewById<LinearLayout>(Resource.Id.viewScheduleChange);
			BoxClickableContent = itemView.FindViewById<LinearLayout>(Resource.Id.boxClickableContent);
			WidgetLayout = itemView.FindViewById<LinearLayout>(Resource.Id.trip_widget_wrapper);
			OtherTripsHeader = itemView.FindViewById<TextView>(Resource.Id.txtOtherTripsHeader);
			FreeChangeView = itemView.FindViewById<FreeChangeView>(Resource.Id.freeChangeView);

			// Both subscriptions dereference their views directly, so the inflated layout must
			// contain trip_widget_wrapper and freeChangeView. LayoutPosition is read at tap time,
			// not at construction.
			WidgetLayout.Click += (sender, e) => listener(LayoutPosition);
			FreeChangeView.Click += (sender, e) => listener(LayoutPosition);

			// ClipToOutline needs API 21 or newer.
			if ((int) Build.VERSION.SdkInt >= 21)
				WidgetLayout.ClipToOutline = true;
		}
	}
}
