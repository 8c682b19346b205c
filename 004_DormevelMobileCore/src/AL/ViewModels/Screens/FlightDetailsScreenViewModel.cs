/*
 * Backs a flight-details screen for one leg of a trip, which is either a personal order or a trip
 * someone else shared. Init stores the owner type, the id, and a leg number or sector id.
 * ReloadData then loads the order or shared trip from its manager and keeps that leg's sectors,
 * plus a second set of changed sectors when the itinerary carries a difference. GetSectorByIndex
 * wraps one of those sectors in a per-page view model, and ViewAppeared reads the loaded order, so
 * both depend on data having been loaded first. Once subscribed, event-hub update messages for the
 * same id reload the data and are raised again as the three .NET events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BRIRIBEX.Cms.CmsDBClient.HelperObjects;
using Dormevel.Mobile.Core.AL.Notifications;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.SharedTrip;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Weather;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.ScheduleChangeRebooking;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.ScheduleChangeRebooking;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    /// <summary>
    /// Handles weather updates for every owner type, but listens only to order updates or only to
    /// shared-trip updates, as SubscribeToUpdateEvents decides from the owner type.
    /// </summary>
    public class FlightDetailsScreenViewModel : BaseScreenViewModel,
            ISubscriber<WeatherUpdateFinishedEventArgs>,
            ISubscriber<OrderUpdateStartedEventArgs>,
            ISubscriber<OrderUpdateFinishedEventArgs>,
            ISubscriber<SharedTripUpdateStartedEventArgs>,
            ISubscriber<SharedTripUpdateFinishedEventArgs>
    {
        #region Fields
        /// <summary>
        /// Prefix for log entries written by this class.
        /// </summary>
        private const string Caller = "FlightDetailsScreenViewModel";

        private readonly IOrderManager OrderManager;
        protected readonly ISharedTripManager SharedTripManager;
        private readonly IWeatherManager WeatherManager;
        private readonly IUpdateManager UpdateManager;
        private readonly IMethodResultFactory ResultFactory;
        private readonly IParametersFactory ParametersFactory;
        private readonly IAirlineReviewFeedbackManager AirlineFeedbackManager;
        private readonly IContentManager ContentManager;
        private readonly IScheduleChangeRebookingWizard _rebookingWizard;


        /// <summary>
        /// Set from the order's air part in LoadData; it also decides IsSharingEnabled for personal
        /// orders.
        /// </summary>
        private bool IsUpcomingOrder;
        /// <summary>
        /// Sectors of the selected leg from the current itinerary.
        /// </summary>
        private OrderAirItinerarySectorViewModel[] Sectors;
        /// <summary>
        /// Sectors of the same leg from the difference itinerary, or null when there is none; when
        /// not null it takes priority in SectorsBest.
        /// </summary>
        private OrderAirItinerarySectorViewModel[] SectorsDifference;
        private ScheduleChangeTypeEnum _orderChangeType;
        /// <summary>
        /// Virtual id of the sector flagged as outdated; each page compares its sector against it
        /// without regard to case.
        /// </summary>
        private string _outdatedSectorVirtualId;
        private OrderViewModel _order;
        private SharedTripViewModel _sharedTrip;
        /// <summary>
        /// True when a shared trip carries a single shared sector rather than a whole order.
        /// </summary>
        private bool IsSharedFlight;

        /// <summary>
        /// Stops SubscribeToUpdateEvents from registering this instance with the hub more than
        /// once.
        /// </summary>
        private bool _subscribed;
        #endregion

        #region Events
        /// <summary>
        /// Raised when the hub reports that an update has started for the order or shared trip with
        /// the same id as Id.
        /// </summary>
        public event EventHandler UpdateEntityStarted;
        /// <summary>
        /// Raised after data for this screen's id has been reloaded following a finished update.
        /// </summary>
        public event EventHandler UpdateEntityFinished;
        /// <summary>
        /// Raised when a finished weather update concerns the arrival location of any shown sector.
        /// </summary>
        public event EventHandler UpdateWeatherFinished;
        #endregion

        #region Very fist public parameter
        public OwnerTypeEnum OwnerType { get; private set; }
        public string Id { get; private set; }
        /// <summary>
        /// Index of the leg shown, or -1 until it is resolved from SectorId during loading.
        /// </summary>
        public int LegNumber { get; private set; }
        public string SectorId { get; private set; }
        public LocalNotificationTypeEnum NavigationNotifType { get; private set; }
        #endregion

        #region Public and second cycling parameters

        /// <summary>
        /// Page index whose sector model handles the navigation that came from a local
        /// notification.
        /// </summary>
        public int DefaultFlightIndex { get; set; }

        /// <summary>
        /// Shown sectors: the difference set when one exists, otherwise the current set. Both start
        /// as empty arrays, so before loading this is empty, not null.
        /// </summary>
        public OrderAirItinerarySectorViewModel[] SectorsBest => SectorsDifference ?? Sectors;
        public bool IsSharingEnabled { get; private set; }
        public string RemoveSharedPopupMessage { get; private set; }
        public string RemoveSharedPopupTitle { get; private set; }
        /// <summary>
        /// Title built from the shown sectors, so it follows the difference set when one is
        /// present.
        /// </summary>
        public string ScreenTitle => SectorsBest.GetSectorsTitle();
        public string TripAssistanceOptionTitle => AppStrings.TripDetails_GetAssistance_Btn_Title;
        public string ShareTripOptionTitle => AppStrings.ShareScreen_Trip_Header_Title;
        public string ShareFlightOptionTitle => AppStrings.ShareScreen_Flight_Header_Title;
        #endregion

        #region Constructors

        public FlightDetailsScreenViewModel(IOrderManager orderManager,
                                            ISharedTripManager sharedTripManager,
                                            IWeatherManager weatherManager,
                                            IUpdateManager updateManager,
                                            IMethodResultFactory resultFactory,
                                            IParametersFactory parametersFactory,
                                            IAirlineReviewFeedbackManager airlineFeedbackManager,
                                            ILogger logger,
                                            IScheduleChangeRebookingWizard rebookingWizard,
                                            IContentManager contentManager) : base(logger)
        {
            OrderManager = orderManager;
            SharedTripManager = sharedTripManager;
            WeatherManager = weatherManager;
            UpdateManager = updateManager;
            ResultFactory = resultFactory;
            ParametersFactory = parametersFactory;
            AirlineFeedbackManager = airlineFeedbackManager;
            ContentManager = contentManager;
            _rebookingWizard = rebookingWizard;

            // Empty arrays let SectorsBest and its users run before any data is loaded.
            Sectors = Array.Empty<OrderAirItinerarySectorViewModel>();
            SectorsDifference = Array.Empty<OrderAirItinerarySectorViewModel>();
        }
        #endregion


        #region Public methods

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // The rebooking check needs an order, so it runs only for personal trips; shared trips
            // never open the disruption screen from here.
            if (OwnerType == OwnerTypeEnum.Personal &&
                _rebookingWizard.ShouldShowRebookingDialog(_order))
            {
                Navigator.NavigateTo(new SingleScreen(
                    typeof(ItineraryDisruptionViewModel),
                    new ScheduleChangeRebookingNavigationParamenter()
                    {
                        OrderId = _order.OrderId
                    }
                ));
            }
        }

        /// <summary>
        /// Selects the leg by number; SectorId is cleared so that loading relies on the leg number
        /// alone.
        /// </summary>
        public void Init(OwnerTypeEnum ownerType,
                         string id = "",
                         int legNumber = -1,
                         LocalNotificationTypeEnum notificationType = LocalNotificationTypeEnum.Undefined)
        {
            OwnerType = ownerType;
            Id = id;
            LegNumber = legNumber;
            SectorId = string.Empty;
            NavigationNotifType = notificationType;
        }

        /// <summary>
        /// Selects the leg by sector id; LegNumber is reset to -1 so that loading resolves the leg
        /// from the sector.
        /// </summary>
        public void Init(OwnerTypeEnum ownerType,
                 string id = "",
                 string sectorId = "",
                 LocalNotificationTypeEnum notificationType = LocalNotificationTypeEnum.Undefined)
        {
            OwnerType = ownerType;
            Id = id;
            LegNumber = -1;
            SectorId = sectorId;
            NavigationNotifType = notificationType;
        }

        /// <summary>
        /// Reloads with the stored owner type, id and sector id; Init must have been called first.
        /// </summary>
        public void ReloadData()
        {
            LoadData(OwnerType, Id, SectorId);
        }

        /// <summary>
        /// Builds the page model for one shown sector, returning null for an index out of range,
        /// before loading, or on any exception, which is logged.
        /// </summary>
        public FlightDetailsSectorScreenViewModel GetSectorByIndex(int index)
        {
            try
            {
                OrderAirItinerarySectorViewModel[] sectorsBest = SectorsBest ?? Array.Empty<OrderAirItinerarySectorViewModel>();
                if (sectorsBest.Any() == false || sectorsBest.Length <= index || index < 0)
                {
                    return null;
                }

                FlightDetailsSectorScreenViewModel model = new FlightDetailsSectorScreenViewModel();

                OrderAirItinerarySectorViewModel sector = (sectorsBest[index]);
                IFlightDetailsParameters parameters = ParametersFactory.GetFlightDetailsParameters();
                OrderAirItinerarySectorViewModel diff = null;
                OrderAirItinerarySectorViewModel sectorForView;

                // The difference array can be shorter than the shown array, so a diff exists only
                // while the index lies inside it.
                if (SectorsDifference != null && SectorsDifference.Length > index)
                {
                    diff = SectorsDifference[index];
                }

                // Without a diff the shown sector is used as is. With a diff, sector is that same
                // diff item (SectorsBest is the difference set), and the matching sector of the
                // current set is looked up by Equals to serve as the displayed sector beside it.
                if (diff == null)
                {
                    sectorForView = sector;
                }
                else
                {
                    sectorForView = Sectors.FirstOrDefault(s => s.Equals(diff));
                }

                parameters.ResultFactory = ResultFactory;
                parameters.Sector = sectorForView;
                parameters.SectorDiff = diff;
                // Weather is looked up for the shown sector, which is the diff item whenever a
                // difference exists.
                parameters.WeatherForecasts = LoadWeatherFor(sector);
                // Sharing needs both the screen-level flag (upcoming personal order) and the
                // sector's own permission.
                parameters.CanShare = IsSharingEnabled && sector.CanShare();
                parameters.OwnerType = OwnerType;
                parameters.OrderManager = OrderManager;
                // The same id is passed both as the order id and as the shared-order key; which
                // one is used depends on OwnerType.
                parameters.OrderId = Id;
                parameters.SharedOrderKey = Id;
                parameters.UpdateManager = UpdateManager;
                parameters.LegNumber = LegNumber;
                parameters.IsOutdated = sector.SectorVirtualId.Equals(_outdatedSectorVirtualId,
                                                                      StringComparison.OrdinalIgnoreCase);
                parameters.SharedTripManager = SharedTripManager;
                parameters.AirlineFeedbackManager = AirlineFeedbackManager;
                parameters.IsUpcomingOrder = IsUpcomingOrder;
                parameters.IsSharedFlight = IsSharedFlight;
                parameters.RemoveSharedPopupTitle = RemoveSharedPopupTitle;
                parameters.RemoveSharedPopupMessage = RemoveSharedPopupMessage;
                parameters.ContentManager = ContentManager;
                parameters.Order = _order;
                parameters.SharedTrip = _sharedTrip;

                model.SetData(parameters);
                model.NavigationNotifType = NavigationNotifType;
                // Only one page reacts to the notification. For example, with DefaultFlightIndex 2
                // and a defined notification type, index 2 gets true and indices 0, 1 and 3 get
                // false.
                model.ShouldHandleNotifNavigation = (index == DefaultFlightIndex &&
                                                      NavigationNotifType != LocalNotificationTypeEnum.Undefined);

                return model;
            }
            catch (Exception e)
            {
                Logger.Error($"{Caller}.GetSectorByIndex({index})", e.Message, e);
                return null;
            }
        }

        /// <summary>
        /// Fire-and-forget: callers cannot await it, so every failure is caught and logged here.
        /// </summary>
        public async void MarkAsViewed(int position)
        {
            try
            {
                if (OwnerType == OwnerTypeEnum.Personal)
                {
                    OrderAirItinerarySectorViewModel[] bestSectors = SectorsBest;
                    // An out-of-range position gives a null sector and an early return instead of
                    // an exception.
                    OrderAirItinerarySectorViewModel sector = (bestSectors != null && bestSectors.Length > position && position >= 0) ? bestSectors[position] : null;
                    if (sector == null || sector.IsViewed)
                    {
                        return;
                    }

                    await OrderManager.MarkAsViewed(_order.OrderId, sector.SectorVirtualId).ConfigureAwait(false);
                    // The local flag is set only after the manager call completes, so a failed
                    // call leaves the sector unviewed and it is retried on the next visit.
                    sector.IsViewed = true;
                }
            }
            catch (Exception e)
            {
                Logger.Error($"{Caller}.MarkAsViewed({position})", e.Message, e);
            }
        }

        public string GetArReminderText()
        {
            // The content-managed text is used, with the bundled AppStrings text passed to
            // NotEmpty as the alternative.
            return ContentManager.GetStringValue(MobileTopicKeyEnum.Mobile_AirReview_Reminder_Screen).NotEmpty(AppStrings.FlightDetails_Mobile_AirReview_Reminder_Screen);
        }

        public void GetTripAssistance()
        {
            // Opens the order's note list, passing false as the second navigation argument. It
            // reads _order, so it applies to loaded personal orders.
            Navigator.NavigateTo(new SingleScreen(typeof(OrderNoteListViewModel), new OrderNotesNavigationParameters(_order.OrderId, false)));
        }
        /// <summary>
        /// False whenever no shared trip has been loaded, including for personal orders.
        /// </summary>
        public bool IsSharedTripMuted()
        {
            return _sharedTrip != null && _sharedTrip.IsMuted;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Refreshes the screen state from the managers. A missing order or trip returns early and
        /// leaves the earlier state as it was, and exceptions are logged, not thrown.
        /// </summary>
        private void LoadData(OwnerTypeEnum ownerType, string id, string sectorId = "")
        {
            try
            {
                if (ownerType == OwnerTypeEnum.Personal)
                {
                    //order
                    OrderViewModel order = OrderManager.Get(id);
                    if (order == null)
                    {
                        return;
                    }

                    _order = order;

                    // The order-level schedule-change and outdated data are cached here so page
                    // models built later can use them.
                    _orderChangeType = order.Air.ScheduleChangeType;
                    IsUpcomingOrder = order.IsOrderUpcomingByAir();
                    _outdatedSectorVirtualId = order.Air.IsOutdated ? order.Air.OutdatedSectorVirtualId : null;
                    // Personal orders can be shared only while they are upcoming.
                    IsSharingEnabled = IsUpcomingOrder;

                    InitSectorsFromLegNumberOrSectorId(order.Air, sectorId);
                }
                else
                {
                    //shared trip
                    SharedTripViewModel sharedTrip = SharedTripManager.Get(id);
                    if (sharedTrip == null)
                    {
                        return;
                    }

                    _sharedTrip = sharedTrip;
                    // Opening a shared trip marks it viewed before its sectors are set up.
                    MarkSharedAsViewed(sharedTrip);
                    // Trips received from someone else can never be shared again from this screen.
                    IsSharingEnabled = false;
                    _outdatedSectorVirtualId = sharedTrip.IsOutdated ? sharedTrip.OutdatedSectorVirtualId : string.Empty;
                    // A trip shared as a single flight shows only that sector and has no
                    // difference set; otherwise the whole shared order's itinerary is split by leg
                    // as for a personal order.
                    if (sharedTrip.Sector != null)
                    {
                        Sectors = new[] { sharedTrip.Sector };
                        SectorsDifference = null;
                        IsSharedFlight = true;
                    }
                    else
                    {
                        IsSharedFlight = false;

                        InitSectorsFromLegNumberOrSectorId(sharedTrip.Order.Air, sectorId);
                    }
                    // Popup wording is chosen by whether a single flight or a whole trip would be
                    // removed.
                    RemoveSharedPopupTitle = IsSharedFlight ? AppStrings.MyTrips_SharedWithMe_RemoveFlightPopup_Title : AppStrings.MyTrips_SharedWithMe_RemoveTripPopup_Title;
                    RemoveSharedPopupMessage = IsSharedFlight ? AppStrings.MyTrips_SharedWithMe_RemoveFlightPopup_Message : AppStrings.MyTrips_SharedWithMe_RemoveTripPopup_Message;
                }
            }
            catch (Exception e)
            {
                Logger.Error(Caller, e.Message, e);
            }
        }


        /// <summary>
        /// Returns null when the sector needs no weather or has no arrival location; otherwise
        /// returns forecasts for the arrival place and date, sorted by start date.
        /// </summary>
        private List<WeatherForecastViewModel> LoadWeatherFor(OrderAirItinerarySectorViewModel sector)
        {
            if (sector == null || !sector.IsNeedWeather || sector.ArrivalLocation == null)
            {
                return null;
            }

            return WeatherManager.Get(sector.ArrivalLocation.LocationID, sector.ArrivalDateBest)
                                 .OrderBy(o => o.DateStart)
                                 .Take(sector.IsNotLastSector ? 1 : 5)
                                 .ToList();
        }


        /// <summary>
        /// Resolves which leg to show and fills Sectors and SectorsDifference from it.
        /// </summary>
        private void InitSectorsFromLegNumberOrSectorId(OrderAirViewModel airViewModel, string sectorId = "")
        {
            // A sector id is used only while no leg number is known. Once resolved, LegNumber
            // stays set, so later reloads (which pass an empty sector id) keep the same leg.
            if (LegNumber == -1 && !string.IsNullOrEmpty(sectorId))
            {
                LegNumber = airViewModel.AirItineraryBest.FindSectorLegNumber(sectorId);
            }

            // If the sector id was not found or no leg was given, the first leg is shown and the
            // problem is logged.
            if (LegNumber < 0)
            {
                Logger.Error($"FlightDetailsScreenViewModel.LoadData(sectorId:{sectorId}, LegNumber:{LegNumber})",
                                $"Invalid LegNumber or sectorId");
                //we set zero index if the leg is not accessible via LegNumber and sectorId
                LegNumber = 0;
            }

            // Without a difference itinerary SectorsDifference becomes null, so SectorsBest falls
            // back to Sectors.
            if (airViewModel.AirItineraryDiff == null)
            {
                SectorsDifference = null;
                Sectors = GetSectorsByLegNumberSafe(airViewModel.AirItinerary, LegNumber);
            }
            else
            {
                SectorsDifference = GetSectorsByLegNumberSafe(airViewModel.AirItineraryDiff, LegNumber);
                Sectors = GetSectorsByLegNumberSafe(airViewModel.AirItinerary, LegNumber);
            }
        }

        /// <summary>
        /// Returns a copy of the sectors of the requested leg; it falls back to the first leg when
        /// the index is past the end, and returns null when there are no legs or that leg has no
        /// sectors.
        /// </summary>
        private OrderAirItinerarySectorViewModel[] GetSectorsByLegNumberSafe(OrderAirItineraryViewModel
            airItineraryViewModel,
            int legNumber)
        {
            // For example, with three legs, leg 1 is returned; with two legs and leg 3 requested,
            // the first leg's sectors are returned.
            if (airItineraryViewModel.Legs.Length > legNumber)
            {
                return airItineraryViewModel.Legs[LegNumber].Sectors?.ToArray();
            }
            OrderAirItineraryLegViewModel leg = airItineraryViewModel.Legs.FirstOrDefault();
            // leg can be null if server give leg as null
            if (leg == null)
            {
                return null;
            }
            OrderAirItinerarySectorViewModel[] sectors = leg.Sectors;
            // sector can be null if server give sector as null
            if (sectors == null)
            {
                return null;
            }
            return sectors.ToArray();

        }

        #endregion

        #region Internal/virtual methods

        /// <summary>
        /// Registers for weather updates plus either order or shared-trip updates, matching the
        /// owner type. Repeat calls do nothing after the first.
        /// </summary>
        public virtual void SubscribeToUpdateEvents(OwnerTypeEnum ownerType)
        {
            if (_subscribed)
            {
                return;
            }

            EventHub.Subscribe<WeatherUpdateFinishedEventArgs>(this);
            if (ownerType == OwnerTypeEnum.Personal)
            {
                EventHub.Subscribe<OrderUpdateStartedEventArgs>(this);
                EventHub.Subscribe<OrderUpdateFinishedEventArgs>(this);
            }
            else
            {
                EventHub.Subscribe<SharedTripUpdateStartedEventArgs>(this);
                EventHub.Subscribe<SharedTripUpdateFinishedEventArgs>(this);
            }
            _subscribed = true;
        }

        public virtual void UnsubscribeFromUpdateEvents()
        {
            // A single call removes this instance's registrations for all message types.
            EventHub.Unsubscribe(this);
        }

        protected virtual void RaiseUpdateEntityStarted(EventArgs args)
        {
            UpdateEntityStarted?.Invoke(this, args);
        }

        protected virtual void RaiseUpdateEntityFinished(EventArgs args)
        {
            UpdateEntityFinished?.Invoke(this, args);
        }

        protected virtual void RaiseUpdateWeatherFinished(EventArgs args)
        {
            UpdateWeatherFinished?.Invoke(this, args);
        }

        /// <summary>
        /// Skips the manager call when the trip is already marked viewed.
        /// </summary>
        protected virtual void MarkSharedAsViewed(SharedTripViewModel sharedTrip)
        {
            if (sharedTrip.IsViewed)
            {
                return;
            }

            SharedTripManager.SetAsViewed(sharedTrip);
        }
        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // On finalizer-path disposal nothing is done; hub unsubscription happens only on
            // explicit disposal.
            if (disposing == false)
            {
                return;
            }

            UnsubscribeFromUpdateEvents();
        }
        #endregion

        #region ISubscriber Interface Implementation

        /// <summary>
        /// Forwards a weather update only when one of the shown sectors arrives at the updated
        /// location; any failure while matching is logged and the event is dropped.
        /// </summary>
        public void HandleEvent(WeatherUpdateFinishedEventArgs message)
        {
            try
            {
                if (message != null && SectorsBest.Any(p => p.ArrivalLocation.LocationID.Equals(message.Location)))
                {
                    RaiseUpdateWeatherFinished(message);
                }
            }
            catch (Exception e)
            {
                Logger.Error($"{nameof(FlightDetailsScreenViewModel)}." +
                             $"UpdateManagerOnUpdateWeatherFinished()", e.Message, e);
            }
        }

        /// <summary>
        /// Ids are matched without regard to case, so an update for another order is ignored.
        /// </summary>
        public void HandleEvent(OrderUpdateStartedEventArgs message)
        {
            if (message != null && message.OrderId.Equals(Id, StringComparison.OrdinalIgnoreCase))
            {
                RaiseUpdateEntityStarted(message);
            }
        }

        public void HandleEvent(OrderUpdateFinishedEventArgs message)
        {
            if (message != null && message.OrderId.Equals(Id, StringComparison.OrdinalIgnoreCase))
            {
                // Data is reloaded before the finished event is raised, so handlers see the
                // refreshed sectors. The empty sector id relies on LegNumber resolved earlier.
                LoadData(OwnerType, Id, "");
                RaiseUpdateEntityFinished(message);
            }
        }

        public void HandleEvent(SharedTripUpdateStartedEventArgs message)
        {
            // Shared-trip messages carry the share key, which is compared to Id without regard to
            // case.
            if (message != null && message.Key.Equals(Id, StringComparison.OrdinalIgnoreCase))
            {
                RaiseUpdateEntityStarted(message);
            }
        }

        public void HandleEvent(SharedTripUpdateFinishedEventArgs message)
        {
            if (message != null && message.Key.Equals(Id, StringComparison.OrdinalIgnoreCase))
            {
                // Same reload-then-raise order as for order updates, so listeners rebuild their
                // pages from current data.
                LoadData(OwnerType, Id, "");
                RaiseUpdateEntityFinished(message);
            }
        }
        #endregion
    }
}
