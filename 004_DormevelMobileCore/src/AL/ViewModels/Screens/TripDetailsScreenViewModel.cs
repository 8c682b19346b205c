/*
 * Backs a trip details screen for either a personal order or a shared trip, chosen by the owner
 * type passed to Init. Init loads the order or shared trip into properties such as AirItinerary,
 * OrderId and ActiveSectorVirtualId, then subscribes to the matching pair of update events on the
 * EventHub. The event handlers ignore other ids, reload the data and raise UpdateOrderStarted or
 * UpdateOrderFinished for the view. The Get* methods format itinerary, leg and sector values for
 * display, mostly falling back to AppStrings.DefaultEmptyValue. GetAlertModel builds the
 * schedule-change alert text, flags and route links from the sectors not yet approved, while the
 * acknowledgement methods send approvals and then refresh. Most members read state that only Init
 * sets, and Dispose removes the hub subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using BRIRIBEX.Cms.CmsDBClient.HelperObjects;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.SharedTrip;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Models.AcknowledgementPanel;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.ScheduleChangeRebooking;
using Dormevel.Mobile.Core.AL.Screens.Models;
using Dormevel.Mobile.Core.AL.Settings.Managers;
using Dormevel.Mobile.Core.AL.WebView;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extension;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.BL.Data.Models.Waiver;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.ScheduleChangeRebooking;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    /// <summary>
    /// Implements four subscriber interfaces, but SubscribeToUpdateEvents registers only the pair
    /// that matches OwnerType, so only two of the HandleEvent overloads are ever reached for a
    /// given instance.
    /// </summary>
    public class TripDetailsScreenViewModel : BaseItineraryScreenViewModel,
        ISubscriber<OrderUpdateStartedEventArgs>,
        ISubscriber<OrderUpdateFinishedEventArgs>,
        ISubscriber<SharedTripUpdateStartedEventArgs>,
        ISubscriber<SharedTripUpdateFinishedEventArgs>
    {
        #region Dependencies

        private readonly IOrderManager _orderManager;
        private readonly ISharedTripManager _sharedTripManager;
        private readonly IUpdateManager _updateManager;
        private readonly IContentManager _contentManager;
        private readonly IScheduleChangeRebookingWizard _rebookingWizard;
        private readonly IAnalyticsTracker _analyticsTracker;

        #endregion

        #region Data

        /// <summary>
        /// Assigned only by LoadPersonalOrderData and stays null for shared trips, which is why
        /// members that read it, such as GetCanCancelOrder, GetBaggageInfo and ViewAppeared, check
        /// for the personal owner type first. It can be non-null while its Air section is null,
        /// because the Air check runs after the assignment.
        /// </summary>
        private OrderViewModel _order;

        #endregion

        private WaiverHelper _waiverHelper;

        /// <summary>
        /// Created on first access and then reused for the lifetime of this view model.
        /// </summary>
        private WaiverHelper WaiverHelper
        {
            get
            {
                return _waiverHelper ?? (_waiverHelper = new WaiverHelper());
            }
        }

        #region Events handling

        public event EventHandler UpdateOrderStarted;
        public event EventHandler UpdateOrderFinished;

        public string Id { get; private set; }
        public string OrderId { get; private set; }

        public string OrderStatus { get; private set; }

        public OwnerTypeEnum OwnerType { get; private set; }
        public OrderAirItineraryViewModel AirItinerary { get; private set; }

        /// <summary>
        /// Computed again on every read from the current _order, so it follows reloads. It is
        /// always false for shared trips.
        /// </summary>
        public bool IsCanCancel
        {
            get
            {
                return GetCanCancelOrder();
            }
        }

        public bool IsSharedTrip
        {
            get { return OwnerType.Equals(OwnerTypeEnum.Foreign); }
        }

        public string BusyMessage { get; protected set; }

        /// <summary>
        /// Written as a side effect of IsSelectedBaggageInfoNeeded and read by
        /// TrackTripDetailsOpened. The view must call the former first, or the analytics event
        /// reports "no".
        /// </summary>
        private bool _analyticsSelectedBaggageInfoNeeded;
        
        public bool IsSharingEnabled { get; private set; }

        /// <summary>
        /// Inserts OrderId into the site URL template. While OrderId is still null, string.Format
        /// fills the placeholder with an empty string.
        /// </summary>
        public string SelectedBaggageInfoLink
        {
            get
            {
                return string.Format(
                    GlobalConstants.WebSite.OrderBaggageDetails,
                    OrderId);
            }
        }

        public ChangeTripDatesViewModel ChangeDatesModel { get; private set; }

        public EntryRulesBannerViewModel EntryRulesBanner { get; private set; }

        public string ManageTripCaption
        {
            get
            {
                return AppStrings.TripDetails_ManageTripCaption;
            }
        }

        public string ManageTripButtonTitle
        {
            get
            {
                return AppStrings.TripDetails_ManageTripButtonTitle;
            }
        }

        public string CancelOptionTitle
        {
            get
            {
                return AppStrings.TripDetails_OrderCancelTxt_Title;
            }
        }

        public string TripAssistanceOptionTitle
        {
            get
            {
                return AppStrings.TripDetails_GetAssistance_Btn_Title;
            }
        }

        public string ShareOptionTitle
        {
            get
            {
                return AppStrings.ShareScreen_Trip_Header_Title;
            }
        }

        /// <summary>
        /// Matched against each sector's SectorVirtualId in GetIsFlightActive. For an inactive
        /// personal order it is empty, so no sector with a real virtual id is marked active.
        /// </summary>
        public string ActiveSectorVirtualId { get; private set; }
        public bool IsOutdatedLabelShown { get; private set; }
        public string OutdatedLabelMessageValue { get; set; }
        public bool IsSharedTripMuted { get; set; }

        /// <summary>
        /// Returns an empty title for personal trips. For shared trips the wording depends on
        /// IsSharedTripMuted, which SharedTripToggleMuteNotification refreshes.
        /// </summary>
        public string MutingNotificationMenuItemTitle
        {
            get
            {
                return this.OwnerType == OwnerTypeEnum.Foreign 
                    ? (this.IsSharedTripMuted 
                        ? AppStrings.SharedTripDetails_UnmuteNotifications_MenuItem_Title 
                        : AppStrings.SharedTripDetails_MuteNotifications_MenuItem_Title)
                    : string.Empty;
            }
        }

        public TripDetailsScreenViewModel(
            IOrderManager orderManager,
            ISharedTripManager sharedTripManager,
            IUpdateManager updateManager,
            IContentManager contentManager,
            IScheduleChangeRebookingWizard rebookingWizard,
            IAnalyticsTracker analyticsTracker)
        {
            _orderManager = orderManager;
            _sharedTripManager = sharedTripManager;
            _updateManager = updateManager;
            _contentManager = contentManager;
            _rebookingWizard = rebookingWizard;
            _analyticsTracker = analyticsTracker;
        }

        /// <summary>
        /// Runs each time the view appears, not only once. For personal orders the rebooking wizard
        /// decides from the loaded order whether to open the itinerary disruption screen, and it
        /// passes the order id so that screen can find the same order.
        /// </summary>
        public override void ViewAppeared()
        {
            base.ViewAppeared();

            if (OwnerType == OwnerTypeEnum.Personal 
                && _rebookingWizard.ShouldShowRebookingDialog(_order))
            {
                Navigator.NavigateTo(new SingleScreen(
                    typeof(ItineraryDisruptionViewModel),
                    new ScheduleChangeRebookingNavigationParamenter(){OrderId = _order.OrderId}));
            }
        }
        
        /// <summary>
        /// Text and colour come from the overrides below, which choose between main and sub status.
        /// The approval flag and decline option are both judged against MostPriorityStatus.
        /// </summary>
        public override StatusViewModel GetMainStatusModel(OrderAirItinerarySectorViewModel flight)
        {
            StatusDetailModel statusDetails = flight.State.StatusDetails;
            return new StatusViewModel
            {
                StatusText = GetMainStatusText(statusDetails, flight),
                StatusHexColor = GetMainStatusColor(statusDetails),
                IsApproved = statusDetails.IsChangeApproved(statusDetails.MostPriorityStatus),
                CanDecline = GetCanDecline(statusDetails.MostPriorityStatus)
            };
        }

        /// <summary>
        /// Uses the main status text when the highest-priority status is the main status, and the
        /// sub-status text otherwise. The label therefore always describes whichever status ranks
        /// highest for the sector.
        /// </summary>
        public override string GetMainStatusText(StatusDetailModel statusDetails, OrderAirItinerarySectorViewModel flight)
        {
            return statusDetails.MostPriorityStatus.Is(statusDetails.MainStatus) ?
                base.GetMainStatusText(statusDetails, flight) : base.GetSubStatusText(statusDetails, flight);
        }

        /// <summary>
        /// Colour follows the same main-or-sub choice as GetMainStatusText, so the text and its
        /// colour always describe the same status.
        /// </summary>
        public override string GetMainStatusColor(StatusDetailModel statusDetails)
        {
            return statusDetails.MostPriorityStatus.Is(statusDetails.MainStatus) ?
                base.GetMainStatusColor(statusDetails) : base.GetSubStatusColor(statusDetails);
        }

        /// <summary>
        /// The order of steps matters. Id and OwnerType must be set before LoadData and the
        /// subscription use them, and IsCanCancel reads _order, which LoadData has just filled.
        /// Waiver info is offered only for orders that can be cancelled.
        /// </summary>
        public void Init(string id, OwnerTypeEnum ownerType)
        {
            Id = id;
            OwnerType = ownerType;
            LoadData(Id, OwnerType);
            SubscribeToUpdateEvents(OwnerType);

            if (IsCanCancel)
            {
                WaiverHelper.TryShowWaiverInfo(_order);
            }
        }

        /// <summary>
        /// Returns without updating when the API is unreachable, after the reachability helper has
        /// shown its alarm. The refreshed data does not come back through this task. It arrives
        /// through the matching "finished" HandleEvent overload, which reloads and raises
        /// UpdateOrderFinished.
        /// </summary>
        public async Task UpdateOrder(LoaderOption option = LoaderOption.WithoutLoader)
        {
            var apiReachable = await ConnectionHelper.CheckIsApiReachableWithAlarm(option);
            if (!apiReachable)
            {
                return;
            }

            switch (OwnerType)
            {
                case OwnerTypeEnum.Personal:
                    // Because of ConfigureAwait(false), anything a caller does after awaiting this
                    // method may run off the UI thread.
                    await _updateManager
                        .ForceUpdate(
                            UpdateType.Order,
                            RequestPriority.UserInitiated,
                            true,
                            AppSettingsManager.Instance.GetSettings().IsPushNotification,
                            Id)
                        .ConfigureAwait(false);
                    break;
                case OwnerTypeEnum.Foreign:
                    // Same request as the personal case but with UpdateType.SharedTrip. Id here is
                    // the shared-trip key that Init received.
                    await _updateManager
                        .ForceUpdate(
                            UpdateType.SharedTrip,
                            RequestPriority.UserInitiated,
                            true,
                            AppSettingsManager.Instance.GetSettings().IsPushNotification,
                            Id)
                        .ConfigureAwait(false);
                    break;
            }
        }

        public void SharedTripToggleMuteNotification()
        {
            // Stores the state returned by the manager rather than flipping the local flag, so the
            // menu title reflects what the manager reports after the toggle.
            this.IsSharedTripMuted = this._sharedTripManager.ToggleMuting(Id);
        }

        /// <summary>
        /// Returns false when the API is unreachable or the trip is personal. Otherwise it returns
        /// the manager's removal result, computed on a thread-pool task.
        /// </summary>
        public async Task<bool> RemoveShared()
        {
            var apiReachable = await ConnectionHelper.CheckIsApiReachableWithAlarm();

            if (!apiReachable)
            {
                return false;
            }

            // The progress bar is shown before the owner-type switch, so it also appears for the
            // personal case that returns false.
            AlertHelper.Loader.ShowProgressBarIfExist();
            switch (OwnerType)
            {
                case OwnerTypeEnum.Foreign:
                    return await Task.Run(async () =>
                        {
                            return await _sharedTripManager
                                .Remove(Id, RequestPriority.UserInitiated)
                                .ConfigureAwait(false);
                        }).ConfigureAwait(false);
                default:
                    return false;
            }
        }

        public bool IsSelectedBaggageInfoNeeded(List<TripBaggageInfo> baggageInfo)
        {
            // A null list or a shared trip returns false and leaves the analytics flag at whatever
            // value an earlier call set.
            if (baggageInfo == null || IsSharedTrip)
                return false;
            
            // True when at least one baggage entry offers paid baggage info. An empty list gives
            // false.
            _analyticsSelectedBaggageInfoNeeded = baggageInfo.Any(b => b.IsPaidBaggageInfoAvailable);
            return _analyticsSelectedBaggageInfoNeeded;
        }
        
        public async Task OnSelectedBaggageLinkClicked()
        {
                // LoaderOption.StartAndStop shows and hides a loader around the reachability
                // check. If the API is unreachable, nothing is opened or tracked.
                bool apiReachable = await ConnectionHelper.CheckIsApiReachableWithAlarm(LoaderOption.StartAndStop);
                if (!apiReachable)
                {
                    return;
                }
                
                // Opens the order's baggage page with the top bar forced visible and no
                // confirmation on back. The analytics event is sent only after the launch call.
                var urlWebViewArguments = new UrlWebViewArguments(SelectedBaggageInfoLink)
                {
                    ForceShowingTopBar = true,
                    ConfirmBackAction = false
                };

                IoCContainer.Resolve<IWebViewLauncher>().LaunchWebView(urlWebViewArguments);
                _analyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.MyTrips_SelectedBagsLink_Open);
        }

        public void TrackTripDetailsOpened()
        {
            // Sends the order id and a yes or no value taken from the flag that
            // IsSelectedBaggageInfoNeeded last stored.
            _analyticsTracker.TrackEvent(
                GlobalConstants.AnalyticsEvents.MyTrips_TripDetails,
                new Dictionary<string, string>
                {
                    {GlobalConstants.AnalyticsEvents.MyTrips_OrderIdParam, OrderId},
                    {
                        GlobalConstants.AnalyticsEvents.MyTrips_SelectedBaggageLinkPresent,
                        _analyticsSelectedBaggageInfoNeeded
                            ? GlobalConstants.AnalyticsCommonValues.YesNo.yes.ToString()
                            : GlobalConstants.AnalyticsCommonValues.YesNo.no.ToString()
                    },
                });
        }

        public bool GetIsFlightActive(OrderAirItinerarySectorViewModel sector)
        {
            return sector.SectorVirtualId == ActiveSectorVirtualId;
        }

        public bool GetIsAirportChangeForSectorRequired(OrderAirItinerarySectorViewModel sector)
        {
            return sector.IsAirportChangeRequired;
        }

        public bool GetIsSectorLayoverAvailable(OrderAirItinerarySectorViewModel sectorViewModel)
        {
            // A zero duration means the sector has no layover. This check has no exception
            // handling, unlike GetSectorLayoverTime, which wraps the same helper call.
            var timeSpan = AirItineraryExtensions.TryGetLayoverDurationForSector(sectorViewModel);
            if (timeSpan == TimeSpan.Zero)
            {
                return false;
            }

            return true;
        }

        public string GetOrderTitle()
        {
            return this.AirItinerary.ItineraryRouteTitle;
        }

        public string GetOrderStatus()
        {
            // OrderStatus is passed to NotEmpty with DefaultEmptyValue as the fallback, so missing
            // text is shown as the default placeholder.
            return OrderStatus.NotEmpty(AppStrings.DefaultEmptyValue);
        }

        public string GetOrderId()
        {
            return OrderId.NotEmpty(AppStrings.DefaultEmptyValue);
        }

        public string GetOrderAirlineRecordLocator()
        {
            // Joins the locators with ", ", for example ["AAA111", "BBB222"] becomes "AAA111,
            // BBB222". A null array becomes an empty join, which is then handed to NotEmpty with
            // the default value.
            return string.Join(", ", this.AirItinerary.AirlineRecordLocatorsArray ?? new string[0]).NotEmpty(AppStrings.DefaultEmptyValue);
        }
        public string[] GetOrderAirlineRecordLocatorsArray()
        {
            return this.AirItinerary.AirlineRecordLocatorsArray ?? new string[0];
        }

        /// <summary>
        /// Returns the itinerary's array as it is, without a null fallback. AirItinerary itself
        /// must already be loaded.
        /// </summary>
        public OrderAirItineraryPassengerViewModel[] GetPassengers()
        {
            return this.AirItinerary.Passengers;
        }

        public string GetPassengerName(OrderAirItineraryPassengerViewModel passengerViewModel)
        {
            // A null passenger is shown as the default placeholder instead of throwing.
            if (passengerViewModel == null)
            {
                return AppStrings.DefaultEmptyValue;
            }
            return passengerViewModel.FullName;
        }

        public IEnumerable<OrderAirItineraryLegViewModel> GetLegs()
        {
            return this.AirItinerary.Legs;
        }

        public string GetLegDepartureCode(OrderAirItineraryLegViewModel legViewModel)
        {
            // A null leg, a null departure location or a null location id all lead to the
            // placeholder. The null-conditional keeps a missing location from throwing.
            if (legViewModel == null ||
                legViewModel.DepartureLocation?.LocationID == null)
            {
                return AppStrings.DefaultEmptyValue;
            }
            return legViewModel.DepartureLocation.LocationID.NotEmpty(AppStrings.DefaultEmptyValue);
        }

        public string GetLegDepartureCity(OrderAirItineraryLegViewModel legViewModel)
        {
            if (legViewModel == null ||
                legViewModel.DepartureLocation?.ShortName == null)
            {
                return AppStrings.DefaultEmptyValue;
            }
            // Uppercases before applying the fallback, so an empty name gives the placeholder
            // unchanged. GetLegArrivalCity uppercases after the fallback instead.
            return legViewModel.DepartureLocation.ShortName.ToUpper().NotEmpty(AppStrings.DefaultEmptyValue);
        }

        public string GetLegDepartureDate(OrderAirItineraryLegViewModel legViewModel)
        {
            // Has no null guard, so the leg must not be null. DepartureDateBest is formatted with
            // the local date-time extension.
            return legViewModel.DepartureDateBest.LocalizedDateTime();
        }

        public string GetLegArrivalCode(OrderAirItineraryLegViewModel legViewModel)
        {
            // Uses the same null handling as GetLegDepartureCode, applied to the arrival location.
            if (legViewModel == null ||
                legViewModel.ArrivalLocation?.LocationID == null)
            {
                return AppStrings.DefaultEmptyValue;
            }

            return legViewModel.ArrivalLocation.LocationID.NotEmpty(AppStrings.DefaultEmptyValue);
        }

        public string GetLegArrivalCity(OrderAirItineraryLegViewModel legViewModel)
        {
            if (legViewModel == null ||
                legViewModel.ArrivalLocation?.ShortName == null)
            {
                return AppStrings.DefaultEmptyValue;
            }

            // Here the fallback is applied first and then uppercased, so the placeholder itself is
            // also shown in upper case.
            return legViewModel.ArrivalLocation.ShortName.NotEmpty(AppStrings.DefaultEmptyValue).ToUpper();
        }

        public string GetLegArrivalDate(OrderAirItineraryLegViewModel legViewModel)
        {
            // Like GetLegDepartureDate, this requires a non-null leg.
            return legViewModel.ArrivalDateBest.LocalizedDateTime();
        }

        public string GetLegTravelTime(OrderAirItineraryLegViewModel legViewModel)
        {
            // Formats the leg's best-known travel duration. The leg must not be null.
            return legViewModel.TravelDurationBest.GetTimeSpanString();
        }

        public IEnumerable<OrderAirItinerarySectorViewModel> GetSectors(OrderAirItineraryLegViewModel legViewModel)
        {
            return legViewModel.Sectors;
        }

        public string GetSectorTitle(OrderAirItinerarySectorViewModel sectorViewModel)
        {
            return sectorViewModel.RouteTitle.NotEmpty(AppStrings.DefaultEmptyValue);
        }

        public string GetSectorFlightNumber(OrderAirItinerarySectorViewModel sectorViewModel)
        {
            return sectorViewModel.FlightNumber.NotEmpty(AppStrings.DefaultEmptyValue);
        }

        public string GetSectorDurationTime(OrderAirItinerarySectorViewModel sectorViewModel)
        {
            // The sector's flight duration is reduced to total hours, formatted by the GetTimeSpan
            // extension, then given the placeholder fallback.
            return sectorViewModel.FlightDuration.TotalHours.GetTimeSpan().NotEmpty(AppStrings.DefaultEmptyValue);
        }

        public string GetSectorLayoverTime(OrderAirItinerarySectorViewModel sectorViewModel)
        {
            // Any exception from the layover helper is logged at info level and the method returns
            // an empty string, so a bad sector cannot break rendering of the list.
            try
            {
                var timeSpan = AirItineraryExtensions.TryGetLayoverDurationForSector(sectorViewModel);
                // A zero layover gives an empty string rather than a placeholder, which matches
                // GetIsSectorLayoverAvailable returning false for the same sector.
                return timeSpan == TimeSpan.Zero ? string.Empty : timeSpan.GetTimeSpanString();
            }
            catch (Exception e)
            {
                Logger.Info("GetSectorLayoverTime", e.ToString());
                return string.Empty;
            }
        }

        public TripBaggageModel GetBaggageInfo()
        {
            // Only personal orders have baggage info. Shared trips return null, so callers must
            // handle null.
            switch (OwnerType)
            {
                case OwnerTypeEnum.Personal:
                {
                    return _orderManager.GetBaggageInfo(_order);
                }
                default:
                {
                    return null;
                }
            }
        }

        public async Task OnCancelClick()
        {
            try
            {
                // The cancellation starter is resolved from the container on each click and
                // receives both the order and the owner type. Any exception is shown as the
                // generic error dialog.
                await App.IoCContainer
                    .Resolve<TripCancellationStarter>()
                    .Start(_order, OwnerType);
            }
            catch (Exception e)
            {
                ShowSomethingWentWrong(null, e);
            }
        }

        public void GetTripAssistance()
        {
            // Opens the notes list for the loaded OrderId, not for Id.
            Navigator.NavigateTo(new SingleScreen(
                typeof(OrderNoteListViewModel),
                new OrderNotesNavigationParameters(OrderId)));
        }

        #endregion

        #region Data loading

        protected void LoadData(string id, OwnerTypeEnum ownerType)
        {
            // Called from Init, from the two "finished" event handlers and from
            // LocalScheduleChangesAcknowledge. An owner type other than Personal or Foreign throws
            // ArgumentOutOfRangeException.
            switch (ownerType)
            {
                case OwnerTypeEnum.Personal:
                {
                    LoadPersonalOrderData(id);
                    break;
                }
                case OwnerTypeEnum.Foreign:
                {
                    LoadSharedOrderData(id);
                    break;
                }
                default:
                {
                    throw new ArgumentOutOfRangeException("ownerType");
                }
            }
        }

        /// <summary>
        /// A virtual hook so derived classes can change how a shared trip is marked as viewed.
        /// </summary>
        protected virtual void MarkSharedAsViewed(SharedTripViewModel sharedTrip)
        {
            _sharedTripManager.SetAsViewed(sharedTrip);
        }

        /// <summary>
        /// Raised directly by the "started" handlers without reloading. Because it is virtual,
        /// derived classes can intercept it.
        /// </summary>
        protected virtual void RaiseUpdateOrderStarted(EventArgs args)
        {
            UpdateOrderStarted?.Invoke(this, args);
        }

        protected virtual void RaiseUpdateOrderFinished(EventArgs args)
        {
            UpdateOrderFinished?.Invoke(this, args);
        }

        /// <summary>
        /// Unsubscribes only on explicit disposal, where disposing is true. A finalizer-driven call
        /// returns without touching the hub.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }
            UnsubscribeFromUpdateEvents();
        }

        private void LoadPersonalOrderData(string orderId)
        {
            // An empty id or a missing order or Air section returns early. Properties from an
            // earlier load keep their values, although _order has already been replaced.
            if (string.IsNullOrEmpty(orderId))
            {
                return;
            }

            _order = _orderManager.Get(orderId);
            if (_order?.Air == null)
            {
                return;
            }

            OrderId = _order.OrderId;
            OrderStatus = _order.GetOrderStatus();

            // This single check drives sharing, the active flight and the outdated label. For a
            // past trip, sharing is disabled, ActiveSectorVirtualId is empty and no outdated label
            // is shown even if Air.IsOutdated is true.
            var isActive = _order.IsOrderUpcomingByAir();
            IsSharingEnabled = isActive;

            ActiveSectorVirtualId = isActive ? _order.Air.GetActiveFlight() : string.Empty;
            IsOutdatedLabelShown = isActive && _order.Air.IsOutdated;

            if (IsOutdatedLabelShown)
            {
                var outdatedSector = _order.GetSectorByVirtualId(_order.Air.OutdatedSectorVirtualId);

                // If the outdated sector cannot be found, the message is formatted with an empty
                // flight number instead of failing.
                OutdatedLabelMessageValue = string.Format(AppStrings.OutdatedInfoLabel_TripDetails_Message_Value, outdatedSector == null ? string.Empty : outdatedSector.FlightNumber);
            }

            // The itinerary must be assigned before SetupEntryRulesBanner, which reads
            // AirItinerary to decide whether the trip is domestic.
            AirItinerary = _order.Air.AirItineraryBest;

            // Only the personal path builds the change-dates model, because it needs _order.
            SetChangeDatesModel();

            SetupEntryRulesBanner();
        }

        private void LoadSharedOrderData(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            // A null trip, order or Air section returns early and leaves previous values in place,
            // as in the personal path.
            var sharedTrip = _sharedTripManager.Get(key);
            if (sharedTrip?.Order?.Air == null)
            {
                return;
            }

            if (!sharedTrip.IsViewed)
            {
                // Marks the trip as viewed on the first open only. Later reloads triggered by
                // update events see IsViewed set and skip the call.
                MarkSharedAsViewed(sharedTrip);
            }

            // Unlike the personal path, the outdated label is not limited to upcoming trips. The
            // outdated sector id is read from the shared trip rather than from its Air section.
            IsOutdatedLabelShown = sharedTrip.IsOutdated;
            IsSharedTripMuted = sharedTrip.IsMuted;
            OrderId = sharedTrip.Order.OrderId;
            OrderStatus = sharedTrip.Order.GetOrderStatus();
            // As with a personal order, a shared trip without an Air section returns early above.
            AirItinerary = sharedTrip.Order.Air.AirItineraryBest;
            // Also unlike the personal path, the active flight is taken whether or not the trip is
            // upcoming.
            ActiveSectorVirtualId = sharedTrip.Order.Air.GetActiveFlight();

            if (IsOutdatedLabelShown)
            {
                var outdatedSector = sharedTrip.Order.GetSectorByVirtualId(sharedTrip.OutdatedSectorVirtualId);

                OutdatedLabelMessageValue = string.Format(AppStrings.OutdatedInfoLabel_TripDetails_Message_Value, outdatedSector == null ? string.Empty : outdatedSector.FlightNumber);
            }

            SetupEntryRulesBanner();
        }

        private void SubscribeToUpdateEvents(OwnerTypeEnum ownerType)
        {
            // Subscribes only to the event pair for this owner type. Any other owner type
            // subscribes to nothing, although LoadData would already have thrown for it.
            switch (ownerType)
            {
                case OwnerTypeEnum.Personal:
                    EventHub.Subscribe<OrderUpdateStartedEventArgs>(this);
                    EventHub.Subscribe<OrderUpdateFinishedEventArgs>(this);
                    break;
                case OwnerTypeEnum.Foreign:
                    EventHub.Subscribe<SharedTripUpdateStartedEventArgs>(this);
                    EventHub.Subscribe<SharedTripUpdateFinishedEventArgs>(this);
                    break;
            }
        }

        private void UnsubscribeFromUpdateEvents()
        {
            // Removes every subscription this instance holds, whichever pair was added.
            EventHub.Unsubscribe(this);
        }

        public void HandleEvent(OrderUpdateStartedEventArgs message)
        {
            // Compares ids without regard to case. Events for any other order are ignored.
            if (!message.OrderId.Equals(Id, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            RaiseUpdateOrderStarted(message);
        }

        public void HandleEvent(OrderUpdateFinishedEventArgs message)
        {
            if (!message.OrderId.Equals(Id, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // Reloads before raising the event, so handlers of UpdateOrderFinished read fresh
            // properties.
            LoadData(Id, OwnerTypeEnum.Personal);
            RaiseUpdateOrderFinished(message);
        }

        public void HandleEvent(SharedTripUpdateStartedEventArgs message)
        {
            // Shared-trip events carry a Key instead of an order id. It is compared with Id, which
            // holds the shared-trip key for foreign trips.
            if (!message.Key.Equals(Id, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            RaiseUpdateOrderStarted(message);
        }

        public void HandleEvent(SharedTripUpdateFinishedEventArgs message)
        {
            if (!message.Key.Equals(Id, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // Reloads with the Foreign owner type, matching the events that are only subscribed
            // for shared trips.
            LoadData(Id, OwnerTypeEnum.Foreign);
            RaiseUpdateOrderFinished(message);
        }

        private bool GetCanCancelOrder()
        {
            // Shared trips can never be cancelled from this screen. For personal trips the
            // decision comes from the order's CanCancelOrder.
            if (OwnerType != OwnerTypeEnum.Personal)
            {
                return false;
            }

            return _order.CanCancelOrder();
        }

        private void SetChangeDatesModel()
        {
            // Creates the model only on the first load. Later reloads reuse it and only refresh
            // its waiver visibility below.
            if (ChangeDatesModel == null)
            {
                var tripConfidenceViewModel = new TripConfidenceViewModel(
                    OrderId,
                    App.IoCContainer.Resolve<IWebViewLauncher>());

                this.ChangeDatesModel = new ChangeTripDatesViewModel(tripConfidenceViewModel, _order, Navigator);

                // The penalty text is set only at creation, and only when the banner should be
                // shown at that moment.
                if (_order.ShouldDisplayBookWithConfidenceBanner)
                {
                    var change = new OrderConfidenceChangePenaltyResolver(_order);
                    this.ChangeDatesModel.WaiverModel.SetChangePenaltyText(change);
                }
            }

            // Runs on every personal load, so the waiver banner visibility follows the latest
            // order data.
            this.ChangeDatesModel.WaiverModel.Visible = _order.ShouldDisplayBookWithConfidenceBanner;
        }

        private void SetupEntryRulesBanner()
        {
            // Whether the trip is international is worked out from the itinerary. This requires
            // AirItinerary to be set, which both load paths do before calling here.
            bool isInternational = !AirItinerary.IsDomesticTrip();
            
            var banner = TripDetailEntryRulesBannerViewModel.GetTripDetailsBannerModel();
            // Combines the provider's visibility with the international check. For example, a
            // provider value of true and a domestic trip give false, while false from the provider
            // stays false for any trip.
            banner.Visible &= isInternational;

            if (isInternational)
            {
                // The shared flag and itinerary id are filled in only for international trips,
                // where the banner can be visible.
                banner.IsSharedTrip = this.OwnerType == OwnerTypeEnum.Foreign;
                banner.ItineraryId = OrderId;
            }

            this.EntryRulesBanner = banner;
        }


        #endregion
        #region Schedule change acknowledgment

        /// <summary>
        /// Set by GetAlertModel: for a major change, or from the pending changes when still empty.
        /// It is never cleared, so it keeps its value across later calls.
        /// </summary>
        public string AnalyticsEventGotItClicked { get; private set; }

        public AlertModel ScheduleChangeAlertModel
        {
            // Builds a new alert model on every read from the current set of unapproved sectors.
            get { return GetAlertModel(AcknowledgeSectors); }
        }

        public string DeclineMessage
        {
            get
            {
                // Uses the content manager's text when available and falls back to the built-in
                // decline message otherwise.
                return _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_DeclineScheduleChange_Scr)
                    .NotEmpty(AppStrings.TtipDetails_OrderChangesAlert_DeclinePopup_Message);
            }
        }

        /// <summary>
        /// AlertModel only for Static Information
        /// </summary>
        public AlertModel GetAlertModel(IEnumerable<OrderAirItinerarySectorViewModel> acknowledgeSectors)
        {
            // For shared trips, or when no upcoming personal order is loaded, returns a fresh
            // model with no message and default button and flag values.
            AlertModel alert = new AlertModel();
            if (OwnerType == OwnerTypeEnum.Foreign) // Shared orders not supported
                return alert;

            if (_order == null || !_order.IsOrderUpcomingByAir())
                return alert;

            // Message parts are appended in a fixed order: issued change, major change with its
            // cancelled and added flights, then pending sector changes, then the closing "check
            // new info" line.
            var alertMessage = new StringBuilder(string.Empty);

            //Append Issued of schedule change
            if (_order.Air.AirItineraryBest.IsIssuesWithScheduleChange)
            {
                // Flags are combined with |= so each section can add its own alert type without
                // clearing the others.
                alert.AlertType |= AlertTypeEnum.IssuedScheduleChange;
                alertMessage.AppendLine(AppStrings.TripDetails_OrderIssuedSheduleChangeAlert_LearnMore_Message);
                alertMessage.Append(Environment.NewLine);
            }

            // Starts as all unapproved sectors. The major-change branch may remove newly added
            // flights that it has already listed.
            var flightsForProcess = acknowledgeSectors;
            //Append Major Schedule Change Part
            if (_order.Air.ScheduleChangeType == ScheduleChangeTypeEnum.High)
            {
                alert.AlertType |= AlertTypeEnum.WKChange;
                // Setting MajorScheduleChange here also stops the weight-based status lookup
                // further down from changing the order's most-priority status.
                alert.OrderMostPriorityStatus |= FlightStatusTypeEnum.MajorScheduleChange;
                alertMessage.AppendLine(AppStrings.ScheduleChangeAlert_Message_MajorChange);

                //Append Cancelled Flights by Amadeus
                var cancelledFlights = _order.GetCancelledFlightsByAmadeus();
                // Each cancelled flight gets its own marker line with its short route title. These
                // lines get no route link.
                if (cancelledFlights.Any())
                {
                    foreach (var cancelled in cancelledFlights)
                    {
                        alertMessage.AppendLine(AppStrings.ScheduleChangeAlert_Message_Marker + string.Format(AppStrings.ScheduleChangeAlert_Message_FlightCancelled, cancelled.RouteTitleShort));
                    }
                }
                //Append New Booked Flights by Amadeus
                var newFlights = _order.GetNewFlightsByAmadeus();
                if (newFlights.Any())
                {
                    foreach (var newFlight in newFlights)
                    {
                        alertMessage.AppendLine(AppStrings.ScheduleChangeAlert_Message_Marker + string.Format(AppStrings.ScheduleChangeAlert_Message_FlightAdded, newFlight.RouteTitleShort));
                        //Special case, processed flights will include new flight (because we couldn't detect its sector and send it in acknowledge sectors array) properly adding it to links enumerator
                        AddRouteLink(alert.RouteLinks, alertMessage.ToString(), newFlight);
                    }
                    //Filter already processed flights from the general array of the flights
                    flightsForProcess = acknowledgeSectors?.Except(newFlights);
                    alertMessage.Append(Environment.NewLine);
                }

                // A major change always picks the schedule-change analytics event, and the pending
                // section below does not override it.
                AnalyticsEventGotItClicked = GlobalConstants.AnalyticsEvents.ScheduleChangePanelTripDetailsScheduleChangeGotItClicked;
            }

            //Append Pending flights' changes part
            if (flightsForProcess != null && flightsForProcess.Any())
            {
                // Collects the pending-change flags of all processed sectors, plus one status per
                // distinct priority weight.
                var pendingChanges = FlightStatusTypeEnum.None;
                var statusWeights = new Dictionary<int, FlightStatusTypeEnum>();
                // The marker is added only when a major change was listed or there are several
                // sectors. For example, a single pending sector with no major change gets a line
                // with no marker, while two sectors each get one.
                var alertSectorMarker = alert.AlertType.HasFlag(AlertTypeEnum.WKChange) || flightsForProcess.Count() > 1
                    ? AppStrings.ScheduleChangeAlert_Message_Marker
                    : string.Empty;

                foreach (var acknowledgeSector in flightsForProcess)
                {
                    var statusDetails = acknowledgeSector.State?.StatusDetails;
                    // Sectors without status details are skipped entirely. They add no text, no
                    // pending flags and no weight.
                    if (statusDetails == null)
                        continue;
                    var sectorAlert = alertSectorMarker + GetAlertStatusText(statusDetails, acknowledgeSector);
                    if (!string.IsNullOrEmpty(sectorAlert))
                    {
                        alertMessage.AppendLine(sectorAlert);
                        // The link position is found in the text built so far, which ends with the
                        // line just appended.
                        AddRouteLink(alert.RouteLinks, alertMessage.ToString(), acknowledgeSector);
                    }
                    // Every processed sector adds its pending flags to the order-wide set that
                    // selects the alert types below.
                    pendingChanges |= statusDetails.PendingChanges;
                    //Find the weights for all unique statuses
                    if (!statusWeights.ContainsKey(acknowledgeSector.State.GetMostPriorityWeight(statusDetails.MostPriorityStatus)))
                    {
                        // Only the first status seen for each weight is kept, and later sectors
                        // with the same weight are ignored.
                        statusWeights.Add(acknowledgeSector.State.GetMostPriorityWeight(statusDetails.MostPriorityStatus), statusDetails.MostPriorityStatus);
                    }
                }

                //Get Order Most Priority Status from acknowledgement sectors
                if (!alert.OrderMostPriorityStatus.IsOneOf(FlightStatusTypeEnum.MajorScheduleChange))
                {
                    // Chooses the status with the highest weight. For example, with weights {2:
                    // status A, 5: status B} it picks status B.
                    alert.OrderMostPriorityStatus |= statusWeights[statusWeights.Keys.Max()];
                }
                // In this branch one of ScheduleChange or DelayAdvance is always added.
                // ScheduleChange is chosen whenever any sector has a pending schedule change.
                alert.AlertType |= pendingChanges.IsOneOf(FlightStatusTypeEnum.ScheduleChange) ? AlertTypeEnum.ScheduleChange : AlertTypeEnum.DelayAdvance;

                // FlightStatsChange is added only when some sector has a pending local approval.
                // Otherwise the flags are left unchanged.
                alert.AlertType |= pendingChanges.IsOneOf(FlightStatusTypeEnum.LocalApprove) ? AlertTypeEnum.FlightStatsChange : AlertTypeEnum.None;


                // Fills in the analytics event only if the major-change branch did not. A schedule
                // change takes precedence over delay or advance.
                if (string.IsNullOrEmpty(AnalyticsEventGotItClicked))
                {
                    if (pendingChanges.IsOneOf(FlightStatusTypeEnum.ScheduleChange))
                    {
                        AnalyticsEventGotItClicked = GlobalConstants.AnalyticsEvents.ScheduleChangePanelTripDetailsScheduleChangeGotItClicked;
                    }
                    else if (pendingChanges.IsOneOf(FlightStatusTypeEnum.DelayAdvance))
                    {
                        AnalyticsEventGotItClicked =
                            GlobalConstants.AnalyticsEvents.ScheduleChangePanelTripDetailsDelayAdvanceGotItClicked;
                    }
                }
                // The blank line separates this section from the closing text appended below.
                alertMessage.Append(Environment.NewLine);
            }

            if (alertMessage.Length > 0 && !alert.IsOnlyIssuedScheduleChange) //Issued contact us, append old message
            {
                // Nothing is appended when the message is still empty, so an alert with no content
                // stays empty.
                alertMessage.Append(AppStrings.ScheduleChangeAlert_Message_CheckNewInfo);
            }

            // Removes trailing carriage-return and newline characters left by the AppendLine and
            // NewLine separators.
            alert.AlertMessage = alertMessage.ToString().TrimEnd(Environment.NewLine.ToCharArray());
            // When the only alert is an issued schedule change, the right button invites the user
            // to contact support. Otherwise it reads "got it".
            alert.RightButton.Title = alert.IsOnlyIssuedScheduleChange
                    ? AppStrings.ScheduleChangeAlert_ContactUs_Title
                    : AppStrings.ScheduleChangeAlert_GotItBtn_Title;
            alert.RightButton.IsVisible = true;
            alert.LeftButton.Title = AppStrings.ScheduleChangeAlert_LearnMoreBtn_Title;
            // The "learn more" button is shown only for alerts that include the WKChange flag.
            alert.LeftButton.IsVisible = alert.AlertType.HasFlag(AlertTypeEnum.WKChange);

            // The warning alert is raised only for personal orders that the order manager reports
            // as not yet viewed.
            alert.ShouldShowWarningAlert = OwnerType == OwnerTypeEnum.Personal && !_orderManager.IsOrderViewed(_order);
            return alert;
        }

        public Task AcknowledgeOrderScheduleChange(string orderId, string sectorId)
        {
            // Runs on the thread pool. Network errors show the exception's own message, and any
            // other error shows the generic message.
            return Task.Run(async () =>
            {
                try
                {
                    try
                    {
                        await _orderManager.AcknowledgeScheduleChange(orderId, sectorId).ConfigureAwait(false);
                    }
                    catch (NetworkException e)
                    {
                        Logger.Error("AcknowledgeOrderScheduleChange", e.Message, e);
                        AlertHelper.ShowOkDialog(e.Message,
                            AppStrings.Error_Network_Issue_Title,
                            AppStrings.Message_Ok);
                    }
                    catch (Exception e)
                    {
                        Logger.Error("AcknowledgeOrderScheduleChange", e.Message, e);
                        AlertHelper.ShowOkDialog(AppStrings.Error_SomethingWentWrong_Message,
                            AppStrings.AppName,
                            AppStrings.Message_Ok);
                    }
                }
                finally
                {
                    // Runs whether or not the acknowledgement succeeded. It forces a refresh
                    // without a loader, and the result arrives through the order-finished event
                    // handler.
                    await UpdateOrder().ConfigureAwait(false);
                }

            });
        }

        public async Task LocalScheduleChangesAcknowledge()
        {
            // Approves the locally stored changes, then reloads and raises a finished event built
            // here rather than received from the hub. The screen refreshes without a network call,
            // but UpdateOrderFinished handlers run on a thread-pool thread.
            await Task.Run(() =>
            {
                _orderManager.ApproveLocalChanges(OrderId);

                LoadData(OrderId, OwnerTypeEnum.Personal);
                RaiseUpdateOrderFinished(new OrderUpdateFinishedEventArgs(true, OrderId, null));
            }).ConfigureAwait(false);
        }

        protected IEnumerable<OrderAirItinerarySectorViewModel> AcknowledgeSectors
        {
            get
            {
                // Each sector is kept when its highest-priority status is not an approved change.
                var allSectors = AirItinerary.ExtractSectors();
                // The Where is deferred, so every enumeration in GetAlertModel, including Any,
                // Count, Except and foreach, runs the filter again. It reads State.StatusDetails
                // on every sector without a null check.
                var toAcknowledgeSectors = allSectors
                        .Where(p => !p.State.StatusDetails.IsChangeApproved(p.State.StatusDetails.MostPriorityStatus));

                return toAcknowledgeSectors;
            }
        }

        private void AddRouteLink(IList<RouteLink> routeLinks, string alertMessage,
            OrderAirItinerarySectorViewModel sector)
        {
            // LastIndexOf finds the title on the line just appended rather than an earlier mention
            // of the same route. For example, a 7-character title starting at offset 30 gives
            // RouteLink(30, 7, legNumber, sectorIndex).
            var indexOf = alertMessage.LastIndexOf(sector.RouteTitleShort, StringComparison.Ordinal);
            // If the title does not occur in the message, no link is added and the text stays
            // plain.
            if (indexOf != -1)
            {
                // The leg number is looked up by SectorId in the order's best itinerary, so this
                // requires a loaded personal order with an Air section.
                routeLinks.Add(
                    new RouteLink(indexOf, sector.RouteTitleShort.Length,
                    _order.Air.AirItineraryBest.FindSectorLegNumber(sector.SectorId),
                    sector.SectorIndex)
                    );
            }
        }
        #endregion
    }
}
