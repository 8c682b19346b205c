/*
 * Shows the details of one flight sector inside FlightDetailsActivity and handles the actions
 * offered for it. OnCreateView first reads the sector index and a back-stack flag from the
 * arguments and takes that sector's view model from the hosting activity. It then finds every
 * widget, wires the handlers, sets the static labels and fills the views from the view model:
 * current values, struck-through old values, status colors, baggage, amenities and weather. User
 * actions (pull to refresh, update, acknowledging or declining a schedule change, review, full
 * reservation, maps and removing a shared trip) call into the view model, and acknowledging a
 * change rebinds the screen. OnResume runs a pending notification-driven action once and then
 * clears the view model's flag.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using AndroidX.SwipeRefreshLayout.Widget;
using BRIRIBEX.Web.Models.Flights;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.AL.AirlineReview.Enums;
using Dormevel.Mobile.Core.AL.Notifications;
using Dormevel.Mobile.Core.AL.ViewModels;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Weather;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.WebView;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using GlobalConstants = Dormevel.Mobile.Core.GlobalConstants;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Droid.AL.Listeners;
using Dormevel.Mobile.Droid.AL.Screens;
using Dormevel.Mobile.Droid.AL.Screens.AirlineReview;
using Dormevel.Mobile.Droid.AL.CustomUI;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Animations;
using Dormevel.Mobile.Droid.AL.Utils.Enums;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Logger = Dormevel.Mobile.Core.Utils.Logger;

namespace Dormevel.Mobile.Droid.AL.Fragments
{
	/// <summary>
	/// The fragment cannot run on its own. It must be hosted by FlightDetailsActivity, which owns
	/// the sector view models, and it shares that activity's progress bar.
	/// </summary>
	public class FlightFragment : BaseFragment
	{
		#region Fields

		/// <summary>
		/// Read from the arguments in InitData. When true, the full-reservation button finishes the
		/// hosting activity instead of starting a new TripDetailsActivity.
		/// </summary>
		private bool _fromTripsScreen;
		/// <summary>
		/// Assigned only in InitData and stays null when the arguments lack a sector index.
		/// BindDataToView and HandleNotifNavigationIfNeeded check for null, and OnDestroy disposes
		/// it.
		/// </summary>
		public FlightDetailsSectorScreenViewModel ViewModel;
		private SwipeRefreshLayout _swipeContainer;
		private ProgressBar _progressBar;
		/// <summary>
		/// Container for the outdated-information message and its update button. It is shown or
		/// hidden from IsOutdatedLabelShown.
		/// </summary>
		private LinearLayout _boxOutdatedLabel;
		private TextView _txtOutdatedMessageValue;
		private LinearLayout _boxUpdateBtn;
		private TextView _txtUpdateBtn;
		/// <summary>
		/// Created in RegisterElements and placed in the child container there. Its click events
		/// are subscribed in RegisterEvents, and its content is set in BindDataToView.
		/// </summary>
		private ScheduleChangeAlertFragment _fragmentScheduleChangeAlert;
		private LinearLayout _boxWeatherWidget;
		private TextView _txtWeatherWidgetTitle;
		private LinearLayout _boxWeatherWidgetContent;
		private RelativeLayout _boxChangeReview;
		private TextView _txtChangeReview;
		private RelativeLayout _boxFullReservation;
		private TextView _txtFullReservation;
		private TextView _txtFlightTitleLabel;
		private TextView _txtFlightTitleValue;
		private TextView _txtOperatedByLabel;
		private TextView _txtOperatedByValue;
		private TextView _txtFlightStatusValue;
		private LinearLayout _boxSubstatus;
		private TextView _txtSubstatus;
		private TextView _txtTakeoffLocationShort;
		/// <summary>
		/// Each "Old" view shows a previous value struck through next to its current counterpart,
		/// and is hidden when there is no previous value; see BindOldValue.
		/// </summary>
		private TextView _txtTakeoffLocationShortOld;
		private ImageView _imgTakeoffLocationShowMap;
		private TextView _txtTakeoffLocationFullName;
		private TextView _txtTakeoffLocationFullNameOld;
		private TextView _txtTakeoffDate;
		private TextView _txtTakeoffDateOld;
		private LinearLayout _boxBaggageInfo;
		private TextView _txtCheckedBaggageLabel;
		private Button _btnBaggageInfo;
		private TextView _txtTakeoffDepartureLabel;
		private TextView _txtTakeoffTerminalLabel;
		private TextView _txtTakeoffGateLabel;
		private TextView _txtTakeoffTimeValue;
		private TextView _txtTakeoffTerminalValue;
		private TextView _txtTakeoffGateValue;
		/// <summary>
		/// Previous departure time, terminal and gate. Of these three, only the time view is filled
		/// in this fragment.
		/// </summary>
		private TextView _txtTakeOffOldTime;
		private TextView _txtTakeOffOldTerminal;
		private TextView _txtTakeOffOldGate;
		private ImageView _imgAirlineIcon;
		private TextView _txtAirlineCode;
		private TextView _txtSeatsLabel;
		private TextView _txtSeatsValue;
		private TextView _txtCabinTypeLabel;
		private TextView _txtCabinTypeValue;
		private TextView _txtFlightDurationLabel;
		private TextView _txtFlightDurationValue;
		private TextView _txtArrivalLocationShort;
		private TextView _txtArrivalLocationShortOld;
		private ImageView _imgArrivalLocationShowMap;
		private TextView _txtArrivalLocationFullName;
		private TextView _txtArrivalLocationFullNameOld;
		private TextView _txtArrivalDate;
		private TextView _txtArrivalDateOld;
		private TextView _txtArrivalTimeLabel;
		private TextView _txtArrivalTerminalLabel;
		private TextView _txtArrivalGateLabel;
		private TextView _txtArrivalTimeValue;
		private TextView _txtArrivalTerminalValue;
		private TextView _txtArrivalGateValue;
		private TextView _txtArrivalOldTime;
		private TextView _txtArrivalOldTerminal;
		private TextView _txtArrivalOldGate;
		private TextView _txtLayoverTitle;
		private TextView _txtLayoverValue;
		/// <summary>
		/// The expand and collapse images and the collapsed layout are hidden in BindAmenities.
		/// Only the expanded layout and its blocks carry content.
		/// </summary>
		private ImageView _imgExpandAmenities;
		private LinearLayout _layoutCollapsedAmenities;
		private ConstraintLayout _layoutExpandedAmenities;
		/// <summary>
		/// Each amenity block is a ConstraintLayout containing the same child ids: Icon,
		/// TitleTextView, SubtitleTextView and ViewDetailsButton. SetupExpandedAmenities looks
		/// these up inside each block.
		/// </summary>
		private ConstraintLayout _amenitiesCarryonBlock;
		private ConstraintLayout _amenitiesAircraftBlock;
		private ConstraintLayout _amenitiesBaggageBlock;
		private ConstraintLayout _amenitiesSeatBlock;
		private ConstraintLayout _amenitiesMealBlock;
		private ConstraintLayout _amenitiesPowerBlock;
		private ConstraintLayout _amenitiesWifiBlock;
		private ConstraintLayout _amenitiesEntertainmentBlock;
		private ConstraintLayout _amenitiesFareRulesBlock;
		private ImageView _imgCollapseAmenities;
		/// <summary>
		/// Scrolled by HighlightSeatsBackground to bring the seats row into view.
		/// </summary>
		private ScrollView _scrollView;

		#endregion Fields

		/// <summary>
		/// Exposes the weather widget box to callers. BindWeather sets it to Gone when there is no
		/// forecast.
		/// </summary>
		public View SnackBarContainer => _boxWeatherWidget;

		/// <summary>
		/// Arguments go into a Bundle so Android can restore them when it recreates the fragment.
		/// flightNumber is used as the sector index passed to GetSectorByIndex, not as a flight
		/// number.
		/// </summary>
		public static FlightFragment NewInstance(int flightNumber, bool fromTripsScreen)
		{
			FlightFragment fragment = new FlightFragment();
			Bundle extras = new Bundle();
			extras.PutInt(AppConstants.ExtrasId.FlightPosition, flightNumber);
			extras.PutBoolean(AppConstants.ExtrasId.TripFlightScreenInBackstack, fromTripsScreen);
			fragment.Arguments = extras;
			return fragment;
		}

		#region Override methods

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// Lets the fragment take part in the hosting activity's options menu.
			HasOptionsMenu = true;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// attachToRoot is false because the fragment manager attaches the returned view
			// itself.
			var view = inflater.Inflate(Resource.Layout.fragment_flight, container, false);

			// InitData must run before InitView, because binding reads ViewModel.
			InitData();
			InitView(view);

			return view;
		}

		public override void OnDestroy()
		{
			base.OnDestroy();

			// The null-conditional operator covers the case where InitData returned early and
			// ViewModel was never set.
			ViewModel?.Dispose();
		}

		public override void OnResume()
		{
			base.OnResume();
			// Runs on every resume. The handler clears the view model's flag after acting, so a
			// notification action such as the seat highlight happens once per request.
			HandleNotifNavigationIfNeeded();
		}

		#endregion Override methods

		#region Initialization methods

		private void InitData()
		{
			// Without a sector index, this logs and leaves ViewModel null. InitView still runs,
			// and BindDataToView then logs and skips all binding.
			if (Arguments == null || !Arguments.ContainsKey(AppConstants.ExtrasId.FlightPosition))
			{
				Logger.Error(nameof(FlightFragment) + "." + nameof(InitData) + "()",
							 "fragment started without flight number extras");
				return;
			}

			_fromTripsScreen = Arguments.GetBoolean(AppConstants.ExtrasId.TripFlightScreenInBackstack, false);
			// The cast requires the host to be FlightDetailsActivity; any other host throws
			// InvalidCastException here.
			ViewModel = (((FlightDetailsActivity)Activity)).ViewModel.GetSectorByIndex(Arguments.GetInt(AppConstants.ExtrasId.FlightPosition));
		}

		private void InitView(View view)
		{
			// RegisterElements must come first, because the next three steps use the fields it
			// fills. It also creates the alert fragment before RegisterEvents subscribes to its
			// events.
			RegisterElements(view);
			RegisterEvents();
			TranslateView();
			BindDataToView();
		}

		private void RegisterElements(View view)
		{
			_swipeContainer = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeContainer);
			_boxOutdatedLabel = view.FindViewById<LinearLayout>(Resource.Id.boxTripHelpUpdatedMessage);
			_txtOutdatedMessageValue = view.FindViewById<TextView>(Resource.Id.txtTripHelpUpdatedMessageValue);
			_boxUpdateBtn = view.FindViewById<LinearLayout>(Resource.Id.boxUpdateBtn);
			_txtUpdateBtn = view.FindViewById<TextView>(Resource.Id.txtUpdateBtn);
			_fragmentScheduleChangeAlert = new ScheduleChangeAlertFragment();
			// Commit only schedules the transaction. The alert fragment is configured through its
			// own properties in BindDataToView, not through views looked up here.
			ChildFragmentManager.BeginTransaction()
								.Replace(Resource.Id.fragmentScheduleChangeAlert, _fragmentScheduleChangeAlert)
								.Commit();
			_boxWeatherWidget = view.FindViewById<LinearLayout>(Resource.Id.boxWeatherWidget);
			_boxWeatherWidgetContent = view.FindViewById<LinearLayout>(Resource.Id.boxWeatherWidgetContent);
			_txtWeatherWidgetTitle = view.FindViewById<TextView>(Resource.Id.txtWeatherWidgetTitle);
			_boxChangeReview = view.FindViewById<RelativeLayout>(Resource.Id.btnChangeReview);
			_txtChangeReview = view.FindViewById<TextView>(Resource.Id.txtChangeReview);
			_boxFullReservation = view.FindViewById<RelativeLayout>(Resource.Id.btnFullReservation);
			_txtFullReservation = view.FindViewById<TextView>(Resource.Id.txtFullReservation);
			_txtFlightTitleLabel = view.FindViewById<TextView>(Resource.Id.txtFlightTitleLabel);
			_txtFlightTitleValue = view.FindViewById<TextView>(Resource.Id.txtFlightTitleValue);
			_txtOperatedByLabel = view.FindViewById<TextView>(Resource.Id.txtOperatedByLabel);
			_txtOperatedByValue = view.FindViewById<TextView>(Resource.Id.txtOperatedByValue);
			_txtFlightStatusValue = view.FindViewById<TextView>(Resource.Id.txtFlightStatusValue);
			_boxSubstatus = view.FindViewById<LinearLayout>(Resource.Id.boxSubstatus);
			_txtSubstatus = view.FindViewById<TextView>(Resource.Id.txtSubstatus);
			_txtTakeoffLocationShort = view.FindViewById<TextView>(Resource.Id.txtTakeoffLocationShort);
			_txtTakeoffLocationShortOld = view.FindViewById<TextView>(Resource.Id.txtTakeoffLocationShortOld);
			_imgTakeoffLocationShowMap = view.FindViewById<ImageView>(Resource.Id.imgTakeoffLocationShowMap);
			_txtTakeoffLocationFullName = view.FindViewById<TextView>(Resource.Id.txtTakeoffLocationFullName);
			_txtTakeoffLocationFullNameOld = view.FindViewById<TextView>(Resource.Id.txtTakeoffLocationFullNameOld);
			_txtTakeoffDate = view.FindViewById<TextView>(Resource.Id.txtTakeoffDate);
			_txtTakeoffDateOld = view.FindViewById<TextView>(Resource.Id.txtTakeoffDateOld);
			_txtTakeoffDepartureLabel = view.FindViewById<TextView>(Resource.Id.txtTakeoffDepartureLabel);
			_txtTakeoffTerminalLabel = view.FindViewById<TextView>(Resource.Id.txtTakeoffTerminalLabel);
			_txtTakeoffGateLabel = view.FindViewById<TextView>(Resource.Id.txtTakeoffGateLabel);
			_txtTakeoffTimeValue = view.FindViewById<TextView>(Resource.Id.txtTakeoffTimeValue);
			_txtTakeoffTerminalValue = view.FindViewById<TextView>(Resource.Id.txtTakeoffTerminalValue);
			_txtTakeoffGateValue = view.FindViewById<TextView>(Resource.Id.txtTakeoffGateValue);
			_txtTakeOffOldTime = view.FindViewById<TextView>(Resource.Id.txtTakeOffOldTime);
			_txtTakeOffOldTerminal = view.FindViewById<TextView>(Resource.Id.txtTakeOffOldTerminal);
			_txtTakeOffOldGate = view.FindViewById<TextView>(Resource.Id.txtTakeOffOldGate);
			_imgAirlineIcon = view.FindViewById<ImageView>(Resource.Id.imgAirlineIcon);
			_txtAirlineCode = view.FindViewById<TextView>(Resource.Id.txtAirlineCode);
			_boxBaggageInfo = view.FindViewById<LinearLayout>(Resource.Id.boxBaggageInfo);
			_txtCheckedBaggageLabel = view.FindViewById<TextView>(Resource.Id.txtCheckedBaggageLabel);
			_btnBaggageInfo = view.FindViewById<Button>(Resource.Id.btnBaggageInfo);
			_txtSeatsLabel = view.FindViewById<TextView>(Resource.Id.txtSeatsLabel);
			_txtSeatsValue = view.FindViewById<TextView>(Resource.Id.txtSeatsValue);
			_txtCabinTypeLabel = view.FindViewById<TextView>(Resource.Id.txtCabinTypeLabel);
			_txtCabinTypeValue = view.FindViewById<TextView>(Resource.Id.txtCabinTypeValue);
			_txtFlightDurationLabel = view.FindViewById<TextView>(Resource.Id.txtFlightDurationLabel);
			_txtFlightDurationValue = view.FindViewById<TextView>(Resource.Id.txtFlightDurationValue);
			_txtArrivalLocationShort = view.FindViewById<TextView>(Resource.Id.txtArrivalLocationShort);
			_txtArrivalLocationShortOld = view.FindViewById<TextView>(Resource.Id.txtArrivalLocationShortOld);
			_imgArrivalLocationShowMap = view.FindViewById<ImageView>(Resource.Id.imgArrivalLocationShowMap);
			_txtArrivalLocationFullName = view.FindViewById<TextView>(Resource.Id.txtArrivalLocationFullName);
			_txtArrivalLocationFullNameOld = view.FindViewById<TextView>(Resource.Id.txtArrivalLocationFullNameOld);
			_txtArrivalDate = view.FindViewById<TextView>(Resource.Id.txtArrivalDate);
			_txtArrivalDateOld = view.FindViewById<TextView>(Resource.Id.txtArrivalDateOld);
			_txtArrivalTimeLabel = view.FindViewById<TextView>(Resource.Id.txtArrivalTimeLabel);
			_txtArrivalTerminalLabel = view.FindViewById<TextView>(Resource.Id.txtArrivalTerminalLabel);
			_txtArrivalGateLabel = view.FindViewById<TextView>(Resource.Id.txtArrivalGateLabel);
			_txtArrivalTimeValue = view.FindViewById<TextView>(Resource.Id.txtArrivalTimeValue);
			_txtArrivalTerminalValue = view.FindViewById<TextView>(Resource.Id.txtArrivalTerminalValue);
			_txtArrivalGateValue = view.FindViewById<TextView>(Resource.Id.txtArrivalGateValue);
			_txtArrivalOldTime = view.FindViewById<TextView>(Resource.Id.txtArrivalOldTime);
			_txtArrivalOldTerminal = view.FindViewById<TextView>(Resource.Id.txtArrivalOldTerminal);
			_txtArrivalOldGate = view.FindViewById<TextView>(Resource.Id.txtArrivalOldGate);
			_txtLayoverTitle = view.FindViewById<TextView>(Resource.Id.txtLayoverTitle);
			_txtLayoverValue = view.FindViewById<TextView>(Resource.Id.txtLayoverValue);
			_imgExpandAmenities = view.FindViewById<ImageView>(Resource.Id.imgExpandAmenities);
			_layoutCollapsedAmenities = view.FindViewById<LinearLayout>(Resource.Id.layoutCollapsedAmenities);
			_layoutExpandedAmenities = view.FindViewById<ConstraintLayout>(Resource.Id.layoutExpandedAmenities);
			_amenitiesCarryonBlock = view.FindViewById<ConstraintLayout>(Resource.Id.amenitiesCarryonBlock);
			_amenitiesAircraftBlock = view.FindViewById<ConstraintLayout>(Resource.Id.amenitiesAircraftBlock);
			_amenitiesBaggageBlock = view.FindViewById<ConstraintLayout>(Resource.Id.amenitiesBaggageBlock);
			_amenitiesSeatBlock = view.FindViewById<ConstraintLayout>(Resource.Id.amenitiesSeatBlock);
			_amenitiesMealBlock = view.FindViewById<ConstraintLayout>(Resource.Id.amenitiesMealBlock);
			_amenitiesPowerBlock = view.FindViewById<ConstraintLayout>(Resource.Id.amenitiesPowerBlock);
			_amenitiesWifiBlock = view.FindViewById<ConstraintLayout>(Resource.Id.amenitiesWifiBlock);
			_amenitiesEntertainmentBlock = view.FindViewById<ConstraintLayout>(Resource.Id.amenitiesEntertainmentBlock);
			_amenitiesFareRulesBlock = view.FindViewById<ConstraintLayout>(Resource.Id.amenitiesFareRulesBlock);
			_imgCollapseAmenities = view.FindViewById<ImageView>(Resource.Id.imgCollapseAmenities);
			_scrollView = view.FindViewById<ScrollView>(Resource.Id.scrollView);
			// The progress bar is looked up in the activity's view hierarchy, not in this
			// fragment's layout. Showing or hiding it affects the whole screen.
			_progressBar = Activity.FindViewById<ProgressBar>(Resource.Id.progressBar);
		}

		private void RegisterEvents()
		{
			_swipeContainer.Refresh += SwipeContainerRefresh;
			_boxUpdateBtn.Click += BoxUpdateBtnOnClick;
			_imgArrivalLocationShowMap.Click += ImgArrivalLocationShowMapOnClick;
			_imgTakeoffLocationShowMap.Click += ImgTakeoffLocationShowMapOnClick;
			_boxChangeReview.Click += BoxChangeReviewOnClick;
			_boxFullReservation.Click += BoxFullReservationOnClick;
			_fragmentScheduleChangeAlert.GotItClick += FragmentScheduleChangeAlertOnGotItClick;
			_fragmentScheduleChangeAlert.DeclineClick += FragmentScheduleChangeAlertOnDeclineClick;
		}

		/// <summary>
		/// Fills the static labels from AppStrings. The departure and arrival terminal and gate
		/// labels share the same two strings.
		/// </summary>
		public void TranslateView()
		{
			_txtOutdatedMessageValue.Text = AppStrings.OutdatedInfoLabel_FlightDetails_Message_Value;
			_txtUpdateBtn.Text = AppStrings.OutdatedInfoLabel_ButtonUpdate_Title;
			_txtFlightTitleLabel.Text = AppStrings.FlightDetails_TxtFlightTitle_Label;
			_txtOperatedByLabel.Text = AppStrings.FlightDetails_TxtOperatedBy_Label;
			_txtTakeoffDepartureLabel.Text = AppStrings.FlightDetails_TxtDepartureTime_Label;
			_txtTakeoffTerminalLabel.Text = AppStrings.FlightDetails_TxtTerminal_Label;
			_txtTakeoffGateLabel.Text = AppStrings.FlightDetails_TxtGate_Label;
			_txtSeatsLabel.Text = AppStrings.FlightDetails_TxtSeats_Label;
			_txtFlightDurationLabel.Text = AppStrings.FlightDetails_TxtFlightDuration_Label;
			_txtArrivalTimeLabel.Text = AppStrings.FlightDetails_TxtArrivalTime_Label;
			_txtArrivalTerminalLabel.Text = AppStrings.FlightDetails_TxtTerminal_Label;
			_txtArrivalGateLabel.Text = AppStrings.FlightDetails_TxtGate_Label;
			_txtCabinTypeLabel.Text = AppStrings.FlightDetails_TxtCabinType_Label;
		}

		#endregion Initialization methods

		#region Code methods

		/// <summary>
		/// Copies the sector view model into the views. It runs at creation and again after a
		/// schedule change is acknowledged. Most fields show CurrentValue with
		/// AppStrings.DefaultEmptyValue given to NotEmpty as the fallback. Fields that can change
		/// also pass OldValue to BindOldValue. Baggage, amenities and weather are bound last by
		/// their own methods.
		/// </summary>
		private void BindDataToView()
		{
			if (ViewModel == null)
			{
				Logger.Error(nameof(FlightFragment) + "." + nameof(BindDataToView) + "()", "ViewModel is not initialized");
				return;
			}
			_boxOutdatedLabel.Visibility = ViewModel.IsOutdatedLabelShown ? ViewStates.Visible : ViewStates.Gone;
			_txtFlightTitleValue.Text = ViewModel.GetFlightNumber().CurrentValue.NotEmpty(AppStrings.DefaultEmptyValue);
			_txtOperatedByValue.Text = ViewModel.GetOperatingName().CurrentValue.NotEmpty(AppStrings.DefaultEmptyValue);

			var statusViewModel = ViewModel.GetMainStatus();
			_txtFlightStatusValue.Text = statusViewModel.StatusText;
			// Color.ParseColor throws IllegalArgumentException for an unparseable string, so
			// StatusHexColor must be a valid color such as "#RRGGBB". The same applies to every
			// ParseColor call below.
			_txtFlightStatusValue.SetTextColor(Color.ParseColor(statusViewModel.StatusHexColor));

			// Passes visibility, message text and whether declining is allowed to the alert
			// fragment. CanDecline also decides, in the "Got it" handler, whether connectivity is
			// checked.
			_fragmentScheduleChangeAlert.IsShown = ViewModel.GetIsAlertShow();
			_fragmentScheduleChangeAlert.TextMessage = GetAlertMessage();
			_fragmentScheduleChangeAlert.CanDecline = ViewModel.GetShowDeclineButton();

			var substatusViewModel = ViewModel.GetSubStatus();
			// A null substatus hides the whole box. Otherwise the box shows the substatus text in
			// its own color.
			if (substatusViewModel == null)
			{
				_boxSubstatus.Visibility = ViewStates.Gone;
			}
			else
			{
				_boxSubstatus.Visibility = ViewStates.Visible;
				_txtSubstatus.Text = substatusViewModel.StatusText;
				_txtSubstatus.SetTextColor(Color.ParseColor(substatusViewModel.StatusHexColor));
				// For an approved substatus, only the box's first child view is hidden, and the
				// text stays visible.
				if (substatusViewModel.IsApproved)
				{
					((ViewGroup)_boxSubstatus).GetChildAt(0).Visibility = ViewStates.Gone;
				}
			}
			// Each changeable field follows the same pattern. The current value goes into the main
			// view, and the old value goes to BindOldValue, which shows it struck through and
			// turns the main view red.
			var departureAirportCode = ViewModel.GetDepartureAirportCode();
			_txtTakeoffLocationShort.Text = departureAirportCode.CurrentValue.NotEmpty(AppStrings.DefaultEmptyValue);
			BindOldValue(_txtTakeoffLocationShortOld, departureAirportCode.OldValue, _txtTakeoffLocationShort);

			var departureAirport = ViewModel.GetDepartureAirport();
			_txtTakeoffLocationFullName.Text = departureAirport.CurrentValue.NotEmpty(AppStrings.DefaultEmptyValue);
			BindOldValue(_txtTakeoffLocationFullNameOld, departureAirport.OldValue, _txtTakeoffLocationFullName);

			var takeoffDate = ViewModel.GetDepartureDate();
			_txtTakeoffDate.Text = takeoffDate.CurrentValue.NotEmpty(AppStrings.DefaultEmptyValue);
			BindOldValue(_txtTakeoffDateOld, takeoffDate.OldValue, _txtTakeoffDate);

			var departureTime = ViewModel.GetDepartureTime();
			_txtTakeoffTimeValue.Text = departureTime.CurrentValue.NotEmpty(AppStrings.DefaultEmptyValue);
			// For times, the label is also passed as an accent view. The next statement then
			// recolors it: gray when there is no old value (replacing BindOldValue's #333333) and
			// red when there is one.
			BindOldValue(_txtTakeOffOldTime, departureTime.OldValue, _txtTakeoffTimeValue, _txtTakeoffDepartureLabel);
			_txtTakeoffDepartureLabel.SetTextColor(Color.ParseColor(string.IsNullOrEmpty(departureTime.OldValue)
																		? GlobalConstants.Color.GrayText
																		: GlobalConstants.Color.Red));

			// For a cancelled flight, the current departure and arrival dates and times are struck
			// through. Paint flags do not depend on text, so the arrival views can be marked
			// before their text is set below.
			if (ViewModel.IsCancelled())
			{
				_txtTakeoffDate.PaintFlags |= PaintFlags.StrikeThruText;
				_txtTakeoffTimeValue.PaintFlags |= PaintFlags.StrikeThruText;
				_txtArrivalDate.PaintFlags |= PaintFlags.StrikeThruText;
				_txtArrivalTimeValue.PaintFlags |= PaintFlags.StrikeThruText;
			}

			var departureTerminal = ViewModel.GetDepartureTerminal();
			_txtTakeoffTerminalValue.Text = departureTerminal.CurrentValue.NotEmpty(AppStrings.DefaultEmptyValue);

			var departureGate = ViewModel.GetDepartureGate();
			_txtTakeoffGateValue.Text = departureGate.CurrentValue.NotEmpty(AppStrings.DefaultEmptyValue);

			// The carrier image name is looked up as a drawable. If found, the logo is shown and
			// the code text cleared. If not found and the name is non-empty, the image is cleared
			// and the name minus its first character is shown; for example, "x12" shows "12". An
			// empty name changes neither view.
			var imageName = ViewModel.GetCarrierImageFileName().CurrentValue;
			int imageResourceId = ResourceUtils.GetResourceIdByName(Activity, imageName, ResourceType.Drawable);
			if (imageResourceId > 0)
			{
				_imgAirlineIcon.SetImageResource(imageResourceId);
				_txtAirlineCode.Text = string.Empty;
			}
			else if (imageName.Length > 0)
			{
				_imgAirlineIcon.SetImageResource(0);
				_txtAirlineCode.Text = imageName.Substring(1);
			}

			_txtSeatsValue.Text = ViewModel.GetDepartureSeats().CurrentValue.NotEmpty(AppStrings.DefaultEmptyValue);
			// CabinType is shown as given, without the empty-value fallback.
			_txtCabinTypeValue.Text = ViewModel.CabinType;
			_txtFlightDurationValue.Text = ViewModel.GetFlightDuration().CurrentValue.NotEmpty(AppStrings.DefaultEmptyValue);
			var arrivalAirportCode = ViewModel.GetArrivalAirportCode();
			_txtArrivalLocationShort.Text = arrivalAirportCode.CurrentValue.NotEmpty(AppStrings.DefaultEmptyValue);
			BindOldValue(_txtArrivalLocationShortOld, arrivalAirportCode.OldValue, _txtArrivalLocationShort);

			var arrivalAirport = ViewModel.GetArrivalAirport();
			_txtArrivalLocationFullName.Text = arrivalAirport.CurrentValue.NotEmpty(AppStrings.DefaultEmptyValue);
			BindOldValue(_txtArrivalLocationFullNameOld, arrivalAirport.OldValue, _txtArrivalLocationFullName);

			var arrivalDate = ViewModel.GetArrivalDate();
			_txtArrivalDate.Text = arrivalDate.CurrentValue.NotEmpty(AppStrings.DefaultEmptyValue);
			BindOldValue(_txtArrivalDateOld, arrivalDate.OldValue, _txtArrivalDate);

			var arrivalTime = ViewModel.GetArrivalTime();
			_txtArrivalTimeValue.Text = arrivalTime.CurrentValue.NotEmpty(AppStrings.DefaultEmptyValue);
			BindOldValue(_txtArrivalOldTime, arrivalTime.OldValue, _txtArrivalTimeValue, _txtArrivalTimeLabel);
			_txtArrivalTimeLabel.SetTextColor(Color.ParseColor(string.IsNullOrEmpty(arrivalTime.OldValue)
																   ? GlobalConstants.Color.GrayText
																   : GlobalConstants.Color.Red));

			var arrivalTerminal = ViewModel.GetArrivalTerminal();
			_txtArrivalTerminalValue.Text = arrivalTerminal.CurrentValue.NotEmpty(AppStrings.DefaultEmptyValue);

			var arrivalGate = ViewModel.GetArrivalGate();
			_txtArrivalGateValue.Text = arrivalGate.CurrentValue.NotEmpty(AppStrings.DefaultEmptyValue);

			// When local changes need no approval, the airport codes and names are set back to
			// #333333. This replaces any red accent BindOldValue applied, so red locations remain
			// only while changes await approval.
			if (!ViewModel.IsLocalChangesNotApproved())
			{
				_txtTakeoffLocationFullName.SetTextColor(Color.ParseColor("#333333"));
				_txtTakeoffLocationShort.SetTextColor(Color.ParseColor("#333333"));
				_txtArrivalLocationShort.SetTextColor(Color.ParseColor("#333333"));
				_txtArrivalLocationFullName.SetTextColor(Color.ParseColor("#333333"));
			}

			// The same two views show either the baggage carousel or the layover time, chosen by
			// IsNeedToShowBaggageCarousel. The value is shown without the empty-value fallback.
			_txtLayoverTitle.Text = ViewModel.IsNeedToShowBaggageCarousel
										? AppStrings.FlightDetails_TxtBaggageCarousel_Label
										: AppStrings.FlightDetails_TxtLayover_Label;
			_txtLayoverValue.Text = ViewModel.IsNeedToShowBaggageCarousel
										? ViewModel.GetArrivalBaggageCarousel().CurrentValue
										: ViewModel.GetLayoverTime().CurrentValue;

			// An empty or null review title hides the review button. Otherwise the title becomes
			// its text.
			var reviewTitle = ViewModel.GetReviewButtonTitle();

			if (string.IsNullOrEmpty(reviewTitle))
				_boxChangeReview.Visibility = ViewStates.Gone;
			else
				_txtChangeReview.Text = reviewTitle;

			// Shared flights hide the full-reservation button. GetVisibilityOrGone turns the
			// negated flag into a visibility.
			_boxFullReservation.Visibility = (!ViewModel.IsSharedFlight).GetVisibilityOrGone();

			BindBaggageInfo();
			BindAmenities();
			BindWeather();
		}

		/// <summary>
		/// Null or whitespace-only text becomes an empty string. Otherwise only leading '\n'
		/// characters are removed; for example, "\n\nGate changed" becomes "Gate changed". Leading
		/// '\r' or spaces, and anything trailing, are kept.
		/// </summary>
		private string GetAlertMessage()
		{
			var rawString = ViewModel.GetScheduleChangeAlertMessage();
			return string.IsNullOrWhiteSpace(rawString) ? string.Empty : rawString.TrimStart('\n');
		}

		/// <summary>
		/// Shows a previous value struck through and accents the related views. The label is hidden
		/// when value is null or empty, but its strike-through flag is still set. Accent views turn
		/// red when there is an old value and #333333 otherwise. With no extra arguments, accentOn
		/// is an empty array and nothing is recolored.
		/// </summary>
		private void BindOldValue(TextView label, string value, params TextView[] accentOn)
		{
			var canShow = !string.IsNullOrEmpty(value);
			label.Visibility = canShow ? ViewStates.Visible : ViewStates.Gone;
			label.Text = value;
			label.PaintFlags |= PaintFlags.StrikeThruText;
			if (accentOn == null)
				return;
			var accentColor = canShow ? GlobalConstants.Color.Red : "#333333";
			foreach (var textView in accentOn)
			{
				textView.SetTextColor(Color.ParseColor(accentColor));
			}
		}

		/// <summary>
		/// A null baggage model hides the box. Otherwise IsBaggageInfoAvailable decides visibility.
		/// The free-baggage text and amount are filled in either way.
		/// </summary>
		private void BindBaggageInfo()
		{
			var baggageInfo = ViewModel.GetBaggageInfo();
			if (baggageInfo == null)
			{
				_boxBaggageInfo.Visibility = ViewStates.Gone;
				return;
			}
			_boxBaggageInfo.Visibility = baggageInfo.IsBaggageInfoAvailable.GetVisibilityOrGone();
			_txtCheckedBaggageLabel.Text = baggageInfo.FreeBaggage;
			_btnBaggageInfo.Text = baggageInfo.BaggageAmountText;
			if (baggageInfo.IsLinkAvailable)
			{
				// SingleClickListener wraps the launch of an in-app web view for the baggage link.
				// The web view is opened with its top bar forced on and no confirmation on back.
				_btnBaggageInfo.SetOnClickListener(new SingleClickListener(() => WebViewLauncher.LaunchWebView(
																			   new UrlWebViewArguments
																				   (baggageInfo.BaggageInfoLink)
																			   {
																				   ForceShowingTopBar = true,
																				   ConfirmBackAction = false
																			   })));
				_btnBaggageInfo.SetTextColor(Color.ParseColor(GlobalConstants.Color.Blue));
			}
			else
				_btnBaggageInfo.SetTextColor(Color.ParseColor("#4A4A4A"));
		}

		/// <summary>
		/// Only the expanded amenities layout is used. It is visible when Amenities is non-null,
		/// and each block inside it is shown or hidden by SetupExpandedAmenities.
		/// </summary>
		private void BindAmenities()
		{
			_imgCollapseAmenities.Visibility = ViewStates.Gone;
			_layoutCollapsedAmenities.Visibility = ViewStates.Gone;
			_imgExpandAmenities.Visibility = ViewStates.Gone;

			if (ViewModel.Amenities != null)
			{
				_layoutExpandedAmenities.Visibility = ViewStates.Visible;
				// The carry-on, baggage and fare-rules blocks are passed null, so
				// SetupExpandedAmenities hides them.
				SetupExpandedAmenities(_amenitiesCarryonBlock, null);

				// customColor holds a color resource id, not a color value. For bus or train
				// transport it tints the aircraft icon with pc_mid_gray. The value -1 means the
				// view model's own icon color is used.
				int customColor = ViewModel.Amenities.TransportType == AircraftTransportType.Bus ||
								  ViewModel.Amenities.TransportType == AircraftTransportType.Train
									  ? Resource.Color.pc_mid_gray
									  : -1;
				SetupExpandedAmenities(_amenitiesAircraftBlock, ViewModel.Amenities.Aircraft, customColor);

				SetupExpandedAmenities(_amenitiesBaggageBlock, null);
				SetupExpandedAmenities(_amenitiesSeatBlock, ViewModel.Amenities.Seat);
				SetupExpandedAmenities(_amenitiesMealBlock, ViewModel.Amenities.Food);
				SetupExpandedAmenities(_amenitiesPowerBlock, ViewModel.Amenities.Power);
				SetupExpandedAmenities(_amenitiesWifiBlock, ViewModel.Amenities.Wifi);
				SetupExpandedAmenities(_amenitiesEntertainmentBlock, ViewModel.Amenities.Entertainment);
				SetupExpandedAmenities(_amenitiesFareRulesBlock, null);
			}
			else
				_layoutExpandedAmenities.Visibility = ViewStates.Gone;
		}

		/// <summary>
		/// Fills one amenity block from its view model. A missing block is skipped. A null or
		/// IsNoInfo view model hides the block. Otherwise the child views are found inside this
		/// block, so each block's identically named children are reached separately. The details
		/// button is always hidden, and the title and subtitle share TextStateColor.
		/// </summary>
		private void SetupExpandedAmenities(ViewGroup amenityLayout, AmenityViewModel viewModel, int customColor = -1)
		{
			if (amenityLayout == null)
				return;
			if (viewModel == null || viewModel.IsNoInfo)
			{
				amenityLayout.Visibility = ViewStates.Gone;
				return;
			}

			amenityLayout.Visibility = ViewStates.Visible;
			var icon = amenityLayout.FindViewById<ImageView>(Resource.Id.Icon);
			var titleTextView = amenityLayout.FindViewById<TextView>(Resource.Id.TitleTextView);
			var subtitleTextView = amenityLayout.FindViewById<WrapWidthTextView>(Resource.Id.SubtitleTextView);
			var viewDetailsButton = amenityLayout.FindViewById<Button>(Resource.Id.ViewDetailsButton);

			SetupAmenityIcon(icon, viewModel, customColor);
			titleTextView.Text = viewModel.DescriptionTitle;
			subtitleTextView.Text = viewModel.DescriptionExtra;
			viewDetailsButton.Visibility = ViewStates.Gone;

			var textColor = Color.ParseColor(viewModel.TextStateColor);
			titleTextView.SetTextColor(textColor);
			subtitleTextView.SetTextColor(textColor);
		}

		/// <summary>
		/// Sets the icon drawable by name and then tints it. The resource lookup uses the icon's
		/// context, while the drawable and custom color are loaded from Activity.
		/// </summary>
		private void SetupAmenityIcon(ImageView icon, AmenityViewModel viewModel, int customColor = -1)
		{
			icon.Visibility = ViewStates.Visible;

			var amenityIconId = ResourceUtils.GetResourceIdByName(icon.Context, viewModel.IconName, ResourceType.Drawable);
			// An unknown icon name yields id 0, and the icon is then cleared.
			var drawable = amenityIconId > 0 ? ContextCompat.GetDrawable(Activity, amenityIconId) : null;
			icon.SetImageDrawable(drawable);

			// Any positive customColor is treated as a color resource id. The default of -1, or
			// any value of 0 or below, falls back to parsing IconStateColor.
			if (customColor > 0)
				icon.SetColorFilter(ColorUtils.GetColorFromResources(Activity, customColor));
			else
				icon.SetColorFilter(Color.ParseColor(viewModel.IconStateColor));
		}

		/// <summary>
		/// The widget is hidden first and shown only for a non-null, non-empty forecast list. The
		/// title is formatted with the arrival location name.
		/// </summary>
		private void BindWeather()
		{
			_boxWeatherWidget.Visibility = ViewStates.Gone;
			if (ViewModel.WeatherForecast != null && ViewModel.WeatherForecast.Count > 0)
			{
				_boxWeatherWidget.Visibility = ViewStates.Visible;
				_txtWeatherWidgetTitle.Text = string.Format(AppStrings.FlightDetails_Weather_WeatherIn_Title,
															ViewModel.GetArrivalLocationName().CurrentValue);
				BindWeatherItems(ViewModel.WeatherForecast);
			}
		}

		/// <summary>
		/// Clearing the container first keeps rebinding from adding duplicate rows. Each forecast
		/// entry then gets one inflated row, in list order.
		/// </summary>
		private void BindWeatherItems(List<WeatherForecastViewModel> weatherItems)
		{
			_boxWeatherWidgetContent.RemoveAllViews();
			foreach (var weatherItem in weatherItems)
			{
				// Inflating with a null parent means the layout parameters declared on the row's
				// root in XML are not applied.
				var view = Activity.LayoutInflater.Inflate(Resource.Layout.item_weather_info, null);
				view.FindViewById<TextView>(Resource.Id.txtDayOfWeek).Text = weatherItem.DateStart.DayOfWeekLocalized();
				int weatherIconId = ResourceUtils.GetWeatherIconIdByName(Activity, weatherItem.IconName);
				// An unknown weather icon leaves the row's image as it is in the layout.
				// Temperatures and wind speed are formatted for the entry's own WeatherUnit.
				if (weatherIconId > 0)
					view.FindViewById<ImageView>(Resource.Id.imgWeatherIcon).SetImageResource(weatherIconId);
				view.FindViewById<TextView>(Resource.Id.txtTemperatureMax).Text =
					weatherItem.Temperature.TemperatureBySettings(weatherItem.WeatherUnit);
				view.FindViewById<TextView>(Resource.Id.txtTemperatureMin).Text =
					weatherItem.TemperatureLow.TemperatureBySettings(weatherItem.WeatherUnit);
				view.FindViewById<ImageView>(Resource.Id.imgWindDirection)
					.SetImageResource(Resource.Drawable.img_wind_direction);
				view.FindViewById<TextView>(Resource.Id.txtWindDirection).Text = weatherItem.WindDirectionShort;
				view.FindViewById<TextView>(Resource.Id.txtWindSpeed).Text =
					weatherItem.WindSpeed.SpeedBySettings(weatherItem.WeatherUnit);
				view.FindViewById<TextView>(Resource.Id.txtMonthDay).Text = weatherItem.DateStart.MonthAndDay();
				view.FindViewById<TextView>(Resource.Id.txtWeatherDescription).Text = weatherItem.Description;
				_boxWeatherWidgetContent.AddView(view);
			}
		}

		/// <summary>
		/// Brings the seats row into view and animates the seats value's background. The work is
		/// posted to the main looper with a 300 ms delay.
		/// </summary>
		private void HighlightSeatsBackground()
		{
			using (Handler handler = new Handler(Looper.MainLooper))
			{
				handler.PostDelayed(() =>
				{
					int[] viewLocation = new int[2];
					_txtSeatsLabel.GetLocationOnScreen(viewLocation);

					_scrollView.SmoothScrollingEnabled = true;
					// The target is the label's on-screen Y minus half of MaxScrollAmount. For
					// example, a label at y=1400 with MaxScrollAmount 800 scrolls to 1000. The Y
					// value is a screen coordinate, not an offset within the scroll content.
					_scrollView.SmoothScrollTo(0, viewLocation[1] - (_scrollView.MaxScrollAmount / 2));

					// The animation starts from the view's current ColorDrawable color, or from
					// pale_slate_three when the background is not a ColorDrawable, and runs to
					// cream_brulee.
					BackgroundColorAnimator.AnimateBackgroundColor(
						_txtSeatsValue,
						300,
						(_txtSeatsValue.Background as Android.Graphics.Drawables.ColorDrawable)?.Color ??
						ColorUtils.GetColorFromResources(Activity, Resource.Color.pale_slate_three),
						ColorUtils.GetColorFromResources(Activity, Resource.Color.cream_brulee),
						600);
				}, 300);
			}
		}

		#endregion Code methods

		#region Events

		/// <summary>
		/// Opens a map at the departure location from the view model's CurrentValue. The arrival
		/// handler below does the same for the arrival location.
		/// </summary>
		private void ImgTakeoffLocationShowMapOnClick(object sender, EventArgs eventArgs)
		{
			var geoLovation = ViewModel.GetDepartureLocation().CurrentValue;
			geoLovation.OpenMap();
		}

		private void ImgArrivalLocationShowMapOnClick(object sender, EventArgs eventArgs)
		{
			var geoLovation = ViewModel.GetArrivalLocation().CurrentValue;
			geoLovation.OpenMap();
		}

		/// <summary>
		/// When this screen was opened from trip details, finishing the activity is enough.
		/// Otherwise a new TripDetailsActivity is started for result.
		/// </summary>
		private void BoxFullReservationOnClick(object sender, EventArgs eventArgs)
		{
			if (_fromTripsScreen)
			{
				Activity.Finish();
				return;
			}

			// Personal orders are opened by OrderId, and all other owner types by SharedOrderKey.
			string orderId = ViewModel.OwnerType == OwnerTypeEnum.Personal
								 ? ViewModel.OrderId
								 : ViewModel.SharedOrderKey;

			var intent = new Intent(Activity, typeof(TripDetailsActivity));
			intent.PutExtra(AppConstants.ExtrasId.OrderId, orderId);
			intent.PutExtra(AppConstants.ExtrasId.OwnerType, (int)ViewModel.OwnerType);
			// Tells TripDetailsActivity that this flight screen is already in the back stack.
			intent.PutExtra(AppConstants.ExtrasId.TripFlightScreenInBackstack, true);

			Activity.StartActivityForResult(intent, AppConstants.RequestCodes.SelectedTabIndex);
			EnableAnimationToNextScreen();
		}

		private void BoxChangeReviewOnClick(object sender, EventArgs eventArgs)
		{
			Type reviewPageType;
			// ShowReminder shows a reminder through the activity instead of opening a page, and unknown
			// actions do nothing. Every other case falls through to launching the chosen activity
			// with the same extras.
			switch (ViewModel.GetReviewAction())
			{
				case ReviewActionEnum.ShowReminder:
					((FlightDetailsActivity)Activity).ShowAirlineReviewReminder();
					return;
				case ReviewActionEnum.GoToIntro:
					reviewPageType = typeof(AirlineReivewIntroActivity);
					break;
				case ReviewActionEnum.GoToUploadPhotoScreen:
					reviewPageType = typeof(AirlineReviewUploadPhotoInviteActivity);
					break;
				case ReviewActionEnum.GoToExperience:
				// EditingDisabled opens the same experience screen as GoToExperience.
				case ReviewActionEnum.EditingDisabled:
					reviewPageType = typeof(AirlineReviewExperienceActivity);
					break;
				default:
					return;
			}

			// All three review screens get the same extras, including this screen as the analytics
			// source.
			var intent = new Intent(Activity, reviewPageType);
			var extras = new Bundle();
			extras.PutString(AppConstants.ExtrasId.OrderId, ViewModel.OrderId);
			extras.PutString(AppConstants.ExtrasId.SectorId, ViewModel.SectorId);
			extras.PutString(AppConstants.ExtrasId.SurveyId, ViewModel.SurveyId);
			extras.PutBoolean(AppConstants.ExtrasId.IsPostFlightReview, ViewModel.IsPostFlight);
			extras.PutInt(AppConstants.ExtrasId.ARAnalyticsScreenSource,
						  (int)AnalyticsConstants.Enums.ARScreenSourceEnum.FlightDetailsScreen);
			intent.PutExtras(extras);
			StartActivity(intent);
		}

		/// <summary>
		/// Acknowledges a schedule change. It is async void because it is an event handler, so it
		/// catches its own exceptions. The progress bar is shown at the start and hidden on every
		/// path.
		/// </summary>
		private async void FragmentScheduleChangeAlertOnGotItClick()
		{
			_progressBar.Visibility = ViewStates.Visible;
			// Despite its name, this flag starts as "decline is allowed". Only in that case is
			// reachability checked, and the flag becomes true when the API is unreachable. When
			// decline is not allowed, no check is made. For example, with decline allowed and no
			// connection, the check returns false, the flag becomes true, and the handler stops.
			var isApiReachableTask = ViewModel.GetShowDeclineButton();
			if (isApiReachableTask)
				isApiReachableTask = !await ViewModel.ConnectionHelper.CheckIsApiReachableWithAlarm(LoaderOption.WithoutLoader);

			if (isApiReachableTask)
			{
				_progressBar.Visibility = ViewStates.Invisible;
				return;
			}

			try
			{
				// The alert is hidden before the request is awaited and is not shown again if the
				// request fails. On success, the analytics event is pushed and the whole screen is
				// rebound.
				_fragmentScheduleChangeAlert.IsShown = false;
				await ViewModel.AcknowledgeScheduleChange();
				App.AnalyticsManager.PushEvent(ViewModel.AnalyticsEventGotItClicked);
				BindDataToView();
			}
			catch (DormevelException fe)
			{
				AlertUtils.ShowToast(Activity, fe.Message);
				Logger.Error(nameof(FlightFragment) + "." + nameof(FragmentScheduleChangeAlertOnGotItClick) + "()",
							 fe.Message, fe);
			}
			catch (NetworkException ne)
			{
				AlertUtils.ShowToast(Activity, ne.Message);
				Logger.Error(nameof(FlightFragment) + "." + nameof(FragmentScheduleChangeAlertOnGotItClick) + "()",
							 ne.Message, ne);
			}
			catch (Exception ex)
			{
				Logger.Error(nameof(FlightFragment) + "." + nameof(FragmentScheduleChangeAlertOnGotItClick) + "()",
							 ex.Message, ex);
			}
			_progressBar.Visibility = ViewStates.Invisible;
		}

		/// <summary>
		/// Yes opens customer support. Cancel does nothing. The dialog has no title.
		/// </summary>
		private void FragmentScheduleChangeAlertOnDeclineClick()
		{
			DialogUtils.ShowYesNoDialog(null, ViewModel.DeclineMessage,
										AppStrings.TripDetails_OrderChangesAlert_DeclinePopup_BtnSupport_Title,
										AppStrings.Message_Cancel,
										(o, args) => OpenCustomerSupport(),
										(o, args) => { });
		}

		/// <summary>
		/// Public entry point that asks for confirmation before removing a shared trip.
		/// RemoveShared catches its own exceptions and hides the progress bar in its finally block.
		/// </summary>
		public void OnRemoveClick()
		{
			DialogUtils.ShowYesNoDialog(ViewModel.RemoveSharedPopupTitle, ViewModel.RemoveSharedPopupMessage,
										AppStrings.MyTrips_SharedTrips_BtnRemove_Title,
										AppStrings.Message_Cancel,
										(o, args) => RemoveShared(),
										(o, args) => { });
		}

		/// <summary>
		/// Removes the shared trip through the view model after a reachability check with an alarm.
		/// If the API is unreachable, it hides the progress bar and stops.
		/// </summary>
		private async Task RemoveShared()
		{
			_progressBar.Visibility = ViewStates.Visible;
			if (!await ViewModel.ConnectionHelper.CheckIsApiReachableWithAlarm())
			{
				_progressBar.Visibility = ViewStates.Gone;
				return;
			}
			try
			{
				// On success, the activity returns Result.Ok with SharedTripRemoved set and
				// finishes, so the caller can react. A false result leaves the screen open.
				if (await ViewModel.RemoveShared())
				{
					var data = new Intent();
					data.PutExtra(AppConstants.ExtrasId.SharedTripRemoved, true);
					Activity.SetResult(Result.Ok, data);
					Activity.Finish();
				}
			}
			catch (DormevelException ex)
			{
				AlertUtils.ShowToast(Activity, ex.Message);
			}
			catch (Exception ex)
			{
				Logger.Error(nameof(TripDetailsActivity) + "." + nameof(RemoveShared) + "()", ex.Message, ex);
			}
			finally
			{
				_progressBar.Visibility = ViewStates.Gone;
			}
		}

		private async void BoxUpdateBtnOnClick(object sender, EventArgs eventArgs)
		{
			if (ViewModel == null)
				Logger.Error(nameof(FlightFragment), $"{nameof(ViewModel)} is null");
			if (_progressBar == null)
				Logger.Error(nameof(FlightFragment), $"{nameof(_progressBar)} is null");
			// The progress bar is shown while ForceUpdate runs and set to Invisible afterwards.
			_progressBar.Visibility = ViewStates.Visible;
			await ViewModel.ForceUpdate();
			_progressBar.Visibility = ViewStates.Invisible;
		}

		private async void SwipeContainerRefresh(object sender, EventArgs e)
		{
			// The swipe spinner is stopped at once, and ForceUpdate then runs without any progress
			// indicator from this handler.
			_swipeContainer.Refreshing = false;
			await ViewModel.ForceUpdate();
		}

		private void OpenCustomerSupport()
		{
			// Navigation goes through the view model's Navigator rather than an Android intent.
			ViewModel.Navigator.NavigateTo(new SingleScreen(typeof(SupportScreenViewModel)));
		}

		#endregion Events

		/// <summary>
		/// Runs the action requested by a local notification, if one is pending. A null view model
		/// is logged together with whether Activity is null.
		/// </summary>
		private void HandleNotifNavigationIfNeeded()
		{
			var vm = ViewModel;
			if (vm == null)
			{
				Logger.Error(this, $"{nameof(vm)} is null, Activity is null: {Activity == null}");
				return;
			}

			if (!vm.ShouldHandleNotifNavigation)
			{
				return;
			}

			// Only the preferred-seat notification has an action, which highlights the seats row.
			// Other types fall through, and their flag is cleared below.
			switch (vm.NavigationNotifType)
			{
				case LocalNotificationTypeEnum.NotifBeforeFlightPreferredSeat:
					HighlightSeatsBackground();
					break;
			}

			// Clearing the flag after the action keeps a later resume from repeating it.
			vm.ShouldHandleNotifNavigation = false;
		}
	}
}
