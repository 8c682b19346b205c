/*
 * Fills recycled trip, shared-trip, flight and shared-flight widget holders from their view
 * models. The flight variants run the status header, the default UI and the amenities steps in
 * turn, and all four variants call the other-trips header step. BindFlightWidgetDefaultUi first
 * resets visibilities that the flight-phase setups may hide, then picks the upcoming, en-route or
 * landed setup. Those setups share date and time helpers, which show a struck-through old value
 * beside a red current value when a value changed. The order type given at construction only
 * chooses the header text.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.OrderWidget;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Droid.AL.Adapters.ViewHolders.Contracts;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Enums;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using static Android.App.Application;

namespace Dormevel.Mobile.Droid.AL.Adapters.ViewHolders
{
    public class TripWidgetViewHolderBinder
    {
        private readonly OrderTypeEnum _orderType;
        /// <summary>
        /// These tints are parsed once in the constructor and reused by every amenity bind, so
        /// rebinding a recycled row does not parse them again.
        /// </summary>
        private readonly Color _activeAmenityColor;
        private readonly Color _inactiveAmenityColor;
        private readonly Color _redAircraftColor;

        public TripWidgetViewHolderBinder(OrderTypeEnum orderType)
        {
            _orderType = orderType;
            _activeAmenityColor = Color.ParseColor(GlobalConstants.Color.Blue);
            _inactiveAmenityColor = Color.ParseColor("#D8D8D8");
            _redAircraftColor = Color.ParseColor("#FA6C7D");
        }

        public void BindTripWidget(
           TripWidgetViewModel widgetViewModel,
           TripWidgetViewHolder viewHolder, 
           int ordersCount)
        {
            // The view model's strings are copied into the labels as they are, with no formatting
            // here. The schedule-change box uses Gone rather than Invisible, so it takes no space
            // when IsScheduleChange is false.
            viewHolder.DepartureInTitle.Text = widgetViewModel.DepartureInTitle;
            viewHolder.RouteTitle.Text = widgetViewModel.RouteTitle;
            viewHolder.DepartLabel.Text = widgetViewModel.DepartureLabel;
            viewHolder.ArriveLabel.Text = widgetViewModel.ArriveLabel;
            viewHolder.DepartDate.Text = widgetViewModel.DepartureDateTime;
            viewHolder.ReturnDate.Text = widgetViewModel.ArriveDateTime;
            viewHolder.SheduleChangeLabel.Text = widgetViewModel.ScheduleChangeContent;
            viewHolder.ViewSheduleChange.Visibility = widgetViewModel.IsScheduleChange 
                ? ViewStates.Visible 
                : ViewStates.Gone;

            BindOtherTripsHeader(viewHolder, ordersCount);

            viewHolder.FreeChangeView.Bind(widgetViewModel.FreeDateChange);
        }

        public void BindFlightWidget(
            FlightWidgetViewModel widgetViewModel,
            FlightWidgetViewHolder viewHolder, 
            int ordersCount)
        {
            // GetModel is called once, and the same sector model is handed to the status header,
            // default UI and amenities steps.
            var model = widgetViewModel.GetModel();
            BindFlightWidgetStatusHeader(viewHolder, model);
            BindFlightWidgetDefaultUi(viewHolder, model);
            BindFlightAmenities(viewHolder, model);

            BindOtherTripsHeader(viewHolder, ordersCount);

            viewHolder.FreeChangeView.Bind(model.FreeDateChange);
        }

        public void BindSharedTripWidget(
            SharedTripWidgetViewModel widgetViewModel,
            SharedTripWidgetViewHolder viewHolder,
            int ordersCount)
        {
            // The shared view model and holder are passed as their trip counterparts, so every
            // trip label, the header and the free-change view are bound first. Only the maker name
            // is added on top.
            BindTripWidget(widgetViewModel, viewHolder, ordersCount);
            viewHolder.MakerNameTitle.Text = widgetViewModel.MakerName;
        }

        public void BindSharedFlightWidget(
           SharedFlightWidgetViewModel widgetViewModel,
           SharedFlightWidgetViewHolder viewHolder, int ordersCount)
        {
            var model = widgetViewModel.GetModel();
            BindFlightWidgetStatusHeader(viewHolder, model);
            BindFlightWidgetDefaultUi(viewHolder, model);
            BindFlightAmenities(viewHolder, model);
            viewHolder.MakerName.Text = model.MakerName;
            BindOtherTripsHeader(viewHolder, ordersCount);
        }

        /// <summary>
        /// The header shows only when ordersCount is above zero; zero or a negative count hides it.
        /// Its text is set only for OrderTypeEnum.Upcoming and OrderTypeEnum.Shared. For any other order
        /// type the text is left as it was.
        /// </summary>
        private void BindOtherTripsHeader(IOtherTripsHeader viewHolder, int ordersCount)
        {
            viewHolder.OtherTripsHeader.Visibility = (ordersCount > 0).GetVisibilityOrGone();

            if (ordersCount > 0)
            {
                if (_orderType == OrderTypeEnum.Upcoming)
                    viewHolder.OtherTripsHeader.Text = AppStrings.UpcomingTrips_SectionTitle;
                else if (_orderType == OrderTypeEnum.Shared)
                    viewHolder.OtherTripsHeader.Text = AppStrings.SharedTrips_SectionTitle;
            }
        }

        private void BindFlightWidgetStatusHeader(FlightWidgetViewHolder viewHolder, FlightDetailsSectorScreenViewModel model)
        {
            // Either status model may be null. The title gets a " - " separator only when both
            // exist, so status "X" with a detailed status reads "X - " beside the detailed text,
            // and "X" alone without one. A missing model gives empty text and the #333333 fallback
            // colour.
            var statusModel = model.GetFlightStatusModel();
            var detailedStatusModel = model.GetFlightDetailedStatusModel();
            viewHolder.StatusTitle.Text = $"{statusModel?.StatusText ?? string.Empty}" +
                $"{(statusModel !=null && detailedStatusModel != null ? " - " : string.Empty)}";
            viewHolder.StatusTitle.SetTextColor(Color.ParseColor(statusModel?.StatusHexColor ?? "#333333"));

            viewHolder.DetailedStatusTitle.Text = $"{detailedStatusModel?.StatusText ?? string.Empty}";
            viewHolder.DetailedStatusTitle.SetTextColor(Color.ParseColor(detailedStatusModel?.StatusHexColor ?? "#333333"));
            viewHolder.DepartureInTitle.Text = model.DepartureInTitle();
        }

        private void BindFlightWidgetDefaultUi(FlightWidgetViewHolder viewHolder, FlightDetailsSectorScreenViewModel model)
        {
            viewHolder.DepartureAirportCode.Text = model.GetDepartureAirportCode().CurrentValue;
            viewHolder.ArrivalAirportCode.Text = model.GetArrivalAirportCode().CurrentValue;

            // The strike-through flag is OR-ed into the existing paint flags, so setting it again
            // on every rebind changes nothing. The date and time helpers then only show or hide
            // these old-value labels.
            viewHolder.DepartureArriveTimeOld.PaintFlags |= PaintFlags.StrikeThruText;
            viewHolder.TakeoffLandingDateOld.PaintFlags |= PaintFlags.StrikeThruText;

            // These three views are reset to Visible on each bind because the en-route and landed
            // setups set them to Gone when a baggage carousel is shown. Without the reset, a
            // recycled holder would keep them hidden.
            viewHolder.FlightLuggageLabelTitle.Visibility = ViewStates.Visible;
            viewHolder.FlightLuggageLabelValue.Visibility = ViewStates.Visible;
            viewHolder.AirlineIcon.Visibility = ViewStates.Visible;

            #region Departing in / Flight in / Flight Landed

            // In-progress is checked before landed, so a sector that reports both is set up as en
            // route. A sector that reports neither is set up as upcoming.
            if (!model.IsFlightInProgress() &&
                    !model.IsFlightLanded())
            {
                InitUpcomingFlight(viewHolder, model);
            }
            else if (model.IsFlightInProgress())
            {
                InitEnRouteFlight(viewHolder, model);
            }
            else if (model.IsFlightLanded())
            {
                InitLandedFlight(viewHolder, model);
            }

            #endregion

            viewHolder.BoxSectorAirportChange.Visibility = model.IsAirportChanged() ? ViewStates.Visible : ViewStates.Gone;
        }

        private void BindFlightAmenities(FlightWidgetViewHolder viewHolder, FlightDetailsSectorScreenViewModel sector)
        {
            // When the sector or its Amenities is null, the layout is hidden and the method
            // returns before touching any icon, so the icons keep their state from the previous
            // bind.
            viewHolder.AmenitiesLayout.Visibility = (sector?.Amenities != null).GetVisibilityOrGone();

            if (sector?.Amenities is null) return;

            // The aircraft icon changes only when an icon name is given. If the name maps to no
            // drawable (id 0 or less), the previous image stays but is still tinted:
            // _redAircraftColor for bus or ferry, the active colour for any other transport type.
            if (!string.IsNullOrEmpty(sector.Amenities.Aircraft.IconName))
            {
                var image = viewHolder.ImgAmenityAircraft;
                // This resolves the drawable through the item view's context, while the
                // flight-phase setups use the application Context brought in by the static
                // Application import.
                var iconResourceId = ResourceUtils.GetResourceIdByName(
                    viewHolder.ItemView.Context, sector.Amenities.Aircraft.IconName, ResourceType.Drawable);
                if (iconResourceId > 0)
                {
                    image.SetImageResource(iconResourceId);
                }

                if (sector.Amenities.TransportType == AircraftTransportType.Bus
                    || sector.Amenities.TransportType == AircraftTransportType.Ferry)
                {
                    image.SetColorFilter(_redAircraftColor);
                }
                else
                {
                    image.SetColorFilter(_activeAmenityColor);
                }
            }

            // Each of the five amenity icons is shown or hidden and tinted on its own. The
            // aircraft icon's visibility is not changed here.
            SetupFlightAmenity(viewHolder.ImgAmenitySeat, sector.Amenities.Seat);
            SetupFlightAmenity(viewHolder.ImgAmenityWifi, sector.Amenities.Wifi);
            SetupFlightAmenity(viewHolder.ImgAmenityPower, sector.Amenities.Power);
            SetupFlightAmenity(viewHolder.ImgAmenityFood, sector.Amenities.Food);
            SetupFlightAmenity(viewHolder.ImgAmenityEntertainment, sector.Amenities.Entertainment);
        }

        private void SetupFlightAmenity(ImageView icon, AmenityViewModel model)
        {
            // The icon is Gone when ShowInBrief is false. Active icons get _activeAmenityColor and
            // any other state gets _inactiveAmenityColor, applied with SrcAtop so only the icon's
            // drawn pixels are coloured.
            icon.Visibility = model.ShowInBrief.GetVisibilityOrGone();
            icon.SetColorFilter(model.IconState == AmenityIconState.Active ? _activeAmenityColor : _inactiveAmenityColor,
                PorterDuff.Mode.SrcAtop);
        }

        private void InitUpcomingFlight(FlightWidgetViewHolder viewHolder, FlightDetailsSectorScreenViewModel viewModel)
        {
            // Duration & Landing labels
            SetDurationLandingLabelsVisibility(viewHolder, true);
            // For an upcoming flight these two labels show the scheduled duration. The en-route
            // setup reuses them for the time left to landing, and the landed setup hides them.
            viewHolder.FlightDurationLabel.Text = AppStrings.FlightDetails_TxtFlightDuration_Label + " ";
            viewHolder.FlightDurationValue.Text = viewModel.GetFlightDuration().CurrentValue;

            // Depart / Arrive airport
            viewHolder.TakeoffLandingLocationIcon.SetImageResource(Resource.Drawable.ic_location_departure);
            viewHolder.TakeoffLandingLocationLongName.Text = viewModel.GetDepartureAirport().CurrentValue;

            // Progress bar
            viewHolder.ProgressFlightDuration.Post(() =>
            {
                // This runs inside Post, so the reset to 0 and the tint are applied from the
                // view's message queue after this bind returns. If the holder is rebound first,
                // the later bind's queued action runs after this one and its values win.
                viewHolder.ProgressFlightDuration.Progress = 0;

                viewHolder.ProgressFlightDuration.ProgressDrawable.SetColorFilterCompatAtop(
                    Color.ParseColor(viewModel.GetFlightProgressColor()));
            });

            // Terminal & Gate
            viewHolder.DepartureArriveTerminalValue.Text = viewModel.GetDepartureTerminal().CurrentValue;
            viewHolder.DepartureArriveGateValue.Text = viewModel.GetDepartureGate().CurrentValue;

            // Date & Time
            var departureDate = viewModel.GetDepartureDate();
            // The date is written here and again by SetArrivalDepartureDate when the flight is not
            // cancelled. The cancelled branch needs this first write because it never calls that
            // helper.
            viewHolder.TakeoffLandingDate.Text = departureDate.CurrentValue;
            viewHolder.DepartureArriveTimeLabel.Text = AppStrings.FlightDetails_TxtDepartureTime_Label;
            var departureTime = viewModel.GetDepartureTime();
            viewHolder.DepartureArriveTimeValue.Text = departureTime.CurrentValue;

            // Departure in
            viewHolder.BoxDepartureIn.Visibility = ViewStates.Visible;

            // Cancelled
            if (viewModel.IsCancelled())
            {
               // A cancelled flight shows its current date and time in red and empties both
               // old-value labels. The date's old label goes Invisible and keeps its space, while
               // the time's goes Gone, the same as the helpers do when there is no old value.
               viewHolder.DepartureArriveTimeValue.SetTextColor(Color.ParseColor(GlobalConstants.Color.Red));
               viewHolder.DepartureArriveTimeLabel.SetTextColor(Color.ParseColor(GlobalConstants.Color.Red));
               viewHolder.TakeoffLandingDate.SetTextColor(Color.ParseColor(GlobalConstants.Color.Red));
               viewHolder.TakeoffLandingDateOld.Visibility = ViewStates.Invisible;
               viewHolder.TakeoffLandingDateOld.Text = string.Empty;
               viewHolder.DepartureArriveTimeOld.Visibility = ViewStates.Gone;
               viewHolder.DepartureArriveTimeOld.Text = string.Empty;
            }
            else
            {
                SetArrivalDepartureDate(viewHolder, departureDate);
                SetArrivalDepartureTime(viewHolder, departureTime);
            }

            // Seats & Luggage
            viewHolder.SeatsLayoverLuggageTitle.Text = AppStrings.FlightDetails_TxtSeats_Label;
            viewHolder.FlightLuggageLabelTitle.Text = AppStrings.FlightDetails_TxtFlightTitle_Label;
            viewHolder.SeatsLayoverLuggageValue.Text = viewModel.GetDepartureSeats().CurrentValue;
            viewHolder.FlightLuggageLabelValue.Text = viewModel.GetFlightNumber().CurrentValue;

            var baggageInfo = viewModel.GetBaggageInfo();

            // The baggage box appears only when baggage info exists and reports itself available.
            // A null result hides it.
            if (baggageInfo != null && baggageInfo.IsBaggageInfoAvailable)
            {
                viewHolder.BoxBaggageInfo.Visibility = ViewStates.Visible;
                viewHolder.BaggageAmountLabelValue.Text = baggageInfo.BaggageAmountText;
            }
            else
            {
                viewHolder.BoxBaggageInfo.Visibility = ViewStates.Gone;
            }

            string airlineImgFileName = viewModel.GetCarrierImageFileName().CurrentValue;
            int resourceId = ResourceUtils.GetResourceIdByName(Context, airlineImgFileName, ResourceType.Drawable);
            // There are three outcomes. If a drawable is found, the icon shows and the code text
            // is cleared. If no drawable is found but the name is non-empty, the icon is cleared
            // and the name minus its first character is shown as text. If the name is empty,
            // neither view changes, so both keep what the last bind left.
            if (resourceId > 0)
            {
                viewHolder.AirlineIcon.SetImageResource(resourceId);
                viewHolder.TxtAirlineCode.Text = string.Empty;
            }
            else if (airlineImgFileName.Length > 0)
            {
                viewHolder.AirlineIcon.SetImageResource(0);
                viewHolder.TxtAirlineCode.Text = airlineImgFileName.Substring(1);
            }
            // Departure on map
            viewHolder.OnTakeoffLandingLocationMapClick = () =>
            {
                // The handler is replaced on every bind and captures this view model, so a tap
                // opens the departure location of the flight last bound to the holder.
                LocationExtensions.OpenMap(viewModel.GetDepartureLocation().CurrentValue);
            };
        }

        private void InitEnRouteFlight(FlightWidgetViewHolder viewHolder, FlightDetailsSectorScreenViewModel viewModel)
        {
            // Departure in
            viewHolder.BoxDepartureIn.Visibility = ViewStates.Gone;

            // Duration & Landing
            SetDurationLandingLabelsVisibility(viewHolder, true);
            // While en route, the duration labels read "Landing in: " followed by the LandingIn()
            // text.
            viewHolder.FlightDurationLabel.Text = AppStrings.TripWidget_LandingInTxt_Label + ": ";
            viewHolder.FlightDurationValue.Text = viewModel.LandingIn();

            // Progress bar
            viewHolder.ProgressFlightDuration.Post(() =>
            {
                // Progress comes from PercentOfProgress(), and the tint uses the In variant rather
                // than the Atop one used for upcoming flights.
                viewHolder.ProgressFlightDuration.Progress = viewModel.PercentOfProgress();

                viewHolder.ProgressFlightDuration.ProgressDrawable.SetColorFilterCompatIn(
                    Color.ParseColor(viewModel.GetFlightProgressColor()));
            });

            // Destination airport & Terminals & Gate
            viewHolder.TakeoffLandingLocationIcon.SetImageResource(Resource.Drawable.ic_location_destination);
            viewHolder.TakeoffLandingLocationLongName.Text = viewModel.GetArrivalAirport().CurrentValue;

            // Arrival date and time go through the same helpers as for upcoming flights, so a
            // changed value shows struck-through old text next to red current text.
            var arrivalDate = viewModel.GetArrivalDate();

            SetArrivalDepartureDate(viewHolder, arrivalDate);

            viewHolder.DepartureArriveTimeLabel.Text = AppStrings.FlightDetails_TxtArrivalTime_Label;
            var arrivalTime = viewModel.GetArrivalTime();

            SetArrivalDepartureTime(viewHolder, arrivalTime);

            viewHolder.DepartureArriveTerminalValue.Text = viewModel.GetArrivalTerminal().CurrentValue;
            viewHolder.DepartureArriveGateValue.Text = viewModel.GetArrivalGate().CurrentValue;

            // Both the carousel and the layover values are fetched here, but only one is shown,
            // depending on IsNeedToShowBaggageCarousel.
            var arrivalCarousel = viewModel.GetArrivalBaggageCarousel();
            var layoverTime = viewModel.GetLayoverTime();

            // When the carousel is shown, it takes the shared seats/layover row, and the flight
            // number and airline icon are hidden. BindFlightWidgetDefaultUi makes those visible
            // again on the next bind.
            if (viewModel.IsNeedToShowBaggageCarousel)
            {
                // Show the baggage carousel
                viewHolder.SeatsLayoverLuggageTitle.Text = AppStrings.FlightDetails_TxtBaggageCarousel_Label;
                viewHolder.SeatsLayoverLuggageValue.Text = arrivalCarousel.CurrentValue;

                // Hide flight number & carrier icon
                viewHolder.FlightLuggageLabelTitle.Visibility = ViewStates.Gone;
                viewHolder.FlightLuggageLabelValue.Visibility = ViewStates.Gone;
                viewHolder.AirlineIcon.Visibility = ViewStates.Gone;
            }
            else
            {
                viewHolder.SeatsLayoverLuggageTitle.Text = AppStrings.TripWidget_LayoverTxt_Label;
                viewHolder.SeatsLayoverLuggageValue.Text = layoverTime.CurrentValue;
            }

            // Load carrier
            string airlineImgFileName = viewModel.GetCarrierImageFileName().CurrentValue;
            int resourceId = ResourceUtils.GetResourceIdByName(Context, airlineImgFileName, ResourceType.Drawable);
            // The image is cleared when no drawable is found. Unlike the upcoming case, the
            // airline code text is left blank here.
            viewHolder.TxtAirlineCode.Text = string.Empty;
            if (resourceId > 0)
            {
                viewHolder.AirlineIcon.SetImageResource(resourceId);
            }
            else
            {
                viewHolder.AirlineIcon.SetImageResource(0);
            }

            // This opens the arrival location, matching the destination airport shown above, while
            // the upcoming setup opens the departure location.
            viewHolder.OnTakeoffLandingLocationMapClick = () =>
            {
                LocationExtensions.OpenMap(viewModel.GetArrivalLocation().CurrentValue);
            };
        }

        private void InitLandedFlight(FlightWidgetViewHolder viewHolder, FlightDetailsSectorScreenViewModel viewModel)
        {
            // Departure in
            viewHolder.BoxDepartureIn.Visibility = ViewStates.Gone;

            // Progress bar
            viewHolder.ProgressFlightDuration.Post(() =>
            {
                // A landed flight's bar is fixed at 100 and tinted with the In variant, as in the
                // en-route case.
                viewHolder.ProgressFlightDuration.Progress = 100;

                viewHolder.ProgressFlightDuration.ProgressDrawable.SetColorFilterCompatIn(
                    Color.ParseColor(viewModel.GetFlightProgressColor()));
            });

            // Duration & Landing labels     
            SetDurationLandingLabelsVisibility(viewHolder, false);

            // Destination airport & Terminals & Gate
            viewHolder.TakeoffLandingLocationIcon.SetImageResource(Resource.Drawable.ic_location_destination);
            // Apart from hiding the duration labels and the fixed progress, this setup matches
            // InitEnRouteFlight, except that the carousel and layover values are fetched only in
            // the branch that shows them.
            viewHolder.TakeoffLandingLocationLongName.Text = viewModel.GetArrivalAirport().CurrentValue;

            var arrivalDate = viewModel.GetArrivalDate();
            SetArrivalDepartureDate(viewHolder, arrivalDate);

            viewHolder.DepartureArriveTimeLabel.Text = AppStrings.FlightDetails_TxtArrivalTime_Label;
            var arrivalTime = viewModel.GetArrivalTime();

            SetArrivalDepartureTime(viewHolder, arrivalTime);

            viewHolder.DepartureArriveTerminalValue.Text = viewModel.GetArrivalTerminal().CurrentValue;
            viewHolder.DepartureArriveGateValue.Text = viewModel.GetArrivalGate().CurrentValue;

            if (viewModel.IsNeedToShowBaggageCarousel)
            {
                // Show the baggage carousel
                viewHolder.SeatsLayoverLuggageTitle.Text = AppStrings.FlightDetails_TxtBaggageCarousel_Label;
                viewHolder.SeatsLayoverLuggageValue.Text = viewModel.GetArrivalBaggageCarousel().CurrentValue;

                // Hide flight number & carrier icon
                viewHolder.FlightLuggageLabelTitle.Visibility = ViewStates.Gone;
                viewHolder.FlightLuggageLabelValue.Visibility = ViewStates.Gone;
                viewHolder.AirlineIcon.Visibility = ViewStates.Gone;
            }
            else
            {
                viewHolder.SeatsLayoverLuggageTitle.Text = AppStrings.TripWidget_LayoverTxt_Label;
                viewHolder.SeatsLayoverLuggageValue.Text = viewModel.GetLayoverTime().CurrentValue;
            }

            // Load carrier
            string airlineImgFileName = viewModel.GetCarrierImageFileName().CurrentValue;
            int resourceId = ResourceUtils.GetResourceIdByName(Context, airlineImgFileName, ResourceType.Drawable);
            // As in the en-route setup, the airline code text is always cleared, and the icon is
            // cleared when no drawable is found.
            viewHolder.TxtAirlineCode.Text = string.Empty;
            if (resourceId > 0)
            {
                viewHolder.AirlineIcon.SetImageResource(resourceId);
            }
            else
            {
                viewHolder.AirlineIcon.SetImageResource(0);
            }

            viewHolder.OnTakeoffLandingLocationMapClick = () =>
            {
                LocationExtensions.OpenMap(viewModel.GetArrivalLocation().CurrentValue);
            };
        }

        private static void SetDurationLandingLabelsVisibility(FlightWidgetViewHolder viewHolder, bool visible)
        {
            // Invisible, not Gone, keeps the two labels' space, so the row layout does not shift
            // when a landed flight hides them.
            viewHolder.FlightDurationLabel.Visibility = visible ? ViewStates.Visible : ViewStates.Invisible;
            viewHolder.FlightDurationValue.Visibility = visible ? ViewStates.Visible : ViewStates.Invisible;
        }

        private void SetArrivalDepartureDate(
            FlightWidgetViewHolder viewHolder,
            IResultModel<string> date)
        {
            // CurrentValue is always written. A non-empty OldValue means the date changed: the old
            // text is shown, already struck through by BindFlightWidgetDefaultUi, and the current
            // date turns red. Otherwise the old label is emptied and made Invisible, and the
            // current date goes back to GrayText, undoing red left by an earlier bind or by the
            // cancelled branch.
            viewHolder.TakeoffLandingDate.Text = date.CurrentValue;
            if (!string.IsNullOrEmpty(date.OldValue))
            {
                viewHolder.TakeoffLandingDateOld.Text = date.OldValue;
                viewHolder.TakeoffLandingDate.SetTextColor(Color.ParseColor(GlobalConstants.Color.Red));
                viewHolder.TakeoffLandingDateOld.Visibility = ViewStates.Visible;
            }
            else
            {
                viewHolder.TakeoffLandingDateOld.Visibility = ViewStates.Invisible;
                viewHolder.TakeoffLandingDateOld.Text = string.Empty;
                viewHolder.TakeoffLandingDate.SetTextColor(Color.ParseColor(GlobalConstants.Color.GrayText));
            }
        }

        private void SetArrivalDepartureTime(
            FlightWidgetViewHolder viewHolder, 
            IResultModel<string> time)
        {
            // This follows the date helper's pattern, but the label beside the value also turns
            // red. With no old value, the old label goes Gone rather than Invisible, the value and
            // old label reset to #333333, and the label resets to GrayText, undoing red from a
            // previous bind.
            viewHolder.DepartureArriveTimeValue.Text = time.CurrentValue;
            if (!string.IsNullOrEmpty(time.OldValue))
            {
                viewHolder.DepartureArriveTimeOld.Text = time.OldValue;
                viewHolder.DepartureArriveTimeValue.SetTextColor(
                    Color.ParseColor(GlobalConstants.Color.Red));
                viewHolder.DepartureArriveTimeLabel.SetTextColor(
                    Color.ParseColor(GlobalConstants.Color.Red));
                viewHolder.DepartureArriveTimeOld.Visibility = ViewStates.Visible;
            }
            else
            {
                viewHolder.DepartureArriveTimeOld.Visibility = ViewStates.Gone;
                viewHolder.DepartureArriveTimeOld.Text = string.Empty;
                viewHolder.DepartureArriveTimeOld.SetTextColor(
                    Color.ParseColor("#333333"));
                viewHolder.DepartureArriveTimeValue.SetTextColor(
                    Color.ParseColor("#333333"));   
                viewHolder.DepartureArriveTimeLabel.SetTextColor(
                    Color.ParseColor(GlobalConstants.Color.GrayText));
            }
        }
    }
}
