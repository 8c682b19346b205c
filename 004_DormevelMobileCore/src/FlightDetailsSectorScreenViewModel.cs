/*
 * Backs the flight-details screen for one flight sector of an order or a shared trip. It turns
 * sector data into display strings, status models and old-versus-new value pairs. SetData must run
 * first: it copies the managers, the order, the shared trip and up to two copies of the sector
 * from the parameters object, and every other member reads those fields. When both the stored
 * sector and a diff sector are present, the getters fill CurrentValue from the diff and OldValue
 * from the stored copy wherever the two differ, so the view can show the change. The async members
 * call the update, order and shared-trip managers to refresh, acknowledge a schedule change or
 * remove a shared trip, and the owner type decides which of these apply.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BRIRIBEX.Cms.CmsDBClient.HelperObjects;
using BRIRIBEX.Web.Models.Flights;
using Dormevel.Mobile.Core.AL.AirlineReview.Enums;
using Dormevel.Mobile.Core.AL.Notifications;
using Dormevel.Mobile.Core.AL.Screens.Models;
using Dormevel.Mobile.Core.AL.Settings.Managers;
using Dormevel.Mobile.Core.AL.ViewModels;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.SharedTrip;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Weather;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Weather.Extensions;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.BL.Data.Extension;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.BL.Data.Models.Waiver;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Extentions;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core
{
    /// <summary>
    /// Most members read _sectorBest and so need SetData to have run; before that, only the
    /// properties guarded by a _parameters null check return defaults.
    /// </summary>
    public class FlightDetailsSectorScreenViewModel : BaseItineraryScreenViewModel
    {
        /// <summary>
        /// Backing list for WeatherForecast; the getter converts it to the current units on every
        /// read.
        /// </summary>
        private List<WeatherForecastViewModel> _weatherForecast;

        /// <summary>
        /// Computed once in SetData by UseMarketingCarrierInfo; chooses marketing over operating
        /// carrier data for the logo and the carrier name.
        /// </summary>
        private bool _useMarketingInfo;
        private OrderViewModel _order;
        private SharedTripViewModel _sharedTrip;
        /// <summary>
        /// _sector is the stored sector and _sectorDiff a changed copy of it; either may be absent,
        /// and _sectorBest takes the diff when it is present.
        /// </summary>
        private OrderAirItinerarySectorViewModel _sector;
        private OrderAirItinerarySectorViewModel _sectorDiff;
        /// <summary>
        /// Source of every CurrentValue; old values come from _sector, and only when IsDiff holds.
        /// </summary>
        private OrderAirItinerarySectorViewModel _sectorBest;

        private IOrderManager _orderManager;
        private ISharedTripManager _sharedTripManager;
        private IUpdateManager _updateManager;
        private IAirlineReviewFeedbackManager _airlineFeedbackManager;
        private IContentManager _contentManager;
        private IMethodResultFactory _resultFactory;

        /// <summary>
        /// Stays null until SetData runs, which is why the pass-through properties below check it.
        /// </summary>
        private IFlightDetailsParameters _parameters;
        /// <summary>
        /// Read from the shared trip only for foreign owners and flipped by
        /// SharedTripToggleMuteNotification; it picks the mute menu title.
        /// </summary>
        private bool IsSharedTripMuted { get; set; }

        /// <summary>
        /// Set only when the most priority status is DelayAdvance; otherwise it stays null.
        /// </summary>
        public string AnalyticsEventGotItClicked { get; private set; }

        public OwnerTypeEnum OwnerType { get; private set; }

        public bool IsSharingEnabled { get; private set; }

        public string SectorId { get; set; }
        public bool IsOutdatedLabelShown { get; set; }
        public string MakerName { get; set; }
        public string SharedOrderKey { get; set; }
        public LocalNotificationTypeEnum NavigationNotifType { get; internal set; }
        public bool ShouldHandleNotifNavigation { get; set; }

        public List<WeatherForecastViewModel> WeatherForecast
        {
            get
            {
                // Called on each get so the values follow the current unit setting; its return
                // value is not kept, and the held list is what gets returned.
                _weatherForecast.ToCurrentUnits();

                return _weatherForecast;
            }
            private set
            {
                _weatherForecast = value;
            }
        }

        /// <summary>
        /// These three give false or an empty string while SetData hasn't run yet.
        /// </summary>
        public bool IsSharedFlight => _parameters != null && _parameters.IsSharedFlight;

        public string RemoveSharedPopupTitle => _parameters != null ? _parameters.RemoveSharedPopupTitle : String.Empty;

        public string RemoveSharedPopupMessage => _parameters != null ? _parameters.RemoveSharedPopupMessage : String.Empty;

        /// <summary>
        /// Null when there is no sector, through the null-conditional operator.
        /// </summary>
        public AmenitiesViewModel<AmenityViewModel> Amenities => _sectorBest?.Amenities;

        public string OrderId { get; private set; }

        public int LegNumber { get; private set; }

        public int SectorIndex { get; private set; }

        /// <summary>
        /// True for the last sector, or for any sector that needs an airport change.
        /// </summary>
        public bool IsNeedToShowBaggageCarousel => !_sectorBest.IsNotLastSector || IsAirportChanged();

        public FreeDateChangeViewModel FreeDateChange { get; private set; }

        /// <summary>
        /// Must run before any other member, and the order of the steps matters: anything that
        /// reads _sectorBest has to come after the line that sets it.
        /// </summary>
        public void SetData(IFlightDetailsParameters parameters)
        {
            _parameters = parameters;
            _resultFactory = parameters.ResultFactory;
            _sector = parameters.Sector;            
            _sectorDiff = parameters.SectorDiff;            
            // The diff sector wins when present, so current values show the changed flight;
            // SectorId below and UseMarketingCarrierInfo both read _sectorBest and must stay after
            // this line.
            _sectorBest = _sectorDiff ?? _sector;
            WeatherForecast = parameters.WeatherForecasts;
            IsSharingEnabled = parameters.CanShare;
            OwnerType = parameters.OwnerType;
            SectorId = _sectorBest.SectorId;            
            _orderManager = parameters.OrderManager;
            OrderId = parameters.OrderId;
            SharedOrderKey = parameters.SharedOrderKey;
            _updateManager = parameters.UpdateManager;
            LegNumber = parameters.LegNumber;
            _sharedTripManager = parameters.SharedTripManager;
            IsOutdatedLabelShown = parameters.IsOutdated;
            SectorIndex = parameters.SectorIndex;
            // Reads _sectorBest, so it cannot move above the line that sets it.
            _useMarketingInfo = UseMarketingCarrierInfo();
            _airlineFeedbackManager = parameters.AirlineFeedbackManager;
            _contentManager = parameters.ContentManager;

            _order = parameters.Order;
            _sharedTrip = parameters.SharedTrip;

            if (_sectorBest.State.StatusDetails.MostPriorityStatus.IsOneOf(FlightStatusTypeEnum.DelayAdvance))
            {
                AnalyticsEventGotItClicked = GlobalConstants.AnalyticsEvents.ScheduleChangePanelFlightDetailsDelayAdvanceGotItClicked;
            }

            // Muting exists only for shared trips, so _sharedTrip is read only for foreign owners.
            if (OwnerType == OwnerTypeEnum.Foreign)
            {
                IsSharedTripMuted = _sharedTrip.IsMuted;
            }
            
            // Shown only for personal orders whose order asks for the banner; because &&
            // short-circuits, parameters.Order is not read here for other owners.
            FreeDateChange = new FreeDateChangeViewModel
            {
                Visible = OwnerType == OwnerTypeEnum.Personal && parameters.Order.ShouldDisplayBookWithConfidenceBanner
            };
            // The penalty text is worked out only when the banner will be shown.
            if(FreeDateChange.Visible)
            {
                FreeDateChange.SetChangePenaltyText(new OrderConfidenceChangePenaltyResolver(parameters.Order));
            }
        }

        #region API
        /// <summary>
        /// Refreshes the order or the shared trip from the server. If the reachability check fails,
        /// it returns without updating; the check raises its own alarm and shows no loader.
        /// Personal owners update by OrderId and foreign owners by SharedOrderKey; any other owner
        /// type does nothing. The push-notification setting is read at call time and passed along.
        /// </summary>
        public async Task ForceUpdate()
        {
            var result = await ConnectionHelper.CheckIsApiReachableWithAlarm(LoaderOption.WithoutLoader);
            if (!result) return;

            if (OwnerType == OwnerTypeEnum.Personal)
            {
	            await _updateManager.ForceUpdate(UpdateType.Order, RequestPriority.UserInitiated, true,
		            AppSettingsManager.Instance.GetSettings().IsPushNotification, OrderId).ConfigureAwait(false);
            }
            else if (OwnerType == OwnerTypeEnum.Foreign)
            {
	            await _updateManager.ForceUpdate(UpdateType.SharedTrip, RequestPriority.UserInitiated, true,
		            AppSettingsManager.Instance.GetSettings().IsPushNotification, SharedOrderKey).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// The alert shows only for upcoming, personal orders whose schedule-change status isn't
        /// approved yet.
        /// </summary>
        public bool GetIsAlertShow()
        {
            return _parameters.IsUpcomingOrder && OwnerType == OwnerTypeEnum.Personal && !GetAlertStatusModel(_sectorBest).IsApproved;
        }

        public bool GetShowDeclineButton()
        {
            return GetAlertStatusModel(_sectorBest).CanDecline;
        }

        public string GetScheduleChangeAlertMessage()
        {
            return GetAlertStatusText(_sectorBest.State.StatusDetails, _sectorBest);
        }

        /// <summary>
        /// Local-approve changes go through UpdateDiffSectorInOrder with no server refresh; any
        /// other change is acknowledged through the order manager and then reloaded, both on a
        /// background task.
        /// </summary>
        public async Task AcknowledgeScheduleChange()
        {
            if (_sectorBest.State.StatusDetails.MostPriorityStatus.IsOneOf(FlightStatusTypeEnum.LocalApprove))
            {
                await UpdateDiffSectorInOrder().ConfigureAwait(false);
            }
            else
            {
                await Task.Run(async () =>
                {
                    // Awaited first, so ForceUpdate starts only after the acknowledgement call has
                    // completed.
                    await _orderManager.AcknowledgeScheduleChange(OrderId, _sectorBest.SectorId).ConfigureAwait(false);
                    await ForceUpdate().ConfigureAwait(false);
                }).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Content-manager text, falling back to the bundled string when that text is empty.
        /// </summary>
        public string DeclineMessage => _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_DeclineScheduleChange_Scr).NotEmpty(AppStrings.TtipDetails_OrderChangesAlert_DeclinePopup_Message);

        /// <summary>
        /// Empty for non-foreign owners; otherwise it names the action that would flip the current
        /// mute state.
        /// </summary>
        public string MutingNotificationMenuItemTitle
        {
            get
            {
                if (OwnerType == OwnerTypeEnum.Foreign)
                {
                    if (IsSharedTripMuted)
                    {
                        return AppStrings.SharedTripDetails_UnmuteNotifications_MenuItem_Title;
                    }
                    else
                    {
                        return AppStrings.SharedTripDetails_MuteNotifications_MenuItem_Title;
                    }
                }

                return string.Empty;
            }
        }

        public void SharedTripToggleMuteNotification()
        {            
            // ToggleMuting returns the new state, which becomes the local flag that drives the
            // menu title.
            IsSharedTripMuted = _sharedTripManager.ToggleMuting(OrderId);
            // The screen makes its pages anew from its shared trip on each refresh, so that keeps
            // the new state too.
            _sharedTrip.IsMuted = IsSharedTripMuted;
        }

        /// <summary>
        /// Non-foreign owners get false without any call; otherwise the manager's remove result is
        /// returned from a background task.
        /// </summary>
        public async Task<bool> RemoveShared()
        {
            if (OwnerType != OwnerTypeEnum.Foreign)
                return false;

            var result = await Task.Run(async () =>
            {
                bool isRemoved = await _sharedTripManager.Remove(OrderId, RequestPriority.UserInitiated);
                return isRemoved;

            }).ConfigureAwait(false);

            return result;
        }

        public string SurveyId { get; set; }
        /// <summary>
        /// True once the plane has landed, that is TimeAfterLanding is zero or more, on a last
        /// sector or on a sector followed by an airport change.
        /// </summary>
        public bool IsPostFlight => (!_sectorBest.IsNotLastSector || _sectorBest.IsAirportChangeRequired) &&
                                    _sectorBest.TimeAfterLanding >= TimeSpan.Zero;

        /// <summary>
        /// Empty for non-personal owners and for unknown actions. For the experience and photo
        /// actions, the title depends on whether feedback already exists for this order and sector.
        /// </summary>
        public string GetReviewButtonTitle()
        {
	        if (OwnerType != OwnerTypeEnum.Personal)
			{
				return string.Empty;
			}

		    switch (GetReviewAction())
	        {
                case ReviewActionEnum.GoToExperience:
                case ReviewActionEnum.GoToUploadPhotoScreen:
			        return _airlineFeedbackManager.HasFeedback(OrderId, SectorId)
				        ? AppStrings.FlightDetails_ReviewButton_Name_During2Weeks
				        : AppStrings.FlightDetails_ReviewButton_Name_BeforeDeparture;

                case ReviewActionEnum.ShowReminder:
                case ReviewActionEnum.GoToIntro:
			        return AppStrings.FlightDetails_ReviewButton_Name_BeforeDeparture;

                case ReviewActionEnum.EditingDisabled:
			        return AppStrings.FlightDetails_ReviewButton_Name_After2Weeks;

                default:
			        return string.Empty;
	        }
        }

        /// <summary>
        /// Keyed by SectorId, which SetData takes from _sectorBest, so it follows the diff sector
        /// when there is one.
        /// </summary>
        public ReviewActionEnum GetReviewAction()
        {
            return _airlineFeedbackManager.GetReviewAction(OrderId, SectorId);
        }

        public string GetArReminderText()
        {
            return _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_AirReview_Reminder_Screen)
                  .NotEmpty(AppStrings.FlightDetails_Mobile_AirReview_Reminder_Screen);
        }
        public StatusViewModel GetSubStatus()
        {
            return GetSubStatusModel(_sectorBest);
        }

        public StatusViewModel GetMainStatus()
        {
            return GetMainStatusModel(_sectorBest);
        }

        public bool IsFlightLanded()
        {
            return _sectorBest.ActualStatuses.IsOneOf(FlightStatusTypeEnum.FlightLanded);
        }

        public bool IsFlightInProgress()
        {
            // Passes EnRoute and EnRouteEst to IsOneOf as one combined flag value.
            return _sectorBest.ActualStatuses.IsOneOf(FlightStatusTypeEnum.EnRoute | FlightStatusTypeEnum.EnRouteEst);
        }

        public bool IsCancelled()
        {
            return  FlightStatusTypeEnum.FlightCanceled.IsOneOf(_sectorBest.ActualStatuses);
        }

        public bool IsScheduleChange()
        {
            return  FlightStatusTypeEnum.ScheduleChange.IsOneOf(_sectorBest.State.StatusDetails.MostPriorityStatus);
        }

        public bool IsAirportChanged()
        {
            return _sectorBest.IsAirportChangeRequired;
        }

        public string GetRouteTitle()
        {
            return _sectorBest.RouteTitleShort;
        }

        public bool IsOrderShared()
        {
            return OwnerType == OwnerTypeEnum.Foreign;
        }

        public bool IsDepartureChangesNotApproved()
        {
            return FlightStatusTypeEnum.DepartureChanges.IsOneOf(_sectorBest.State.StatusDetails.PendingChanges);
        }

        public bool IsArrivalChangesNotApproved()
        {
            return FlightStatusTypeEnum.ArrivalChanges.IsOneOf(_sectorBest.State.StatusDetails.PendingChanges);
        }

        public bool IsLocalChangesNotApproved()
        {
            return FlightStatusTypeEnum.LocalApprove.IsOneOf(_sectorBest.State.StatusDetails.PendingChanges);
        }

        #region Flight status

        public int PercentOfProgress()
        {
	        return _sectorBest.PercentOfProgress;
        }
        
        /// <summary>
        /// Scheduled with no sub status and a departure inside the on-time window (positive and
        /// under FlightOnTimeStatusPeriod) gives a green on-time status. Scheduled with a sub
        /// status gives null, so callers must handle the case of no model. Scheduled outside the
        /// window, and every other main status, fall through to GetMainStatusModel.
        /// </summary>
        public StatusViewModel GetFlightStatusModel()
        {
            var statusDetails = _sectorBest.State.StatusDetails;
            if (statusDetails.MainStatus.Is(FlightStatusTypeEnum.Scheduled))
            {
                if (statusDetails.SubStatus.IsNone())
                {
                    var departureIn = _sectorBest.DepartureIn;
                    if (departureIn < GlobalConstants.FlightSpecific.FlightOnTimeStatusPeriod && departureIn > TimeSpan.Zero)
                    {
                        return new StatusViewModel()
                        {
                            IsApproved = true,
                            StatusHexColor = GlobalConstants.Color.Green,
                            StatusText = AppStrings.FlightWidget_OnTimeTxt_Title
                        };
                    }
                }
                else
                {
                    return null;
                }
            }

            return GetMainStatusModel(_sectorBest);
        }

        public StatusViewModel GetFlightDetailedStatusModel()
        {
            return GetSubStatusModel(_sectorBest);
        }

        public IResultModel<string> GetCarrierImageFileName()
        {
	        var result = _resultFactory.GetModel<string>();
	        // The file name is "c" plus the carrier id: id XY gives cXY. The marketing id is used
	        // when _useMarketingInfo is set.
	        result.CurrentValue = _useMarketingInfo ? $"c{_sectorBest.MarketingCarrierId}" : $"c{_sectorBest.OperatingCarrierId}";
	        return result;
        }

        public IResultModel<string> GetFlightNumber()
        {
            var result = _resultFactory.GetModel<string>();
            result.CurrentValue = _sectorBest.FlightNumber;
            return result;
        }

        /// <summary>
        /// Marketing name when _useMarketingInfo is set. Otherwise the operating name alone if
        /// there is no operating flight number, or with the id and number added: carrier Air, id
        /// XY, number 123 gives "Air (XY 123)".
        /// </summary>
        public IResultModel<string> GetOperatingName()
        {
	        var result = _resultFactory.GetModel<string>();

	        if (_useMarketingInfo)
	        {
		        result.CurrentValue = _sectorBest.MarketingCarrier;
	        }
	        else if (string.IsNullOrEmpty(_sectorBest.OperatingFlightNumber))
	        {
		        result.CurrentValue = _sectorBest.OperatingCarrier;
	        }
	        else
	        {
				result.CurrentValue = _sectorBest.OperatingCarrier + " (" + _sectorBest.OperatingCarrierId + " " + _sectorBest.OperatingFlightNumber + ")";
	        }

	        return result;
        }

        /// <summary>
        /// Marketing data wins when the operating id or name is missing, when both ids match, or
        /// when the operating id is all digits. Marketing XY with operating XY gives true;
        /// marketing XY with operating ZZ and a name gives false.
        /// </summary>
        private bool UseMarketingCarrierInfo()
        {
	        return string.IsNullOrEmpty(_sectorBest.OperatingCarrierId) ||
				string.IsNullOrEmpty(_sectorBest.OperatingCarrier) ||
		        _sectorBest.MarketingCarrierId.Equals(_sectorBest.OperatingCarrierId) ||
		        _sectorBest.OperatingCarrierId.IsConsistsOfDigits();
        }

        public IResultModel<string> GetAircraftType()
        {
	        var result = _resultFactory.GetModel<string>();
	        // A missing aircraft type shows "-".
	        result.CurrentValue = _sectorBest.AircraftType.NotEmpty("-");
	        return result;
        }

        public string CabinType => _sectorBest.CabinTypeString;

        /// <summary>
        /// Red only while an arrival delay is pending; otherwise green.
        /// </summary>
        public string GetFlightProgressColor()
        {
            if (!_sectorBest.State.StatusDetails.PendingChanges.Contains(FlightStatusTypeEnum.ArrivalDelay))
                return GlobalConstants.Color.Green;
            return GlobalConstants.Color.Red;
        }

        /// <summary>
        /// Under 24 hours, and at least one minute, shows hours. Otherwise the days are rounded
        /// with Math.Round's default to-even rule: 36 h is 1.5 days, which rounds to 2 and takes
        /// the plural text; 30 h is 1.25 days, which rounds to 1 and takes the singular text. Under
        /// one minute, including a departure already past, shows the "now" label.
        /// </summary>
        public string DepartureInTitle()
        {
            var departureIn = _sectorBest.DepartureIn;
            string template = AppStrings.TripWidget_DepartureInLabel.ToUpperInvariant();
            var daysDiff = Math.Round(departureIn.TotalDays);

            if (departureIn >= TimeSpan.FromMinutes(1) && departureIn < TimeSpan.FromHours(24))
            {
                // The template is already upper-cased, and the formatted result is upper-cased
                // again so that the inserted hours text matches.
                var hours = departureIn.TotalHours.GetTimeSpan().NotEmpty("-");
                return string.Format(template, hours).ToUpperInvariant();
            }

            if (daysDiff > 1)
            {
                return string.Format(template, daysDiff) + " " + AppStrings.FlightWidget_DepartureDaysTxt.ToUpperInvariant();
            }
            else if (daysDiff == 1)
            {
                return string.Format(template, daysDiff) + " " + AppStrings.FlightWidget_DepartureDayTxt.ToUpperInvariant();
            }

            return AppStrings.TripWidget_DepartureNowLabel.ToUpperInvariant();
        }

        /// <summary>
        /// Under one minute, including negative spans after landing, shows the "now" value instead
        /// of a duration.
        /// </summary>
        public string LandingIn()
        {
            var landingIn = _sectorBest.LandingIn;
            if (landingIn >= TimeSpan.FromMinutes(1))
            {
                return landingIn.GetTimeSpanString().NotEmpty("-");
            }

            return AppStrings.TripWidget_LandingInNowValue;
        }

        #region Main Sector Info

        /// <summary>
        /// Pattern for the diff getters that follow: CurrentValue always comes from _sectorBest,
        /// and OldValue is set from _sector only when both copies exist and the field differs, so a
        /// null OldValue means there is no change to show.
        /// </summary>
        public IResultModel<string> GetDepartureAirportCode()
        {
            var result = _resultFactory.GetModel<string>();
            result.CurrentValue = _sectorBest.DepartureLocation.LocationID;
            if (IsDiff() && IsDifferentValues(_sector.DepartureLocation.LocationID, _sectorDiff.DepartureLocation.LocationID))
            {
				result.OldValue = _sector.DepartureLocation.LocationID;
            }
            return result;
        }

        public IResultModel<string> GetDepartureAirport()
        {
            var result = _resultFactory.GetModel<string>();
            result.CurrentValue = _sectorBest.DepartureLocation.FullName;
	        if (IsDiff() && IsDifferentValues(_sector.DepartureLocation.FullName, _sectorDiff.DepartureLocation.FullName))
	        {
		        result.OldValue = _sector.DepartureLocation.FullName;
	        }
	        return result;
        }

        /// <summary>
        /// Compares only the date part: a departure moved from 23:30 to 00:15 the next day shows
        /// the old date, while one moved from 10:00 to 11:00 does not. A schedule change compares
        /// against DepartureDate and a pending departure change against DepartureDateBest. When
        /// _sector is null, dep comes from the same sector as _sectorBest, so only a
        /// DepartureDateBest that differs from DepartureDate can set OldValue.
        /// </summary>
        public IResultModel<string> GetDepartureDate()
        {
			var result = _resultFactory.GetModel<string>();
			result.CurrentValue = _sectorBest.DepartureDateBest.LocalizedDate();

	        var dep = (_sector ?? _sectorDiff).DepartureDate.Date;

			if (IsScheduleChange())
	        {
		        if (IsDifferentValues(dep, _sectorBest.DepartureDate.Date))
		        {
			        result.OldValue = dep.LocalizedDate();
			        return result;
		        }
	        }

	        if (IsDepartureChangesNotApproved())
	        {
		        if (IsDifferentValues(dep, _sectorBest.DepartureDateBest.Date))
		        {
			        result.OldValue = dep.LocalizedDate();
			        return result;
		        }
	        }
	        return result;
        }

        /// <summary>
        /// Same rules as GetDepartureDate, but it compares full DateTime values, so any shift in
        /// time sets OldValue.
        /// </summary>
        public IResultModel<string> GetDepartureTime()
        {
			var result = _resultFactory.GetModel<string>();
			result.CurrentValue = _sectorBest.DepartureDateBest.LocalizedTime(true);

	        var dep = (_sector ?? _sectorDiff).DepartureDate;

			if (IsScheduleChange() && IsDifferentValues(dep, _sectorBest.DepartureDate))
	        {
		        result.OldValue = dep.LocalizedTime(true);
		        return result;
	        }

	        if (IsDepartureChangesNotApproved() && IsDifferentValues(dep, _sectorBest.DepartureDateBest))
	        {
		        result.OldValue = dep.LocalizedTime(true);
		        return result;
	        }
	        return result;
        }

        public IResultModel<string> GetDepartureTerminal()
        {
            var result = _resultFactory.GetModel<string>();
            // Empty values display as DefaultEmptyValue, but the comparison runs on the raw
            // values, so null against an empty string counts as a difference.
            result.CurrentValue = _sectorBest.DepartureTerminal.NotEmpty(AppStrings.DefaultEmptyValue);
			if (IsDiff() && IsDifferentValues(_sector.DepartureTerminal, _sectorDiff.DepartureTerminal))
			{
				result.OldValue = _sector.DepartureTerminal.NotEmpty(AppStrings.DefaultEmptyValue);
			}
            return result;
        }

        public IResultModel<string> GetDepartureGate()
        {
            var result = _resultFactory.GetModel<string>();
            result.CurrentValue = _sectorBest.DepartureGate.NotEmpty(AppStrings.DefaultEmptyValue);
			if (IsDiff() && IsDifferentValues(_sector.DepartureGate, _sectorDiff.DepartureGate))
			{
				result.OldValue = _sector.DepartureGate.NotEmpty(AppStrings.DefaultEmptyValue);
			}
            return result;
        }

        public IResultModel<string> GetDepartureSeats()
        {
            var result = _resultFactory.GetModel<string>();
            result.CurrentValue = _sectorBest.Seats.NotEmpty(AppStrings.DefaultEmptyValue);
			if (IsDiff() && IsDifferentValues(_sector.Seats, _sectorDiff.Seats))
			{
				result.OldValue = _sector.Seats.NotEmpty(AppStrings.DefaultEmptyValue);
			}
            return result;
        }

        /// <summary>
        /// The old location is kept when either the country or the location id differs; a change to
        /// the name alone does not count.
        /// </summary>
        public IResultModel<GeoLocationModel> GetDepartureLocation()
		{
			var result = _resultFactory.GetModel<GeoLocationModel>();
            result.CurrentValue = _sectorBest.DepartureLocation;

			if (IsDiff())
	        {
		        if (IsDifferentValues(_sector.DepartureLocation.CountryID, _sectorDiff.DepartureLocation.CountryID) ||
		            IsDifferentValues(_sector.DepartureLocation.LocationID, _sectorDiff.DepartureLocation.LocationID))
		        {
			        result.OldValue = _sector.DepartureLocation;
		        }
	        }

			return result;
		}

        public IResultModel<string> GetFlightDuration()
        {
            var result = _resultFactory.GetModel<string>();
            result.CurrentValue = _sectorBest.FlightDuration.GetTimeSpanString().NotEmpty(AppStrings.DefaultEmptyValue);
            return result;
        }

        public IResultModel<string> GetArrivalAirportCode()
        {
            var result = _resultFactory.GetModel<string>();
            result.CurrentValue = _sectorBest.ArrivalLocation.LocationID;
            // No old code is shown once a diversion has been locally approved on the diff sector.
            if (IsDiff() && IsDifferentValues(_sector.ArrivalLocation.LocationID, _sectorDiff.ArrivalLocation.LocationID) && !_sectorDiff.LocalApprovedChanges.IsOneOf(FlightStatusTypeEnum.Diverted))
            {
	            result.OldValue = _sector.ArrivalLocation.LocationID;
            }
            return result;
        }

        public IResultModel<string> GetArrivalAirport()
        {
            var result = _resultFactory.GetModel<string>();
			result.CurrentValue = _sectorBest.ArrivalLocation.FullName;
            // Needs both a different code and a different full name, and no approved diversion; a
            // renamed airport that keeps its code shows no old name.
            if (IsDiff() &&
                IsDifferentValues(_sector.ArrivalLocation.LocationID, _sectorDiff.ArrivalLocation.LocationID) &&
                IsDifferentValues(_sector.ArrivalLocation.FullName, _sectorDiff.ArrivalLocation.FullName) && !_sectorDiff.LocalApprovedChanges.IsOneOf(FlightStatusTypeEnum.Diverted))
            {
	            result.OldValue = _sector.ArrivalLocation.FullName;
            }
            return result;
        }

        public IResultModel<string> GetArrivalLocationName()
        {
            var result = _resultFactory.GetModel<string>();
	        result.CurrentValue = _sectorBest.ArrivalLocation.ShortName;
		    if (IsDiff() &&
		        IsDifferentValues(_sector.ArrivalLocation.LocationID, _sectorDiff.ArrivalLocation.LocationID) &&
		        IsDifferentValues(_sector.ArrivalLocation.ShortName, _sectorDiff.ArrivalLocation.ShortName) && !_sectorDiff.LocalApprovedChanges.IsOneOf(FlightStatusTypeEnum.Diverted))
		    {
			    result.OldValue = _sector.ArrivalLocation.ShortName;
		    }
		    return result;
        }

        public IResultModel<string> GetArrivalDate()
        {
			var result = _resultFactory.GetModel<string>();
			result.CurrentValue = _sectorBest.ArrivalDateBest.LocalizedDate();

			// Arrival counterpart of GetDepartureDate: it compares date parts only, and pending
			// arrival changes are checked against ArrivalDateBest.
			var arr = (_sector ?? _sectorDiff).ArrivalDate.Date;

			if (IsScheduleChange())
	        {
		        if (IsDifferentValues(arr, _sectorBest.ArrivalDate.Date))
		        {
			        result.OldValue = arr.LocalizedDate();
			        return result;
		        }
	        }

	        if (IsArrivalChangesNotApproved())
	        {
		        if (IsDifferentValues(arr, _sectorBest.ArrivalDateBest.Date))
		        {
			        result.OldValue = arr.LocalizedDate();
			        return result;
		        }
	        }

	        return result;
        }

        public IResultModel<string> GetArrivalTime()
        {
            var result = _resultFactory.GetModel<string>();
			result.CurrentValue = _sectorBest.ArrivalDateBest.LocalizedTime(true);

	        // Full DateTime comparison, so even a minute's shift sets OldValue, under either a
	        // schedule change or a pending arrival change.
	        DateTime arrivalDate = (_sector ?? _sectorDiff).ArrivalDate;
	        
	        if (IsScheduleChange() && IsDifferentValues(arrivalDate, _sectorBest.ArrivalDate))
	        {
		        result.OldValue = arrivalDate.LocalizedTime(true);
		        return result;
	        }

	        if (IsArrivalChangesNotApproved() && IsDifferentValues(arrivalDate, _sectorBest.ArrivalDateBest))
	        {
		        result.OldValue = arrivalDate.LocalizedTime(true);
		        return result;
	        }
	        return result;
        }

        public IResultModel<string> GetArrivalTerminal()
        {
            var result = _resultFactory.GetModel<string>();
            result.CurrentValue = _sectorBest.ArrivalTerminal.NotEmpty(AppStrings.DefaultEmptyValue);
            if (IsDiff() && IsDifferentValues(_sector.ArrivalTerminal, _sectorDiff.ArrivalTerminal))
            {
                result.OldValue = _sector.ArrivalTerminal.NotEmpty(AppStrings.DefaultEmptyValue);
            }

            return result;
        }

        public IResultModel<string> GetArrivalGate()
        {
            var result = _resultFactory.GetModel<string>();
            result.CurrentValue = _sectorBest.ArrivalGate.NotEmpty(AppStrings.DefaultEmptyValue);
	        if (IsDiff() && IsDifferentValues(_sector.ArrivalGate, _sectorDiff.ArrivalGate))
	        {
		        result.OldValue = _sector.ArrivalGate.NotEmpty(AppStrings.DefaultEmptyValue);
	        }

	        return result;
        }

        /// <summary>
        /// Returns an empty model when there is no sector, or when the ground time (after GetSafe)
        /// is zero or negative; 1.5 hours becomes a 1 h 30 min span before formatting.
        /// </summary>
        public IResultModel<string> GetLayoverTime()
        {
            var result = _resultFactory.GetModel<string>();

	        if (_sectorBest == null)
		        return result;

	        var orderGround = _sectorBest.GroundDurationHours.GetSafe();
	        if (orderGround <= 0)
		        return result;

	        result.CurrentValue = TimeSpan.FromHours(orderGround).GetTimeSpanString().NotEmpty(AppStrings.DefaultEmptyValue);
	        return result;
        }

        public IResultModel<string> GetArrivalBaggageCarousel()
        {
            var result = _resultFactory.GetModel<string>();
            result.CurrentValue = _sectorBest.Baggage.NotEmpty(AppStrings.DefaultEmptyValue);
	        if (IsDiff() && IsDifferentValues(_sector.Baggage, _sectorDiff.Baggage))
	        {
		        result.OldValue = _sector.Baggage.NotEmpty(AppStrings.DefaultEmptyValue);
	        }

	        return result;
        }

        public IResultModel<GeoLocationModel> GetArrivalLocation()
        {
            var result = _resultFactory.GetModel<GeoLocationModel>();
            result.CurrentValue = _sectorBest.ArrivalLocation;

	        if (IsDiff())
	        {
		        if (IsDifferentValues(_sector.ArrivalLocation.CountryID, _sectorDiff.ArrivalLocation.CountryID) ||
		            IsDifferentValues(_sector.ArrivalLocation.LocationID, _sectorDiff.ArrivalLocation.LocationID))
		        {
			        result.OldValue = _sector.ArrivalLocation;
		        }
	        }

	        return result;
		}

        /// <summary>
        /// Null for non-personal owners; no baggage lookup is made for shared trips.
        /// </summary>
        public BaggageInfo GetBaggageInfo()
        {
            return OwnerType == OwnerTypeEnum.Personal
                ? _orderManager.GetBaggageInfo(_order, SectorId)
                : null;
        }

        /// <summary>
        /// Both copies are needed; with only one, no getter produces an old value.
        /// </summary>
        private bool IsDiff()
        {
            return _sectorDiff != null && _sector != null;
        }

        /// <summary>
        /// Null-aware comparison: two nulls are equal, and one null is different, so ("A1", null)
        /// gives true. Other values use Equals, so strings compare by content and DateTime by
        /// ticks.
        /// </summary>
        private bool IsDifferentValues<T>(T firstValue, T secondValue)
        {
            if (firstValue == null && secondValue == null)
                return false;

            if (firstValue == null || secondValue == null)
                return true;

            return !firstValue.Equals(secondValue);
        }
        /// <summary>
        /// Runs on a background task. It records the most priority status with the order manager,
        /// then ORs that status into LocalApprovedChanges on the in-memory sectors, so later checks
        /// such as the Diverted tests in the arrival getters see it at once. The diff sector is
        /// updated only when both copies exist.
        /// </summary>
        private Task UpdateDiffSectorInOrder()
        {
            return Task.Run(() =>
            {
                var mostPriorityFlightStatus = _sectorBest.State.StatusDetails.MostPriorityStatus;
                _orderManager.ApproveLocalChange(OrderId, SectorId, mostPriorityFlightStatus);
                if (_sector != null)
                {
                    _sector.LocalApprovedChanges |= mostPriorityFlightStatus;
                }
                if (IsDiff())
                {
                    _sectorDiff.LocalApprovedChanges |= mostPriorityFlightStatus;
                }
            });
        }
        #endregion
        #endregion
        #endregion
    }
}
