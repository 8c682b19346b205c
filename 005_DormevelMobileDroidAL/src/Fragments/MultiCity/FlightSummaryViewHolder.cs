/*
 * Holds the views of one multi-city flight row and turns taps on them into callbacks that the code
 * binding the row assigns. The constructor looks up every view once and attaches private handlers.
 * Each handler reads its Action property only when a click arrives, so a callback can be replaced
 * at every bind without rewiring, and an unset callback makes the tap a no-op. The collapsed date
 * labels reuse the expanded date handlers. The header and the collapsed group both report through
 * HeaderClick, passing this holder and its layout position. Expanded is kept only for the caller,
 * since nothing in this class reads or writes it.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Group = AndroidX.ConstraintLayout.Widget.Group;

namespace Dormevel.Mobile.Droid.AL.Fragments.MultiCity
{
	public class FlightSummaryViewHolder : RecyclerView.ViewHolder
	{
		public TextView Title { get; set; }
		public TextView DepartureTitle { get; set; }
		public TextView DepartureValue { get; set; }
		public TextView DestinationTitle { get; set; }
		public TextView DestinationValue { get; set; }
		public TextView DepartureDateTitle { get; set; }
		public TextView DepartureDateValue { get; set; }
		public TextView ReturnDateTitle { get; set; }
		public TextView ReturnDateValue { get; set; }
		public View ReturnDateSeparator { get; set; }
		public TextView CollapsedFlightTitle { get; set; }
		public TextView CollapsedFlightDate { get; set; }
		/// <summary>
		/// The Previous* labels sit in the collapsed layout. Only the two date labels get click
		/// handlers here, while PreviousDeparture and PreviousDestination stay display-only.
		/// </summary>
		public TextView PreviousDepartureDate { get; set; }
		public TextView PreviousReturnDate { get; set; }
		public TextView PreviousDeparture { get; set; }
		public TextView PreviousDestination { get; set; }
		public View HeaderView { get; set; }
		public Group DepartureGroup { get; set; }
		public Group DestinationGroup { get; set; }
		public Group DepartureDateGroup { get; set; }
		public TableLayout CollapsedFlightGroup { get; set; }
		public View DepartureBackground { get; set; }
		public View DestinationBackground { get; set; }
		public View DepartureDateBackground { get; set; }
		public View ReturnDateBackground { get; set; }
		public ImageButton RemoveFlightButton { get; set; }
		public ImageButton RemoveReturnDateButton { get; set; }
		public ImageView ArrowImage { get; set; }

		/// <summary>
		/// These are read on each click rather than captured at wiring time, so reassigning one on
		/// rebind takes effect at once and null means the tap is ignored.
		/// </summary>
		public Action RemoveFlightButtonClick { get; set; }
		public Action RemoveReturnDateButtonClick { get; set; }
		public Action DepartureDateValueClick { get; set; }
		public Action DestinationValueClick { get; set; }
		public Action DepartureValueClick { get; set; }
		public Action ReturnDateValueClick { get; set; }
		/// <summary>
		/// Gets this holder and its LayoutPosition at click time. For example, a tap on the third
		/// laid-out row passes 2.
		/// </summary>
		public Action<FlightSummaryViewHolder, int> HeaderClick { get; set; }
		/// <summary>
		/// RecyclerView reuses holders, so this value carries over from whatever row this holder
		/// last showed unless it is set again when binding.
		/// </summary>
		public bool Expanded { get; set; }

		public FlightSummaryViewHolder(View itemView) : base(itemView)
		{
			Title = itemView.FindViewById<TextView>(Resource.Id.item_flight_search_mc_flight_title);
			DepartureTitle = itemView.FindViewById<TextView>(Resource.Id.item_flight_search_mc_flight_departure_title);
			DepartureValue = itemView.FindViewById<TextView>(Resource.Id.item_flight_search_mc_flight_departure_value);
			DestinationTitle = itemView.FindViewById<TextView>(Resource.Id.item_flight_search_mc_flight_destination_title);
			DestinationValue = itemView.FindViewById<TextView>(Resource.Id.item_flight_search_mc_flight_destination_value);
			DepartureDateTitle = itemView.FindViewById<TextView>(Resource.Id.item_flight_search_mc_flight_date_start_title);
			DepartureDateValue = itemView.FindViewById<TextView>(Resource.Id.item_flight_search_mc_flight_date_start_value);
			ReturnDateTitle = itemView.FindViewById<TextView>(Resource.Id.item_flight_search_mc_flight_date_return_title);
			ReturnDateValue = itemView.FindViewById<TextView>(Resource.Id.item_flight_search_mc_flight_date_return_value);
			ReturnDateSeparator = itemView.FindViewById<View>(Resource.Id.item_flight_search_mc_flight_date_return_group_divider);
			CollapsedFlightTitle = itemView.FindViewById<TextView>(Resource.Id.item_flight_search_mc_flight_collapsed_title);
			CollapsedFlightDate = itemView.FindViewById<TextView>(Resource.Id.item_flight_search_mc_flight_collapsed_date);
			PreviousDepartureDate = itemView.FindViewById<TextView>(Resource.Id.item_flight_search_mc_flight_date_start_collapsed_title);
			PreviousReturnDate = itemView.FindViewById<TextView>(Resource.Id.item_flight_search_mc_flight_date_return_collapsed_title);
			PreviousDeparture = itemView.FindViewById<TextView>(Resource.Id.item_flight_search_mc_flight_departure_collapsed_title);
			PreviousDestination = itemView.FindViewById<TextView>(Resource.Id.item_flight_search_mc_flight_destination_collapsed_title);
			HeaderView = itemView.FindViewById<View>(Resource.Id.item_flight_search_mc_flight_header);
			DepartureGroup = itemView.FindViewById<Group>(Resource.Id.item_flight_search_mc_flight_departure_group);
			DestinationGroup = itemView.FindViewById<Group>(Resource.Id.item_flight_search_mc_flight_destination_group);
			DepartureDateGroup = itemView.FindViewById<Group>(Resource.Id.item_flight_search_mc_flight_date_start_group);
			CollapsedFlightGroup = itemView.FindViewById<TableLayout>(Resource.Id.item_flight_search_mc_flight_collapsed_group);
			DepartureBackground = itemView.FindViewById<View>(Resource.Id.item_flight_search_mc_flight_departure_background);
			DestinationBackground = itemView.FindViewById<View>(Resource.Id.item_flight_search_mc_flight_destination_background);
			DepartureDateBackground = itemView.FindViewById<View>(Resource.Id.item_flight_search_mc_flight_date_start_background);
			ReturnDateBackground = itemView.FindViewById<View>(Resource.Id.item_flight_search_mc_flight_date_return_group_background);
			RemoveFlightButton = itemView.FindViewById<ImageButton>(Resource.Id.item_flight_search_mc_flight_remove_button);
			RemoveReturnDateButton = itemView.FindViewById<ImageButton>(Resource.Id.item_flight_search_mc_flight_date_return_remove_button);
			ArrowImage = itemView.FindViewById<ImageView>(Resource.Id.item_flight_search_mc_flight_image_arrow);

			// Handlers are attached once per holder creation, not per bind, which is why they
			// forward to replaceable properties. Every view used here is dereferenced without a
			// null check, so the layout must contain these ids.
			RemoveFlightButton.Click += RemoveFlightButton_Click;
			RemoveReturnDateButton.Click += RemoveReturnDateButton_Click;
			DepartureValue.Click += DepartureValue_Click;
			ReturnDateValue.Click += ReturnDateValue_Click;
			DestinationValue.Click += DestinationValue_Click;
			DepartureDateValue.Click += DepartureDateValue_Click;
			
			// Tapping a date in the collapsed state fires the same callback as tapping the
			// expanded date value.
			PreviousDepartureDate.Click += DepartureDateValue_Click;
			PreviousReturnDate.Click += ReturnDateValue_Click;

			HeaderView.Click += HeaderGroup_Click;
			// A tap anywhere on the collapsed table acts exactly like a tap on the header.
			CollapsedFlightGroup.Click += HeaderGroup_Click;
		}

		private void HeaderGroup_Click(object sender, EventArgs e)
		{
			// LayoutPosition reflects where the row sits in the current layout when tapped, not
			// where it was bound. It is RecyclerView.NO_POSITION (-1) if the holder is not laid
			// out.
			HeaderClick?.Invoke(this, LayoutPosition);
		}

		private void DepartureDateValue_Click(object sender, EventArgs e)
		{
			DepartureDateValueClick?.Invoke();
		}

		private void DestinationValue_Click(object sender, EventArgs e)
		{
			DestinationValueClick?.Invoke();
		}

		private void ReturnDateValue_Click(object sender, EventArgs e)
		{
			ReturnDateValueClick?.Invoke();
		}

		private void DepartureValue_Click(object sender, EventArgs e)
		{
			DepartureValueClick?.Invoke();
		}

		private void RemoveReturnDateButton_Click(object sender, EventArgs e)
		{
			// The return-date remove button and the whole-flight remove button have separate
			// callbacks, so either can be set or left null on its own.
			RemoveReturnDateButtonClick?.Invoke();
		}

		private void RemoveFlightButton_Click(object sender, EventArgs e)
		{
			RemoveFlightButtonClick?.Invoke();
		}
	}
}
