/*
 * Schedules local push notifications for the user's own flight orders and for trips shared with
 * them, rebuilding the schedule from current data on each run. CheckActualAirInfo cancels every
 * scheduled notification and CheckParticularAirInfo cancels only those for the given order ids.
 * Both then, if push notifications are enabled in settings, load the eligible orders and shared
 * trips, compute fire times from each sector's best departure or arrival time, fill title and
 * message from the content manager, and pass each model to the abstract AddLocalNotification. Each
 * setup step runs through Try, so one failure is logged without stopping the rest. Whether any
 * order sector is in progress, computed from the orders, also decides whether outdated-data
 * notifications are built for shared trips.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BRIRIBEX.Cms.CmsDBClient.HelperObjects;
using Dormevel.Mobile.Core.AL.AirlineReview.Enums;
using Dormevel.Mobile.Core.AL.Notifications.Contracts;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.SharedTrip;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extension;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;


namespace Dormevel.Mobile.Core.AL.Notifications.Managers
{
    /// <summary>
    /// Holds the scheduling rules shared by all platforms; a derived class supplies the three
    /// abstract contract methods that actually add and cancel notifications on the device.
    /// </summary>
    public abstract class LocalNotificationManagerBase : ILocalNotificationManager
    {
        /// <summary>
        /// Logger source tag used by the Start/End info entries and by Try when it logs a caught
        /// exception.
        /// </summary>
        private const string Caller = nameof(LocalNotificationManagerBase);
        /// <summary>
        /// Used only as an existence check: review notifications are skipped entirely while this
        /// repository holds no survey entity.
        /// </summary>
        private readonly IRepository<DAL.Entities.AirlineReviewEntity> _surveyRepository;
        private readonly IAppSettingsManager _appSettingsManager;
        private readonly IContentManager _contentManager;
        /// <summary>
        /// Not injected through the constructor; filled lazily by the OrderManager property on
        /// first use.
        /// </summary>
        private IOrderManager _orderManager;
        /// <summary>
        /// Not injected through the constructor; filled lazily by the SharedTripManager property on
        /// first use.
        /// </summary>
        private ISharedTripManager _sharedTripManager;

        protected IAirlineReviewFeedbackManager ReviewFeedbackManager { get; }
        
        protected IOrderManager OrderManager
        {
            // Resolves the manager from the app container on first access and caches it in the
            // field, so later accesses reuse the same instance.
            get { return _orderManager ?? (_orderManager = App.IoCContainer.Resolve<IOrderManager>()); }
        }

        protected ISharedTripManager SharedTripManager
        {
            // Same lazy resolve-and-cache pattern as OrderManager.
            get { return _sharedTripManager ?? (_sharedTripManager = App.IoCContainer.Resolve<ISharedTripManager>()); }
        }

        protected ILogger Logger { get; private set; }

        protected LocalNotificationManagerBase(IRepository<DAL.Entities.AirlineReviewEntity> surveyRepository,
            ILogger logger,
            IAppSettingsManager appsettingsManager,
            IContentManager contentManager,
            IAirlineReviewFeedbackManager feedbackManager)
        {
            _surveyRepository = surveyRepository;
            Logger = logger;
            _appSettingsManager = appsettingsManager;
            _contentManager = contentManager;
            ReviewFeedbackManager = feedbackManager;
        }

        /// <summary>
        /// Full rebuild: every scheduled notification is cancelled first, then the whole set is
        /// generated again from current orders and shared trips.
        /// </summary>
        public void CheckActualAirInfo()
        {
            Logger.Info(Caller, $"Start - {nameof(CheckActualAirInfo)}()");

            // Cancelling happens before the settings check, so turning push notifications off
            // leaves nothing scheduled after the next run.
            CancelScheduledNotifications();

            if (!IsNotificationsEnabled)
                return;

            var allOrders = GetOrdersForProcessing().ToArray();
            // The in-progress result from the orders is carried over to the shared trips, so an
            // active own flight also suppresses outdated shared-trip notifications.
            bool isAnySectorInProgress = CheckOrdersAirInfo(allOrders);

            var sharedTrips = GetSharedTripsForProcessing().ToArray();
            CheckSharedTripsAirInfo(sharedTrips, isAnySectorInProgress);
            
            Logger.Info(Caller, $"End - {nameof(CheckActualAirInfo)}()");
        }

        /// <summary>
        /// Partial rebuild for the given order ids; used when only some orders changed.
        /// </summary>
        public void CheckParticularAirInfo(IEnumerable<string> orderIds)
        {
            Logger.Info(Caller, $"Start - {nameof(CheckParticularAirInfo)}()");

            // Only notifications whose OrderId is in orderIds are cancelled, and only those orders
            // and shared trips (by key) are rebuilt. Notifications for other orders stay as they are.
            CancelScheduledNotifications(o => orderIds.Contains(o.OrderId));

            if (!IsNotificationsEnabled)
                return;

            // Orders are matched by OrderId, while shared trips below are matched by their Key
            // against the same id list.
            var allOrders = GetOrdersForProcessing().Where(o => orderIds.Contains(o.OrderId)).ToArray();
            bool isAnySecotorInProgress = CheckOrdersAirInfo(allOrders);

            var sharedTrips = GetSharedTripsForProcessing().Where(t => orderIds.Contains(t.Key)).ToArray();
            CheckSharedTripsAirInfo(sharedTrips, isAnySecotorInProgress);

            Logger.Info(Caller, $"End - {nameof(CheckParticularAirInfo)}()");
        }

        /// <summary>
        /// Thin pass-through to the feedback manager for derived classes.
        /// </summary>
        protected ReviewActionEnum GetReviewAction(string orderId, string sectorId)
        {
            return ReviewFeedbackManager.GetReviewAction(orderId, sectorId);
        }

        /// <summary>
        /// Returns true when any sector of these orders is currently active; false for a null or
        /// empty sequence, in which case no order notifications are built.
        /// </summary>
        private bool CheckOrdersAirInfo(IEnumerable<OrderViewModel> allOrders)
        {
            bool isAnySectorInProgress = false;
            if (allOrders != null && allOrders.Any())
            {
                isAnySectorInProgress = IsAnySectorInProgress(allOrders);

                // Outdated-order notifications are only considered when no sector is in progress.
                if (!isAnySectorInProgress)
                    Try(() => SetupOutdatedOrderNotification(allOrders));

                // Review and before-departure setups run even while a sector is in progress; each
                // is wrapped separately so an exception in one does not skip the other.
                Try(() => SetupAirlineReviewNotifications(allOrders));
                Try(() => SetupBeforeDepartureNotifications(allOrders));
            }
            return isAnySectorInProgress;
        }

        private void CheckSharedTripsAirInfo(IEnumerable<SharedTripViewModel> sharedTrips, bool isAnySectorInProgress)
        {
            // A null or empty sequence builds nothing for shared trips.
            if (sharedTrips != null && sharedTrips.Any())
            {
                if (!isAnySectorInProgress)
                    Try(() => SetupOutdatedSharedTripNotification(sharedTrips));

                Try(() => SharedFlightArrivalReminder(sharedTrips));
                Try(() => SetupBeforeDepartureNotifications(sharedTrips));
            }
        }

        /// <summary>
        /// Warns the user once per sector when an order's air data is marked outdated shortly
        /// before departure.
        /// </summary>
        private void SetupOutdatedOrderNotification(IEnumerable<OrderViewModel> orders)
        {
            if (orders == null)
                return;

            Logger.Debug(nameof(SetupOutdatedOrderNotification), "Start");

            // Only orders whose Air block is present and flagged outdated are considered;
            // Air.OutdatedSectorVirtualId names the sector to warn about.
            var outdatedOrders = orders.Where(o => o.Air != null && o.Air.IsOutdated).ToArray();
            foreach (var order in outdatedOrders)
            {
                var sector = order.GetSectorByVirtualId(order.Air.OutdatedSectorVirtualId);
                // IsFallbackNotificationShown keeps the warning to one per sector across repeated
                // runs.
                if (sector != null && !sector.IsFallbackNotificationShown)
                {
                    var departureIn = sector.DepartureIn;
                    // Window check: departure must still be in the future and no further away than
                    // FallbackSyncFirstBeforeDepartureSpan; a departed flight or one further out
                    // gets no warning.
                    if (departureIn <= GlobalConstants.Update.FallbackSyncFirstBeforeDepartureSpan &&
                        departureIn > TimeSpan.Zero)
                    {
                        // Set before the model is built, and the order is persisted below, so the
                        // flag survives later rebuilds that reload orders.
                        sector.IsFallbackNotificationShown = true;

                        // Fires fifteen seconds from now rather than at a time derived from the
                        // flight, and uses the order id as the notification id with Personal
                        // ownership.
                        var model = new LocalNotificationModel
                        {
                            FireDateUtc = DateTime.UtcNow.AddSeconds(15),
                            Id = order.OrderId,
                            OrderId = order.OrderId,
                            SectorId = sector.SectorId,
                            SectorVirtualId = sector.SectorVirtualId,
                            OwnerType = OwnerTypeEnum.Personal,
                            NotificationType = LocalNotificationTypeEnum.OutdatedOrder
                        };

                        // set notification texts
                        SetNotificationText(model, sector);

                        // add local notification
                        AddLocalNotification(model);

                        // update order not to show fallback notification again
                        OrderManager.Update(order);
                    }
                }
            }
        }

        /// <summary>
        /// Shared-trip counterpart of SetupOutdatedOrderNotification, with the same window and
        /// once-only flag but Foreign ownership.
        /// </summary>
        private void SetupOutdatedSharedTripNotification(IEnumerable<SharedTripViewModel> sharedTrips)
        {
            if (sharedTrips == null)
                return;

            Logger.Debug(nameof(SetupOutdatedSharedTripNotification), "Start");

            var outdatedSharedTrips = sharedTrips.Where(o => o.IsOutdated).ToArray();
            foreach (var sharedTrip in outdatedSharedTrips)
            {
                // A shared trip carries either a full Order or a single Sector; with an Order the
                // outdated sector is looked up by virtual id, otherwise its own Sector is used
                // only if its virtual id matches OutdatedSectorVirtualId, else no sector is found.
                var sector = sharedTrip.Order != null
                    ? sharedTrip.Order.GetSectorByVirtualId(sharedTrip.OutdatedSectorVirtualId)
                    : sharedTrip.Sector.SectorVirtualId == sharedTrip.OutdatedSectorVirtualId
                        ? sharedTrip.Sector
                        : null;

                if (sector != null && !sector.IsFallbackNotificationShown)
                {
                    var departureIn = sector.DepartureIn;
                    if (departureIn <= GlobalConstants.Update.FallbackSyncFirstBeforeDepartureSpan &&
                        departureIn > TimeSpan.Zero)
                    {
                        sector.IsFallbackNotificationShown = true;

                        var model = new LocalNotificationModel
                        {
                            FireDateUtc = DateTime.UtcNow.AddSeconds(15),
                            Id = sharedTrip.Key,
                            OrderId = sharedTrip.Order == null ? string.Empty : sharedTrip.Order.OrderId,
                            SectorId = sector.SectorId,
                            SectorVirtualId = sector.SectorVirtualId,
                            OwnerType = OwnerTypeEnum.Foreign,
                            NotificationType = LocalNotificationTypeEnum.OutdatedSharedTrip
                        };

                        // set notification texts
                        SetNotificationText(model, sector);

                        // add local notification
                        AddLocalNotification(model);

                        // update sector not to show fallback notification again
                        SharedTripManager.Update(sharedTrip);
                    }
                }
            }
        }

        /// <summary>
        /// Schedules the airline review series (invitation, en-route, add-photo, post-flight) for
        /// the sectors of at most two upcoming legs.
        /// </summary>
        private void SetupAirlineReviewNotifications(IEnumerable<OrderViewModel> orders)
        {
            if (orders == null)
                return;

            Logger.Debug(nameof(SetupAirlineReviewNotifications), "Start");

            // Requires the separate review setting in addition to the general push setting checked
            // by the callers.
            if (!IsReviewNotificationsEnabled)
                return;

            if (!_surveyRepository.Any(s => true))
                return;

            // Flattens non-cancelled orders into their best itinerary legs and keeps a leg only
            // when it has a review-notify sector and its last sector's arrival plus
            // PostFlightReviewReminder is still ahead, i.e. the post-flight reminder can still
            // fire.
            var departureOrderedSectors = orders.Where(ord => !ord.IsOrderCancelled())
                .SelectMany(ord => ord.Air.AirItineraryBest.Legs, (ord, leg) => new {ord, leg})
                .Select(a => new {a.ord, a.leg, lastSector = a.leg.Sectors.LastOrDefault()})
                .Where(a => a.leg.Sectors.Any(s => s.IsReviewNotify) && a.lastSector != null && a.lastSector.ArrivalDateBestUtc.Add(GlobalConstants.SystemNotifications.PostFlightReviewReminder) > DateTime.UtcNow)
                .Select(a => new {a.ord.OrderId, Leg = a.leg})
                .OrderBy(o => o.Leg.DepartureDateBest.AddHours(-o.Leg.DepartureLocation.TimeOffsetHrs))
                .Take(2)
                .ToArray();

            foreach (var item in departureOrderedSectors)
            {
                foreach (var sector in item.Leg.Sectors)
                {
                    // Null sectors and sectors whose actual statuses include a flight cancellation
                    // get no review notifications.
                    if (sector == null || FlightStatusTypeEnum.FlightCanceled.IsOneOf(sector.ActualStatuses))
                    {
                        continue;
                    }

                    // The invitation does not depend on survey progress, so it is generated before
                    // the survey stats are read.
                    GenerateReviewInvitation(sector, item.OrderId);

                    // One survey-stat lookup per order and sector is shared by the three
                    // notifications that depend on how far the survey got.
                    var surveyStat = ReviewFeedbackManager.Get(item.OrderId, sector.SectorId);
                    GenerateEnRouteReviewNotification(sector, item.OrderId, surveyStat);
                    GenerateEnRouteAddPhotoNotification(sector, item.OrderId, surveyStat);
                    GeneratePostFlightReviewNotification(sector, item.OrderId, surveyStat);
                }
            }
        }

        /// <summary>
        /// Tells the user two hours before a shared flight lands, for at most two shared trips.
        /// </summary>
        private void SharedFlightArrivalReminder(IEnumerable<SharedTripViewModel> sharedTrips)
        {
            if (sharedTrips == null)
                return;

            Logger.Debug(nameof(SharedFlightArrivalReminder), "Start");

            // Keeps unmuted trips with a non-cancelled Sector whose arrival minus 120 minutes is
            // still ahead, then takes the first two in the sequence's own order; no sorting is
            // applied.
            var top2Sectors = sharedTrips.
                Where(st => !st.IsMuted && st.Sector != null && !st.Sector.IsCancelled && st.Sector.ArrivalDateBestUtc.AddMinutes(-120) > DateTime.UtcNow)
                .Take(2)
                .ToArray();

            foreach (var item in top2Sectors)
            {
                // Example: best UTC arrival 18:00 gives a fire time of 16:00; the message text is
                // formatted with the same 120.
                var fireDate = item.Sector.ArrivalDateBestUtc.AddMinutes(-120);
                var model = new LocalNotificationModel
                {
                    FireDateUtc = fireDate,
                    NotificationType = LocalNotificationTypeEnum.SharedFlightArrival,
                    SectorId = item.Sector.SectorId,
                    SectorVirtualId = item.Sector.SectorVirtualId,
                    OrderId = string.Empty,
                    Id = item.Key,
                    OwnerType = OwnerTypeEnum.Foreign
                };

                // Past fire times are skipped before text is set and the model is added.
                if (fireDate < DateTime.UtcNow)
                    continue;

                // set notification texts
                SetNotificationText(model, null, sharedTrip: item);

                // add local notification
                AddLocalNotification(model);
            }
        }

        /// <summary>
        /// Schedules the pre-departure reminders for only the next own sector to depart, across all
        /// given orders.
        /// </summary>
        private void SetupBeforeDepartureNotifications(IEnumerable<OrderViewModel> orders)
        {
            if (orders == null)
                return;

            Logger.Debug(nameof(SetupBeforeDepartureNotifications), "Start - for MY trips");

            var utcNow = DateTime.UtcNow;
            // Flattens all best sectors of all orders, keeps non-cancelled sectors with a real
            // departure date whose go-to-gate moment is still ahead, and sorts by UTC departure so
            // FirstOrDefault yields the soonest.
            var departureOrderedSectors = orders
                .SelectMany(order => order.Air.SectorsBest, (order, s) => new { order, s })
                .Where(sec => !sec.s.IsCancelled && sec.s.DepartureDateBestUtc.IsNotDefaultDate() && sec.s.DepartureDateBestUtc.Add(-GlobalConstants.FlightSpecific.GoToGateTimePeriod) > utcNow)
                .OrderBy(d => d.s.DepartureDateBestUtc);

            var upNextSector = departureOrderedSectors.FirstOrDefault();
            // No qualifying sector means no pre-departure reminders at all.
            if (upNextSector == null)
                return;

            // Order matters only for readability; each generator checks its own fire time and
            // sector conditions independently.
            GenerateShareTripNotification(upNextSector.s, upNextSector.order);
            GenerateDayBeforeDepartureNotification(upNextSector.s, upNextSector.order);
            GenerateCheckInNotification(upNextSector.s, upNextSector.order);
            GenerateGoToGateNotification(upNextSector.s, upNextSector.order);
        }

        /// <summary>
        /// Shared-trip variant: same selection of the single next sector, but only from unmuted
        /// trips that carry a non-cancelled Order, and without the share-trip reminder.
        /// </summary>
        private void SetupBeforeDepartureNotifications(IEnumerable<SharedTripViewModel> sharedTrips)
        {
            if (sharedTrips == null)
                return;

            Logger.Debug(nameof(SetupBeforeDepartureNotifications), "Start - for SHARED trips");

            var utcNow = DateTime.UtcNow;
            var departureOrderedSectors = sharedTrips
                .Where(st => st.Order != null && !st.Order.IsOrderCancelled() && !st.IsMuted)
                .SelectMany(shared => shared.Order.Air.SectorsBest, (shared, s) => new { shared, s })
                .Where(sec => !sec.s.IsCancelled && sec.s.DepartureDateBestUtc.IsNotDefaultDate() && sec.s.DepartureDateBestUtc.Add(-GlobalConstants.FlightSpecific.GoToGateTimePeriod) > utcNow)
                .OrderBy(d => d.s.DepartureDateBestUtc);

            var upNextSector = departureOrderedSectors.FirstOrDefault();
            if (upNextSector == null)
                return;

            // Passing the shared trip instead of an order makes GetDefaultNotificationModel use
            // the trip key as Id and mark ownership Foreign.
            GenerateDayBeforeDepartureNotification(upNextSector.s, null, upNextSector.shared);
            GenerateCheckInNotification(upNextSector.s, null, upNextSector.shared);
            GenerateGoToGateNotification(upNextSector.s, null, upNextSector.shared);
        }

        /// <summary>
        /// Delegates to the orders' GetActiveSector extension; any non-null active sector counts as
        /// in progress.
        /// </summary>
        private bool IsAnySectorInProgress(IEnumerable<OrderViewModel> orders)
        {
            return orders.GetActiveSector() != null;
        }

        #region Notification Generation

        /// <summary>
        /// A missing survey stat counts as not finished, so the en-route reminder is still
        /// generated.
        /// </summary>
        private bool IsExpierenceFinished(SurveyStatViewModel surveyStats)
        {
            return surveyStats != null && surveyStats.IsExperienceFinished;
        }

        /// <summary>
        /// A missing survey stat counts as not finished, so the post-flight reminder is still
        /// generated.
        /// </summary>
        private bool IsPostFlightFinished(SurveyStatViewModel surveyStats)
        {
            return surveyStats != null && surveyStats.IsPostFlightFinished;
        }

        /// <summary>
        /// Strictly greater than LongFlightDuration; a flight of exactly that length is treated as
        /// short.
        /// </summary>
        private bool IsLongFlight(TimeSpan flightDuration)
        {
            return flightDuration > GlobalConstants.SystemNotifications.LongFlightDuration;
        }

        /// <summary>
        /// Invites a review BeforeDepartureReviewReminder ahead of departure, only for
        /// review-notify sectors and only if that moment has not passed.
        /// </summary>
        private void GenerateReviewInvitation(OrderAirItinerarySectorViewModel sector, string orderId)
        {
            if (sector.IsReviewNotify)
            {
                var fireDate = sector.DepartureDateBestUtc.Add(-GlobalConstants.SystemNotifications.BeforeDepartureReviewReminder);
                if (fireDate >= DateTime.UtcNow)
                {
                    var model = GetDefaultNotificationModel(sector, orderId: orderId);
                    model.FireDateUtc = fireDate;
                    model.NotificationType = LocalNotificationTypeEnum.AirlineReviewBeforeDeparture;
                    SetNotificationText(model, sector);

                    AddLocalNotification(model);
                }
            }
        }

        /// <summary>
        /// The en-route reminder is offset after departure by EnRouteLongFlightReviewReminder for
        /// long flights and EnRouteReviewReminder otherwise; it is skipped once the experience part
        /// of the survey is finished.
        /// </summary>
        private void GenerateEnRouteReviewNotification(OrderAirItinerarySectorViewModel sector, string orderId, SurveyStatViewModel surveyStat)
        {
            if (sector.IsReviewNotify && !IsExpierenceFinished(surveyStat))
            {
                var fireDate = sector.DepartureDateBestUtc.Add(IsLongFlight(sector.FlightDuration) ? GlobalConstants.SystemNotifications.EnRouteLongFlightReviewReminder : GlobalConstants.SystemNotifications.EnRouteReviewReminder);
                if (fireDate >= DateTime.UtcNow)
                {
                    var model = GetDefaultNotificationModel(sector, orderId: orderId);
                    model.FireDateUtc = fireDate;
                    model.NotificationType = LocalNotificationTypeEnum.AirlineReviewEnRoute;
                    SetNotificationText(model, sector, surveyStat);

                    AddLocalNotification(model);
                }
            }
        }

        /// <summary>
        /// Asks for photos halfway through the flight unless the sector is not review-notify or the
        /// survey already has photos.
        /// </summary>
        private void GenerateEnRouteAddPhotoNotification(OrderAirItinerarySectorViewModel sector, string orderId, SurveyStatViewModel surveyStat)
        {
            if (!sector.IsReviewNotify || surveyStat?.Photos?.Any() == true) // skip generation
            {
                return;
            }

            // Example: departure 10:00 UTC with a 3 h flight duration gives 10:00 plus 1.5 h, a
            // fire time of 11:30.
            var fireDate = sector.DepartureDateBestUtc.AddTicks((long)(sector.FlightDuration.Ticks / 2d));
            if (fireDate < DateTime.UtcNow)
                return;

            var model = GetDefaultNotificationModel(sector, orderId: orderId);
            model.FireDateUtc = fireDate;
            model.NotificationType = LocalNotificationTypeEnum.AirlineReviewAddPhotos;
            SetNotificationText(model, sector, surveyStat);

            AddLocalNotification(model);
        }

        private void GeneratePostFlightReviewNotification(OrderAirItinerarySectorViewModel sector, string orderId, SurveyStatViewModel surveyStat)
        {
            // Post-flight reminders go to the final sector of a leg, or to an intermediate sector
            // where an airport change is required.
            if (!sector.IsNotLastSector || sector.IsAirportChangeRequired)
            {
                if (!IsPostFlightFinished(surveyStat))
                {
                    // Fires PostFlightReviewReminder after the best UTC arrival, the same span
                    // GetOrdersForProcessing uses to keep an order eligible.
                    var fireDate = sector.ArrivalDateBestUtc.Add(GlobalConstants.SystemNotifications.PostFlightReviewReminder);
                    if (fireDate >= DateTime.UtcNow)
                    {
                        var model = GetDefaultNotificationModel(sector, orderId: orderId);
                        model.FireDateUtc = fireDate;
                        model.NotificationType = LocalNotificationTypeEnum.AirlineReviewPostFlight;
                        SetNotificationText(model, sector, surveyStat);

                        AddLocalNotification(model);
                    }
                }
            }
        }

        /// <summary>
        /// Sends a share-trip reminder 48 hours before the very first sector of an order.
        /// </summary>
        private void GenerateShareTripNotification(OrderAirItinerarySectorViewModel sector, OrderViewModel order = null)
        {
            // Both checks must pass: index 0 and a virtual id equal, ignoring case, to the order's
            // first best sector.
            if (sector.SectorIndex != 0)
                return;

            bool isFirstSector = String.Equals(sector.SectorVirtualId, order.Air.SectorsBest.FirstOrDefault().SectorVirtualId,
                StringComparison.OrdinalIgnoreCase);
            if (!isFirstSector)
                return;

            // Example: first departure at 12:00 UTC on a Friday gives a fire time of 12:00 UTC on
            // the Wednesday; a time already passed is dropped.
            var fireDate = sector.DepartureDateBestUtc.AddHours(-48);
            if (fireDate >= DateTime.UtcNow)
            {
                var model = GetDefaultNotificationModel(sector, order);
                model.FireDateUtc = fireDate;
                model.NotificationType = LocalNotificationTypeEnum.ShareTripReminder;
                SetNotificationText(model, sector);

                AddLocalNotification(model);
            }
        }

        private void GenerateDayBeforeDepartureNotification(OrderAirItinerarySectorViewModel sector, OrderViewModel order = null, SharedTripViewModel sharedTrip = null)
        {
            // Fixed 24-hour lead; the header text is formatted with the same 24, so both must
            // change together.
            var fireDate = sector.DepartureDateBestUtc.AddHours(-24);
            if (fireDate >= DateTime.UtcNow)
            {
                var model = GetDefaultNotificationModel(sector, order, sharedTrip: sharedTrip);
                model.FireDateUtc = fireDate;
                model.NotificationType = LocalNotificationTypeEnum.DayBeforaDepartureReminder;
                SetNotificationText(model, sector);

                AddLocalNotification(model);
            }
        }

        private void GenerateCheckInNotification(OrderAirItinerarySectorViewModel sector, OrderViewModel order = null, SharedTripViewModel sharedTrip = null)
        {
            // Only sectors with index 0 get a check-in reminder.
            if (sector.SectorIndex == 0)
            {
                // Domestic sectors use a 2-hour lead, others 3 hours; example: departure 14:00 UTC
                // gives 12:00 domestic or 11:00 international.
                var fireDate = sector.DepartureDateBestUtc.AddHours(sector.IsDomestic ? -2 : -3);
                if (fireDate >= DateTime.UtcNow)
                {
                    var model = GetDefaultNotificationModel(sector, order, sharedTrip: sharedTrip);
                    model.FireDateUtc = fireDate;
                    model.NotificationType = LocalNotificationTypeEnum.CheckInReminder;
                    SetNotificationText(model, sector);

                    AddLocalNotification(model);
                }
            }
        }

        private void GenerateGoToGateNotification(OrderAirItinerarySectorViewModel sector, OrderViewModel order = null, SharedTripViewModel sharedTrip = null)
        {
            // Uses the same GoToGateTimePeriod that the before-departure selection requires to
            // still be ahead, so the chosen sector normally passes this check.
            var fireDate = sector.DepartureDateBestUtc.Add(-GlobalConstants.FlightSpecific.GoToGateTimePeriod);
            if (fireDate >= DateTime.UtcNow)
            {
                var model = GetDefaultNotificationModel(sector, order, sharedTrip: sharedTrip);
                model.FireDateUtc = fireDate;
                model.NotificationType = LocalNotificationTypeEnum.GoToGateReminder;
                SetNotificationText(model, sector);

                AddLocalNotification(model);
            }
        }

        /// <summary>
        /// Chooses title and message by notification type; each content-manager value is paired
        /// through NotEmpty with an AppStrings resource, and some are formatted with flight data.
        /// </summary>
        private void SetNotificationText(LocalNotificationModel notificationModel, OrderAirItinerarySectorViewModel sector, SurveyStatViewModel surveyStat = null, SharedTripViewModel sharedTrip = null)
        {
            switch (notificationModel.NotificationType)
            {
                case LocalNotificationTypeEnum.AirlineReviewBeforeDeparture:
                    notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_AR_12m_B_Dep_S_H).NotEmpty(AppStrings.Notification_AR_12m_B_Dep_S_Header);
                    notificationModel.Message = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_AR_12m_B_Dep_S).NotEmpty(AppStrings.Notification_AR_12m_B_Dep_S_Message);
                    break;
                case LocalNotificationTypeEnum.AirlineReviewEnRoute:
                    // A null survey stat selects the variants for a survey not yet started; any
                    // stat selects the started variants.
                    if (surveyStat == null)
                    {
                        notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_AR_Enroute_NS_H).NotEmpty(AppStrings.Notification_AR_Enroute_NS_Header);
                        notificationModel.Message = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_AR_Enroute_NS).NotEmpty(AppStrings.Notification_AR_Enroute_NS_Message);
                    }
                    else
                    {
                        notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_AR_Enroute_S_H).NotEmpty(AppStrings.Notification_AR_Enroute_S_Header);
                        notificationModel.Message = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_AR_Enroute_S).NotEmpty(AppStrings.Notification_AR_Enroute_S_Message);
                    }
                    break;
                case LocalNotificationTypeEnum.AirlineReviewAddPhotos:
                    notificationModel.Title = string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_AR_PhotoInvite_H).NotEmpty(AppStrings.Notification_AR_PhotoInvite_Header), sector.FlightNumber);
                    notificationModel.Message = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_AR_PhotoInvite).NotEmpty(AppStrings.Notification_AR_PhotoInvite_Message);
                    break;
                case LocalNotificationTypeEnum.AirlineReviewPostFlight:
                    if (surveyStat == null)
                    {
                        notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_AR_12h_A_Arr_NS_H).NotEmpty(AppStrings.Notification_AR_12h_A_Arr_NS_Header);
                        notificationModel.Message = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_AR_12h_A_Arr_NS).NotEmpty(AppStrings.Notification_AR_12h_A_Arr_NS_Message);
                    }
                    else
                    {
                        notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_AR_12h_A_Arr_S_H).NotEmpty(AppStrings.Notification_AR_12h_A_Arr_S_Header);
                        notificationModel.Message = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_AR_12h_A_Arr_S).NotEmpty(AppStrings.Notification_AR_12h_A_Arr_S_Message);
                    }
                    break;
                case LocalNotificationTypeEnum.SharedFlightArrival:
                    notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_Shrd_FltLanding_H).NotEmpty(AppStrings.Notification_FlightLanding_Shared_Header);
                    // Formatted with the shared sector's flight number, arrival airport and 120,
                    // matching the 120-minute lead used in SharedFlightArrivalReminder.
                    notificationModel.Message = string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_Shrd_FltLanding).NotEmpty(
                        AppStrings.Notification_FlightLanding_Message), sharedTrip?.Sector.FlightNumber,
                        sharedTrip?.Sector.ArrivalLocation.Airport, 120d);
                    break;
                case LocalNotificationTypeEnum.DayBeforaDepartureReminder:
                    notificationModel.Title = string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_BeforeDep_H).NotEmpty(AppStrings.Notification_BeforeDeparture_Header), 24d);
                    notificationModel.Message =
                        string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_BeforeDep).NotEmpty(AppStrings.Notification_BeforeDeparture_Message), sector.FlightNumber);
                    break;
                case LocalNotificationTypeEnum.CheckInReminder:
                    notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_CheckIn_H).NotEmpty(AppStrings.Notification_CheckIn_Header);
                    notificationModel.Message = string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_CheckIn).NotEmpty(AppStrings.Notification_CheckIn_Message), sector.FlightNumber);
                    break;
                case LocalNotificationTypeEnum.GoToGateReminder:
                    // The gate is prefixed with a space when present, so a gate of B12 inserts "
                    // B12" into the header and a missing gate inserts nothing.
                    notificationModel.Title = string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_GoToGate_H).NotEmpty(AppStrings.Notification_GoToGate_Header), String.IsNullOrEmpty(sector?.DepartureGate) ? String.Empty : " " + sector.DepartureGate);
                    notificationModel.Message =
                        string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_GoToGate).NotEmpty(AppStrings.Notification_GoToGate_Message), sector?.FlightNumber);
                    break;
                case LocalNotificationTypeEnum.OutdatedOrder:
                    notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_СlSide_SуncFail_H)
                        .NotEmpty(AppStrings.Notification_СlientSideSyncFailed_Header);
                    notificationModel.Message = string.Format(
                        _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_СlSide_SуncFail).NotEmpty(
                            AppStrings.Notification_СlientSideSyncFailed_Message),
                        sector.FlightNumber);
                    break;
                case LocalNotificationTypeEnum.OutdatedSharedTrip:
                    notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_СlSide_SуncFail_H)
                        .NotEmpty(AppStrings.Notification_СlientSideSyncFailed_Header);
                    notificationModel.Message = string.Format(
                        _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_СlSide_SуncFail).NotEmpty(
                            AppStrings.Notification_СlientSideSyncFailed_Message),
                        sector.FlightNumber);
                    break;
                case LocalNotificationTypeEnum.ShareTripReminder:
                    notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_ShareTripReminder_H)
                        .NotEmpty(AppStrings.Notification_ShareTripReminder_Title);
                    notificationModel.Message = string.Format(
                        _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_ShareTripReminder).NotEmpty(
                            AppStrings.Notification_ShareTripReminder_Message),
                        notificationModel.OrderId);
                    break;
                default:
                    // Every notification type routed here needs its own case; any other value,
                    // including Undefined, throws.
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Builds the common model; Id prefers the order's id, then the shared trip key, then
        /// orderId, then sharedKey, while OrderId prefers the order, then orderId, then the shared
        /// trip's order.
        /// </summary>
        private LocalNotificationModel GetDefaultNotificationModel(OrderAirItinerarySectorViewModel sector, OrderViewModel order = null, string orderId = null, SharedTripViewModel sharedTrip = null, string sharedKey = null)
        {
            var model = new LocalNotificationModel
            {
                Title = AppStrings.AppName,
                Message = string.Empty,
                Id = order?.OrderId ?? sharedTrip?.Key ?? orderId ?? sharedKey,
                OrderId = order?.OrderId ?? orderId ?? sharedTrip?.Order?.OrderId ,
                SectorId = sector.SectorId,
                SectorVirtualId = sector.SectorVirtualId,
                OwnerType = sharedTrip == null && sharedKey == null ? OwnerTypeEnum.Personal : OwnerTypeEnum.Foreign,
                NotificationType = LocalNotificationTypeEnum.Undefined
            };

            return model;
        }

        #endregion // Notification Generation

        #region Helpers

        private bool IsNotificationsEnabled
        {
            get
            {
                // Read from the settings manager on every access, so a changed setting applies on
                // the next run.
                return _appSettingsManager.GetSettings().IsPushNotification;
            }
        }

        private bool IsReviewNotificationsEnabled
        {
            get
            {
                // Checked only by the review setup, in addition to IsNotificationsEnabled.
                return _appSettingsManager.GetSettings().IsReview;
            }
        }

        /// <summary>
        /// Runs the action and logs any exception with its message instead of propagating it, so
        /// the remaining setup steps still run.
        /// </summary>
        private void Try(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Logger.Error(Caller, ex.Message, ex);
            }
        }

        #endregion // Helpers

        #region Repository Access

        private IEnumerable<OrderViewModel> GetOrdersForProcessing()
        {
            // Keeps orders whose reservation is not cancelled and whose best UTC arrival plus
            // PostFlightReviewReminder is still ahead, so finished trips drop out once post-flight
            // reminders could no longer fire.
            return OrderManager.GetOrdersWhere(o => !o.OrderReservationStatus.IsOrderCancelled() && o.ArrivalDateBestUtc.Add(GlobalConstants.SystemNotifications.PostFlightReviewReminder) > DateTime.UtcNow);
        }

        private IEnumerable<SharedTripViewModel> GetSharedTripsForProcessing()
        {
            // Returns null when GetAll yields null, as the null-conditional Where passes it
            // through.
            var sharedTrips = SharedTripManager.GetAll();
            // Keeps unmuted trips that are either sector-only with no cancelled flight status, or
            // order-only with a non-cancelled order; && binds tighter than ||, so each branch is
            // checked as one unit.
            return sharedTrips?.Where(t => !t.IsMuted && (t.Order == null && !t.Sector.ActualStatuses.IsOneOf(FlightStatusTypeEnum.FlightCanceled) || t.Sector == null && !t.Order.IsOrderCancelled()));
        }

        #endregion // Repository Access

        #region Contract Methods

        /// <summary>
        /// Implemented by a derived class to schedule the model at its FireDateUtc.
        /// </summary>
        public abstract void AddLocalNotification(LocalNotificationModel notificationModel);

        /// <summary>
        /// Implemented by a derived class to remove every scheduled notification before a full
        /// rebuild.
        /// </summary>
        public abstract void CancelScheduledNotifications();

        /// <summary>
        /// Implemented by a derived class to remove only the scheduled notifications matching the
        /// predicate, as used by CheckParticularAirInfo.
        /// </summary>
        public abstract void CancelScheduledNotifications(Func<LocalNotificationModel, bool> predicate);

        #endregion // Contract Methods
    }
}
