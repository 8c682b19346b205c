/*
 * Holds references to the child views of one flight widget row in a RecyclerView, so each view is
 * looked up by resource id once per holder rather than on every bind. The constructor first
 * resolves all the views. It then sends taps on the widget body, the see-details box and the
 * free-change view to one position callback, and sends taps on the map image to a separate action
 * that can be assigned later. Finally it writes the fixed localized labels through PutStaticText
 * and, on API 21 or newer, clips the widget to its outline. Anything that depends on a particular
 * flight is left to whatever binds the holder.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Droid.AL.Adapters.ViewHolders.Contracts;
using Dormevel.Mobile.Droid.AL.CustomUI;

namespace Dormevel.Mobile.Droid.AL.Adapters.ViewHolders
{
	/// <summary>
	/// The fields are public and writable, and the holder stores no flight data, only the view
	/// references found in the constructor.
	/// </summary>
	public class FlightWidgetViewHolder : RecyclerView.ViewHolder, IOtherTripsHeader
	{
		public LinearLayout WidgetLayout;
		public TextView StatusTitle;
		public TextView DetailedStatusTitle;
		public TextView DepartureInTitle;
		public TextView DepartureAirportCode;
		public TextView ArrivalAirportCode;
		public TextView FlightDurationLabel;
		public TextView FlightDurationValue;
		public ImageView TakeoffLandingLocationIcon;
		public TextView TakeoffLandingLocationLongName;
		public TextView TakeoffLandingDate;
		public TextView TakeoffLandingDateOld;
		public ImageView TakeoffLandingLocationMap;
		public TextView DepartureArriveTimeLabel;
		public TextView DepartureArriveTerminalLabel;
		public TextView DepartureArriveGateLabel;
		public TextView DepartureArriveTimeValue;
		public TextView DepartureArriveTerminalValue;
		public TextView DepartureArriveGateValue;
		public TextView DepartureArriveTimeOld;
		public TextView SeatsLayoverLuggageTitle;
		public TextView FlightLuggageLabelTitle;
		public TextView SeatsLayoverLuggageValue;
		public TextView FlightLuggageLabelValue;
		public TextView BaggageAmountLabelValue;
		public ImageView AirlineIcon;
		public TextView TxtAirlineCode;
		public TextView SeeDetailsLink;
		public TextView SectorAirportChangeMessage;
		public LinearLayout BoxSectorAirportChange;
		public ProgressBar ProgressFlightDuration;
		public LinearLayout BoxDepartureIn;
		public LinearLayout BoxFlightInfo;
		public ConstraintLayout BoxSeeDetails;
		public LinearLayout BoxBaggageInfo;
		public View ViewWidgetHeader;
		public FreeChangeView FreeChangeView;
		/// <summary>
		/// Unlike the fields above it is read-only and assigned only in the constructor. It can be
		/// null if the inflated layout has no view with that id, because FindViewById returns null
		/// rather than throwing.
		/// </summary>
		public TextView OtherTripsHeader { get; }

		/// <summary>
		/// This is read when the map image is tapped, not when the holder is built, so it can be
		/// assigned or replaced after construction. While it is null, tapping the map does nothing.
		/// </summary>
		public Action OnTakeoffLandingLocationMapClick;
		
		// Flight trip definitive Amenities
		public LinearLayout AmenitiesLayout;
		public ImageView ImgAmenityAircraft;
		public ImageView ImgAmenitySeat;
		public ImageView ImgAmenityWifi;
		public ImageView ImgAmenityPower;
		public ImageView ImgAmenityFood;
		public ImageView ImgAmenityEntertainment;

		/// <summary>
		/// The listener receives the holder's layout position when the widget body, the see-details
		/// box or the free-change view is tapped. All view lookups come before the click
		/// subscriptions and the label writes, which dereference those views directly, so the
		/// layout must contain wrapper, see-details and free-change views with these ids.
		/// </summary>
		public FlightWidgetViewHolder(View itemView, Action<int> listener) : base(itemView)
		{
			WidgetLayout = itemView.FindViewById<LinearLayout>(Resource.Id.flightWidget_wrapper);
			BoxDepartureIn = itemView.FindViewById<LinearLayout>(Resource.Id.boxDepartureIn);
			BoxFlightInfo = itemView.FindViewById<LinearLayout>(Resource.Id.boxFlightInfo);
			BoxSeeDetails = itemView.FindViewById<ConstraintLayout>(Resource.Id.boxSeeDetails);
			ProgressFlightDuration = itemView.FindViewById<ProgressBar>(Resource.Id.rdgTripDetail);
			BoxBaggageInfo = itemView.FindViewById<LinearLayout>(Resource.Id.boxBaggageInfo);
			BaggageAmountLabelValue = itemView.FindViewById<TextView>(Resource.Id.txtBaggageAmountLabelValue);
			StatusTitle = itemView.FindViewById<TextView>(Resource.Id.txtStatus);
			DetailedStatusTitle = itemView.FindViewById<TextView>(Resource.Id.txtDetailedStatus);
			DepartureInTitle = itemView.FindViewById<TextView>(Resource.Id.txtDepartureIn);
			DepartureAirportCode = itemView.FindViewById<TextView>(Resource.Id.txtDepartureAirportCode);
			ArrivalAirportCode = itemView.FindViewById<TextView>(Resource.Id.txtArrivalAirportCode);
			FlightDurationLabel = itemView.FindViewById<TextView>(Resource.Id.txtFlightDurationLabel);
			FlightDurationValue = itemView.FindViewById<TextView>(Resource.Id.txtFlightDurationValue);
			TakeoffLandingLocationIcon = itemView.FindViewById<ImageView>(Resource.Id.imgDepartureAirportLocationIcon);
			TakeoffLandingLocationLongName = itemView.FindViewById<TextView>(Resource.Id.txtTakeoffLandingLocationLongName);
			TakeoffLandingDate = itemView.FindViewById<TextView>(Resource.Id.txtTakeoffLandingDate);
			TakeoffLandingDateOld = itemView.FindViewById<TextView>(Resource.Id.txtTakeoffLandingDateOld);
			TakeoffLandingLocationMap = itemView.FindViewById<ImageView>(Resource.Id.imgDepartureAirportLocationGoogleMap);
			DepartureArriveTimeLabel = itemView.FindViewById<TextView>(Resource.Id.txtDepartureArriveTimeLabel);
			DepartureArriveTerminalLabel = itemView.FindViewById<TextView>(Resource.Id.txtDepartureArriveTerminalLabel);
			DepartureArriveGateLabel = itemView.FindViewById<TextView>(Resource.Id.txtDepartureArriveGateLabel);
			DepartureArriveTimeValue = itemView.FindViewById<TextView>(Resource.Id.txtDepartureArriveTimeValue);
			DepartureArriveTerminalValue = itemView.FindViewById<TextView>(Resource.Id.txtDepartureArriveTerminalValue);
			DepartureArriveGateValue = itemView.FindViewById<TextView>(Resource.Id.txtDepartureArriveGateValue);
			DepartureArriveTimeOld = itemView.FindViewById<TextView>(Resource.Id.txtDepartureArriveTimeOld);
			SeatsLayoverLuggageTitle = itemView.FindViewById<TextView>(Resource.Id.txtSeatsLayoverLuggageTitle);
			FlightLuggageLabelTitle = itemView.FindViewById<TextView>(Resource.Id.txtFlightLuggageLabelTitle);
			AirlineIcon = itemView.FindViewById<ImageView>(Resource.Id.imgAirlineIcon);
			TxtAirlineCode = itemView.FindViewById<TextView>(Resource.Id.txtAirlineCode);
			SeatsLayoverLuggageValue = itemView.FindViewById<TextView>(Resource.Id.txtSeatsLayoverLuggageValue);
			FlightLuggageLabelValue = itemView.FindViewById<TextView>(Resource.Id.txtFlightLuggageLabelValue);
			SeeDetailsLink = itemView.FindViewById<TextView>(Resource.Id.txtSeeDetailsLink);
			SectorAirportChangeMessage = itemView.FindViewById<TextView>(Resource.Id.txtSectorAirportChangeMessage);
			BoxSectorAirportChange = itemView.FindViewById<LinearLayout>(Resource.Id.boxSectorAirportChange);
			ViewWidgetHeader = itemView.FindViewById<View>(Resource.Id.flight_widget_header_view);
			FreeChangeView = itemView.FindViewById<FreeChangeView>(Resource.Id.freeChangeView);
			OtherTripsHeader = itemView.FindViewById<TextView>(Resource.Id.txtOtherTripsHeader);

			AmenitiesLayout = itemView.FindViewById<LinearLayout>(Resource.Id.amenitiesLayout);
			ImgAmenityAircraft = itemView.FindViewById<ImageView>(Resource.Id.img_plane);
			ImgAmenitySeat = itemView.FindViewById<ImageView>(Resource.Id.img_seat);
			ImgAmenityWifi = itemView.FindViewById<ImageView>(Resource.Id.img_wifi);
			ImgAmenityPower = itemView.FindViewById<ImageView>(Resource.Id.img_power);
			ImgAmenityFood = itemView.FindViewById<ImageView>(Resource.Id.img_food);
			ImgAmenityEntertainment = itemView.FindViewById<ImageView>(Resource.Id.img_entertainment);

			// LayoutPosition is read inside the lambda at tap time, so a recycled holder reports
			// the row it currently shows, not the row it was created for.
			WidgetLayout.Click += (sender, e) => listener(LayoutPosition);
			BoxSeeDetails.Click += (sender, e) => listener(LayoutPosition);
			FreeChangeView.Click += (sender, e) => listener(LayoutPosition);

			TakeoffLandingLocationMap.Click += (s, e) => 
			{
				// The null check turns an unset handler into a no-op instead of a
				// NullReferenceException.
				if(OnTakeoffLandingLocationMapClick != null)
					OnTakeoffLandingLocationMapClick();
			};

			// This must run after every view field is assigned, because it writes to five of them.
			// Since it is virtual and called from the constructor, a subclass override runs before
			// that subclass's own constructor body, so it cannot rely on fields the subclass sets
			// there.
			PutStaticText();

			// ClipToOutline exists from API 21 (Lollipop). On older versions the property is not
			// touched and the widget is drawn without clipping to its outline.
			if ((int) Build.VERSION.SdkInt >= 21)
				WidgetLayout.ClipToOutline = true;
		}

		/// <summary>
		/// Sets only the labels whose text does not vary by flight, taking them from AppStrings
		/// once per holder. These texts stay in place through recycling unless other code
		/// overwrites them.
		/// </summary>
		protected virtual void PutStaticText()
		{
			// Translate stuff
			FlightDurationLabel.Text = AppStrings.FlightDetails_TxtFlightDuration_Label;
			DepartureArriveTerminalLabel.Text = AppStrings.FlightDetails_TxtTerminal_Label;
			DepartureArriveGateLabel.Text = AppStrings.FlightDetails_TxtGate_Label;
			SeeDetailsLink.Text = AppStrings.FlightWidget_SeeDetails_link;
			SectorAirportChangeMessage.Text = AppStrings.TripDetails_SectorAirportChangeTxt_Title;
		}
	}
}
