/*
 * Turns the differences between a stored and a freshly loaded order or shared trip into local
 * notifications, and only when the app settings have push notifications turned on. The two public
 * entry points pick one of three outcomes: a single notice for an item seen for the first time, a
 * single notice for a major schedule change, or a detailed comparison. In the detailed path,
 * OrderChangesComparer produces SectorVariance lists keyed by sector id. Each private Is…/Are…
 * check reads one sector's list and returns the variance behind a notification, or null if there
 * is none. SetNotificationText fills in the title and message by notification type, and every
 * finished model goes to the local notification manager. Ticket issuance and reissue are found
 * separately, by comparing passenger ticket numbers between the two order versions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIRIBEX.Cms.CmsDBClient.HelperObjects;
using Dormevel.Mobile.Core.AL.Notifications;
using Dormevel.Mobile.Core.AL.Notifications.Contracts;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.SharedTrip;
using Dormevel.Mobile.Core.BL.Comparers;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extension;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Notifications.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Notifications
{
    /// <summary>
    /// Keeps no per-call state. Every call builds its notifications from its arguments alone, so
    /// the only members that calls share are the injected services and the comparer built in the
    /// constructor.
    /// </summary>
    public class NotificationManager : INotificationManager
    {
        private readonly ILocalNotificationManager _localNotification;
        private readonly IAppSettingsManager _appSettingsManager;
        /// <summary>
        /// Not injected. The constructor creates it with the same logger, so it can't be replaced
        /// through the constructor's parameters.
        /// </summary>
        private readonly OrderChangesComparer _changesComparer;
        private readonly ILogger _log;
        private readonly IContentManager _contentManager;

        /// <summary>
        /// All four dependencies are stored as given. Nothing is checked for null here, so a
        /// missing service only shows up when a processing method first uses it.
        /// </summary>
        public NotificationManager(
            ILocalNotificationManager localNotification,
            IAppSettingsManager settingsManager,
            IContentManager contentManager,
            ILogger log)
        {
            _log = log;
            _localNotification = localNotification;
            _appSettingsManager = settingsManager;
            _changesComparer = new OrderChangesComparer(log);
            _contentManager = contentManager;
        }

        /// <summary>
        /// isOldEntityExist only matters when oldOrder is null. It means an earlier version is
        /// known to exist but wasn't passed in, and then no notification is produced at all.
        /// </summary>
        public void ProcessOrderNotifications(OrderViewModel oldOrder, OrderViewModel newOrder, bool isOldEntityExist = false)
        {
            // Used as the prefix of every log entry for this call, so the Started, Finished and
            // Error lines of one call can be matched.
            var traceId = $"{nameof(NotificationManager)}.{nameof(ProcessOrderNotifications)}({nameof(oldOrder)}, {nameof(newOrder)})";
            _log.Debug(traceId, "Started");

            // -- Pre validation
            if (newOrder == null || _appSettingsManager.GetSettings().IsPushNotification == false)
            {
                // Returning here skips the Finished log entry. A Started line with no Finished
                // line therefore means the new order was null or push notifications were off.
                return;
            }

            // Anything thrown below is logged and swallowed, including the ArgumentException from
            // SetNotificationText. Notifications added before the failure stay added.
            try
            {
                // -- Add new order notification
                if (oldOrder == null)
                {
                    // Without a previous version a comparison is impossible. When one is known to
                    // exist anyway, the code emits nothing instead of wrongly announcing a new
                    // order.
                    if (isOldEntityExist)
                    {
                        return;
                    }

                    // A new order gets exactly one NewOrder notification. The return below skips
                    // the major-change and difference checks, even if the fresh order already
                    // shows such changes.
                    _log.Debug(traceId, "Order is new, generate only one notification");
                    // For personal orders the notification Id is the order id, so different
                    // notification types for the same order share one Id.
                    var newOrderNotification = new LocalNotificationModel
                    {
                        Id = newOrder.OrderId,
                        OrderId = newOrder.OrderId,
                        NotificationType = LocalNotificationTypeEnum.NewOrder,
                        OwnerType = OwnerTypeEnum.Personal,
                    };

                    // NewOrder text is formatted with order.OrderId, which is why the order itself
                    // is passed and the sector variance is left null.
                    SetNotificationText(newOrderNotification, newOrder, null);
                    _localNotification.AddLocalNotification(newOrderNotification);
                    return;
                }

                // -- Add major change notification
                if (newOrder.Air.ScheduleChangeType == ScheduleChangeTypeEnum.High)
                {
                    var majorChangeNotifications = new LocalNotificationModel
                                                   {
                                                           Id = newOrder.OrderId,
                                                           OrderId = newOrder.OrderId,
                                                           OwnerType = OwnerTypeEnum.Personal,
                                                           NotificationType = LocalNotificationTypeEnum.ScheduleChangeMajor,
                                                   };

                    SetNotificationText(majorChangeNotifications, newOrder, null);
                    _localNotification.AddLocalNotification(majorChangeNotifications);
                }
                else
                {
                    // This path runs only when an old version exists and the new order has no High
                    // schedule change.
                    _log.Debug(traceId, "Initialize process of searching the differences occured since last update");
                    // The result maps a sector id to that sector's list of variances. Sectors
                    // whose list is empty are skipped later, not here.
                    var sectorsWithChanges = _changesComparer.FindDifference(oldOrder, newOrder);

                    // -- Generate notifications
                    GenerateFlightStatusNotifications(sectorsWithChanges);
                    // Runs after the sector notifications. It compares passenger ticket numbers
                    // directly, so it does not depend on the comparer's result.
                    GenerateTicketsIssuanceNotifications(oldOrder, newOrder);
                }
            }
            catch (Exception e)
            {
                // Only the exception message and the exception object are logged. The Finished
                // entry below is still written after a caught failure.
                _log.Error(traceId, e.Message, e);
            }

            _log.Debug(traceId, "Finished");
        }

        /// <summary>
        /// Same three-way decision as for personal orders, but for a trip shared by someone else.
        /// Notification Ids come from the trip's Key and every OwnerType is Foreign. The trip
        /// either wraps a whole order (Order) or a single flight (Sector).
        /// </summary>
        public void ProcessSharedTripsNotifications(SharedTripViewModel oldOrder, SharedTripViewModel newOrder)
        {
            var traceId = $"{nameof(NotificationManager)}.{nameof(ProcessSharedTripsNotifications)}({nameof(oldOrder)}, {nameof(newOrder)})";
            _log.Debug(traceId, "Started");
            // Uses the same push-notification setting as personal orders, so one switch controls
            // both kinds.
            if (newOrder == null || _appSettingsManager.GetSettings().IsPushNotification == false)
            {
                return;
            }

            try
            {
                // A shared trip seen for the first time gets one notification. Which kind depends
                // on whether it wraps a whole order or just a flight.
                if (oldOrder == null)
                {
                    // When Order is set, the trip is treated as a shared order. Otherwise it is
                    // treated as a single shared flight, and Sector must be present.
                    if (newOrder.Order != null)
                    {
                        _log.Debug(traceId, "Shared trip is new, generate only one notification");
                        // A shared order without Air data gets no notification, because its text
                        // needs the route title taken from the air itinerary.
                        if (newOrder.Order.Air == null)
                        {
                            return;
                        }

                        // Id is the trip Key, not the order id, so notifications for a shared copy
                        // of an order don't collide with the owner's own notifications for that
                        // order.
                        var newOrderNotification = new LocalNotificationModel
                                                   {
                                                           Id = newOrder.Key,
                                                           OrderId = newOrder.Order.OrderId,
                                                           NotificationType = LocalNotificationTypeEnum.NewSharedOrder,
                                                           OwnerType = OwnerTypeEnum.Foreign,
                                                   };

                        // Only the shared trip is passed: the NewSharedOrder text takes the maker
                        // name and route title from it.
                        SetNotificationText(newOrderNotification, null, null, newOrder);
                        _localNotification.AddLocalNotification(newOrderNotification);
                    }
                    else
                    {
                        _log.Debug(traceId, "Shared flight is new, generate only one notification");
                        // Without a sector, the text has no departure and arrival locations to
                        // show, so nothing is emitted.
                        if (newOrder.Sector == null)
                        {
                            return;
                        }

                        // A flight-only share has no order id. The notification instead carries
                        // the sector id and the sector's virtual id.
                        var newFlightNotification = new LocalNotificationModel
                                                    {
                                                            Id = newOrder.Key,
                                                            SectorId = newOrder.Sector.SectorId,
                                                            SectorVirtualId = newOrder.Sector.SectorVirtualId,
                                                            NotificationType = LocalNotificationTypeEnum.NewFlight,
                                                            OwnerType = OwnerTypeEnum.Foreign,
                                                    };

                        SetNotificationText(newFlightNotification, null, null, newOrder);
                        _localNotification.AddLocalNotification(newFlightNotification);
                    }

                    // Covers both new-trip branches, so a new trip never reaches the mute,
                    // major-change or comparison steps.
                    return;
                }

                // The mute flag is read from the stored (old) version, so a mute set on the device
                // stays in effect even when a refreshed copy doesn't carry it.
                if (oldOrder.IsMuted)
                {
                    _log.Debug(traceId, "Shared order marked as muted, not notifications required");
                    return;
                }

                // The major-change shortcut only applies to shared orders. A flight-only share
                // always goes on to the comparison.
                if (newOrder.Order != null && newOrder.Order.Air.ScheduleChangeType == ScheduleChangeTypeEnum.High)
                {
                    _log.Debug(traceId, "Shared order has a major schedule change");
                    var majorNotifications = new LocalNotificationModel
                                             {
                                                     Id = newOrder.Key,
                                                     OrderId = newOrder.Order.OrderId,
                                                     OwnerType = OwnerTypeEnum.Foreign,
                                                     NotificationType = LocalNotificationTypeEnum.ScheduleChangeMajor,
                                             };

                    // The wrapped order is passed because the ScheduleChangeMajor text is
                    // formatted with its order id.
                    SetNotificationText(majorNotifications, newOrder.Order, null);
                    _localNotification.AddLocalNotification(majorNotifications);
                }
                else
                {
                    _log.Debug(traceId, "Initialize process of searching the differences occured since last update");
                    // Uses the comparer overload for shared trips, which gives the same
                    // sector-id-to-variances map as for orders.
                    var sectorsWithChanges = _changesComparer.FindDifference(oldOrder, newOrder);

                    // A trip with a Sector counts as a shared flight. For it, the private-time
                    // checks are skipped, and only diversion, cancellation and landing can notify.
                    GenerateFlightStatusNotifications(sectorsWithChanges, OwnerTypeEnum.Foreign, newOrder.Sector != null);

                    // Ticket comparison needs both order versions. A flight-only share, or a trip
                    // that gained or lost its Order, gets no ticket notification.
                    if (oldOrder.Order != null && newOrder.Order != null)
                    {
                        // Passing the Key makes the ticket notification use the trip Key as Id and
                        // Foreign as owner, instead of the order id and Personal.
                        GenerateTicketsIssuanceNotifications(oldOrder.Order, newOrder.Order, newOrder.Key);
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(traceId, e.Message, e);
            }

            _log.Debug(traceId, "Finished");
        }

        /// <summary>
        /// Goes through the sectors and runs each change check in a fixed order. One sector can
        /// raise several notifications in one pass, for example a gate change and a delay together.
        /// The defaults, Personal and not shared, are what the personal-order path relies on.
        /// </summary>
        private void GenerateFlightStatusNotifications(Dictionary<string, List<SectorVariance>> differences, OwnerTypeEnum ownerType = OwnerTypeEnum.Personal, bool isSharedFlight = false)
        {
            // The trace line records how many sectors were compared, plus the owner type and the
            // shared flag that controlled which checks ran.
            var traceId = $"{nameof(NotificationManager)}.{nameof(GenerateFlightStatusNotifications)}(diffs = {differences.Count}, owner = {ownerType}, isShared = {isSharedFlight})";

            // Keys come from the comparer's result, and each one is looked up again for every
            // check below.
            foreach (var sectorId in differences.Keys)
            {
                // A sector with no variances has nothing to compare, and skipping it also keeps
                // the variance lookups from running on an empty list.
                if (differences[sectorId].Any() == false)
                {
                    continue;
                }

                /* Order has a special private time notifications */
                if (isSharedFlight == false)
                {
                    // Only fires when the high-priority schedule-change flag is set in the new
                    // data and a date moved by at least the allowed period.
                    var initialPrivateDeparture = IsInitialTimesChanged(differences[sectorId]);
                    if (initialPrivateDeparture != null)
                    {
                        _log.Debug(traceId, "Initial departure date changed");
                        // Unlike the other sector notifications, this one carries no SectorId or
                        // SectorVirtualId, only the variance's own Id and OrderId.
                        var departureChanged = new LocalNotificationModel
                                               {
                                                       Id = initialPrivateDeparture.Id,
                                                       OrderId = initialPrivateDeparture.OrderId,
                                                       OwnerType = ownerType,
                                                       NotificationType = LocalNotificationTypeEnum.ScheduleChange,
                                               };

                        // The ScheduleChange text is formatted with the variance's OrderId, so no
                        // order object is needed here.
                        SetNotificationText(departureChanged, null, initialPrivateDeparture);
                        _localNotification.AddLocalNotification(departureChanged);
                    }

                    // Suppressed once the flight counts as landed, because a departure gate change
                    // no longer matters then.
                    var departureGateChanged = IsDepartureGateChanged(differences[sectorId]);
                    if (departureGateChanged != null)
                    {
                        _log.Debug(traceId, "Departure gate changed");
                        var departureGateChange = new LocalNotificationModel
                                                  {
                                                          Id = departureGateChanged.Id,
                                                          OrderId = departureGateChanged.OrderId,
                                                          SectorId = departureGateChanged.SectorId,
                                                          SectorVirtualId = departureGateChanged.SectorVirtualId,
                                                          OwnerType = ownerType,
                                                          NotificationType = LocalNotificationTypeEnum.DepatureGateChange,
                                                  };

                        SetNotificationText(departureGateChange, null, departureGateChanged);
                        _localNotification.AddLocalNotification(departureGateChange);
                    }

                    // Has no landing or time-after-landing guard, so an arrival gate change is
                    // reported whenever the value differs.
                    var arrivalGateChanged = IsArrivalGateChanged(differences[sectorId]);
                    if (arrivalGateChanged != null)
                    {
                        _log.Debug(traceId, "Arrival gate changed");
                        var arrivalGateChange = new LocalNotificationModel
                                                {
                                                        Id = arrivalGateChanged.Id,
                                                        OrderId = arrivalGateChanged.OrderId,
                                                        SectorId = arrivalGateChanged.SectorId,
                                                        SectorVirtualId = arrivalGateChanged.SectorVirtualId,
                                                        OwnerType = ownerType,
                                                        NotificationType = LocalNotificationTypeEnum.ArrivalGateChange,
                                                };

                        SetNotificationText(arrivalGateChange, null, arrivalGateChanged);
                        _localNotification.AddLocalNotification(arrivalGateChange);
                    }

                    // The check only finds a changed baggage value. Whether to notify also depends
                    // on the sector's position, checked below.
                    var baggageAssigned = IsBaggageAssigned(differences[sectorId]);
                    if (baggageAssigned != null)
                    {
                        // Baggage notices are limited to the last sector, or to a sector where the
                        // traveller has to change airports. On a same-airport connection the
                        // baggage claim does not concern the passenger.
                        if (baggageAssigned.IsLastSector || baggageAssigned.IsAirportChangeRequired)
                        {
                            _log.Debug(traceId, "Baggage changed");
                            var baggageAssignedChange = new LocalNotificationModel
                                                        {
                                                                Id = baggageAssigned.Id,
                                                                OrderId = baggageAssigned.OrderId,
                                                                SectorId = baggageAssigned.SectorId,
                                                                SectorVirtualId = baggageAssigned.SectorVirtualId,
                                                                OwnerType = ownerType,
                                                                NotificationType = LocalNotificationTypeEnum.BaggageClaimAssigned,
                                                        };

                            SetNotificationText(baggageAssignedChange, null, baggageAssigned);
                            _localNotification.AddLocalNotification(baggageAssignedChange);
                        }
                    }

                    // Seat changes are reported without a log entry, unlike the other sector
                    // checks.
                    var seatsAssigned = AreSeatsAssigned(differences[sectorId]);
                    if (seatsAssigned != null)
                    {
                        var newSeatsAssigned = new LocalNotificationModel
                                               {
                                                       Id = seatsAssigned.Id,
                                                       OrderId = seatsAssigned.OrderId,
                                                       SectorId = seatsAssigned.SectorId,
                                                       SectorVirtualId = seatsAssigned.SectorVirtualId,
                                                       OwnerType = ownerType,
                                                       NotificationType = LocalNotificationTypeEnum.SeatsAssigned,
                                               };

                        SetNotificationText(newSeatsAssigned, null, seatsAssigned);
                        _localNotification.AddLocalNotification(newSeatsAssigned);
                    }

                    // The departure and arrival delay checks are independent, so a flight pushed
                    // back entirely can produce both a departure and an arrival delay notice.
                    var departureFlightDelayed = IsDepartureFlightDelayed(differences[sectorId]);
                    if (departureFlightDelayed != null)
                    {
                        _log.Debug(traceId, "Departure flight delayed");
                        var departureFlightDelay = new LocalNotificationModel
                                                   {
                                                           Id = departureFlightDelayed.Id,
                                                           OrderId = departureFlightDelayed.OrderId,
                                                           SectorId = departureFlightDelayed.SectorId,
                                                           SectorVirtualId = departureFlightDelayed.SectorVirtualId,
                                                           OwnerType = ownerType,
                                                           NotificationType = LocalNotificationTypeEnum.DepartureFlightDelay,
                                                   };

                        SetNotificationText(departureFlightDelay, null, departureFlightDelayed);
                        _localNotification.AddLocalNotification(departureFlightDelay);
                    }

                    // Gated by time after landing rather than by landed status, so an arrival
                    // change can still be reported shortly after the flight is marked landed.
                    var arrivalFlightDelayed = IsArrivalFlightDelayed(differences[sectorId]);
                    if (arrivalFlightDelayed != null)
                    {
                        _log.Debug(traceId, "Arrival flight delayed");
                        var arrivalFlightDelay = new LocalNotificationModel
                                                 {
                                                         Id = arrivalFlightDelayed.Id,
                                                         OrderId = arrivalFlightDelayed.OrderId,
                                                         SectorId = arrivalFlightDelayed.SectorId,
                                                         SectorVirtualId = arrivalFlightDelayed.SectorVirtualId,
                                                         OwnerType = ownerType,
                                                         NotificationType = LocalNotificationTypeEnum.ArrivalFlightDelay,
                                                 };

                        SetNotificationText(arrivalFlightDelay, null, arrivalFlightDelayed);
                        _localNotification.AddLocalNotification(arrivalFlightDelay);
                    }

                    // Advance is the mirror of delay. For the same sector and date pair, only one
                    // of the two can fire, because their differences have opposite signs.
                    var departureFlightAdvance = IsDepartureFlightAdvance(differences[sectorId]);
                    if (departureFlightAdvance != null)
                    {
                        _log.Debug(traceId, "Departure flight advanced");
                        var departureFlightAdvancedNotification = new LocalNotificationModel
                                                                  {
                                                                          Id = departureFlightAdvance.Id,
                                                                          OrderId = departureFlightAdvance.OrderId,
                                                                          SectorId = departureFlightAdvance.SectorId,
                                                                          SectorVirtualId = departureFlightAdvance.SectorVirtualId,
                                                                          OwnerType = ownerType,
                                                                          NotificationType = LocalNotificationTypeEnum.DepartureFlightAdvance,
                                                                  };

                        SetNotificationText(departureFlightAdvancedNotification, null, departureFlightAdvance);
                        _localNotification.AddLocalNotification(departureFlightAdvancedNotification);
                    }

                    // Arrival advance uses the same time-after-landing gate as the arrival delay.
                    var arrivalFlightAdvance = IsArrivalFlightAdvance(differences[sectorId]);
                    if (arrivalFlightAdvance != null)
                    {
                        _log.Debug(traceId, "Arrival flight advanced");
                        var arrivalFlightAdvancedNotification = new LocalNotificationModel
                                                                {
                                                                        Id = arrivalFlightAdvance.Id,
                                                                        OrderId = arrivalFlightAdvance.OrderId,
                                                                        SectorId = arrivalFlightAdvance.SectorId,
                                                                        SectorVirtualId = arrivalFlightAdvance.SectorVirtualId,
                                                                        OwnerType = ownerType,
                                                                        NotificationType = LocalNotificationTypeEnum.ArrivalFlightAdvance,
                                                                };

                        SetNotificationText(arrivalFlightAdvancedNotification, null, arrivalFlightAdvance);
                        _localNotification.AddLocalNotification(arrivalFlightAdvancedNotification);
                    }
                }

                // The checks from here on run for shared flights too. They are outside the
                // isSharedFlight block.
                var flightDiverted = IsFlightDiverted(differences[sectorId]);
                if (flightDiverted != null)
                {
                    _log.Debug(traceId, "Flight diverted");
                    var flightIsDivertedNotification = new LocalNotificationModel
                                                       {
                                                               Id = flightDiverted.Id,
                                                               OrderId = flightDiverted.OrderId,
                                                               SectorId = flightDiverted.SectorId,
                                                               SectorVirtualId = flightDiverted.SectorVirtualId,
                                                               OwnerType = ownerType,
                                                               NotificationType = LocalNotificationTypeEnum.FlightDiverted,
                                                       };

                    SetNotificationText(flightIsDivertedNotification, null, flightDiverted);
                    _localNotification.AddLocalNotification(flightIsDivertedNotification);
                }

                // Cancellation has no time-after-landing guard. It depends only on a change in the
                // actual status flags.
                var flightCancelled = IsFlightCancelled(differences[sectorId]);
                if (flightCancelled != null)
                {
                    _log.Debug(traceId, "Flight canceled");
                    var flightIsCancelledNotification = new LocalNotificationModel
                                                        {
                                                                Id = flightCancelled.Id,
                                                                OrderId = flightCancelled.OrderId,
                                                                SectorId = flightCancelled.SectorId,
                                                                SectorVirtualId = flightCancelled.SectorVirtualId,
                                                                OwnerType = ownerType,
                                                                NotificationType = LocalNotificationTypeEnum.FlightCancelled,
                                                        };

                    SetNotificationText(flightIsCancelledNotification, null, flightCancelled);
                    _localNotification.AddLocalNotification(flightIsCancelledNotification);
                }

                // Landing is reported when the status first reaches Landed. Its text includes the
                // localized arrival time taken from the variance.
                var flightLanded = IsFlightLanded(differences[sectorId]);
                if (flightLanded != null)
                {
                    _log.Debug(traceId, "Flight landed");
                    var flightLandedNotification = new LocalNotificationModel
                                                   {
                                                           Id = flightLanded.Id,
                                                           OrderId = flightLanded.OrderId,
                                                           SectorId = flightLanded.SectorId,
                                                           SectorVirtualId = flightLanded.SectorVirtualId,
                                                           OwnerType = ownerType,
                                                           NotificationType = LocalNotificationTypeEnum.FlightLanded,
                                                   };

                    SetNotificationText(flightLandedNotification, null, flightLanded);
                    _localNotification.AddLocalNotification(flightLandedNotification);
                }
            }
        }

        /// <summary>
        /// Compares all passengers' ticket numbers between the two order versions and raises at
        /// most one notification. TicketsIssued wins over TicketsReIssued. A non-null sharedTripKey
        /// turns the notification into a Foreign one with the Key as its Id.
        /// </summary>
        private void GenerateTicketsIssuanceNotifications(OrderViewModel oldOrder, OrderViewModel newOrder, string sharedTripKey = null)
        {
            // The trace id shows the trip Key for shared trips and the order id otherwise.
            var traceId = $"{nameof(NotificationManager)}.{nameof(GenerateTicketsIssuanceNotifications)}(Id:{(sharedTripKey ?? newOrder.OrderId)})";

            // Either version lacking passenger data means there is nothing to compare, so no
            // ticket notification is produced.
            if (oldOrder?.Air?.AirItineraryBest?.Passengers == null
                || newOrder?.Air?.AirItineraryBest?.Passengers == null)
            {
                return;
            }

            _log.Debug(traceId, "Check for changes");
            // Passengers whose TicketNumbers is null are skipped, and so are null entries inside a
            // list. All remaining numbers are collected into one array across all passengers.
            var oldTickets = oldOrder.Air.AirItineraryBest.Passengers
                                     .Where(t => t.TicketNumbers != null)
                                     .SelectMany(p => p.TicketNumbers)
                                     .Where(ot => ot != null)
                                     .ToArray();

            var newTickets = newOrder.Air.AirItineraryBest.Passengers
                                     .Where(t => t.TicketNumbers != null)
                                     .SelectMany(p => p.TicketNumbers)
                                     .Where(nt => nt != null)
                                     .ToArray();

            // Counted before duplicates are removed. For example, old [A, B] and new [A, B, C]
            // gives 3 > 2, so TicketsIssued fires even though A and B are unchanged.
            var newTicketsCount = newTickets.Length > oldTickets.Length;
            // Duplicates are removed only for the reissue test below, so one number listed under
            // two passengers doesn't count as a missing ticket.
            oldTickets = oldTickets.Distinct().ToArray();
            newTickets = newTickets.Distinct().ToArray();
            // True when any distinct old number is missing from the new set. Old [A, B] and new
            // [A, C] gives an intersection of {A}, 1 != 2, so it counts as reissued. Old [A, A]
            // and new [A] gives 1 == 1, so nothing fires. Equality is the default equality of the
            // ticket number type.
            var reIssuedTickets = oldTickets.Intersect(newTickets).Count() != oldTickets.Length;

            // A higher raw count is checked first, so a change that both adds and replaces tickets
            // is reported only as an issue.
            if (newTicketsCount)
            {
                // Id and owner follow the shared-trip rule described above. OrderId is always the
                // new order's id.
                var ticketsAreIssued = new LocalNotificationModel
                                       {
                                               Id = sharedTripKey ?? newOrder.OrderId,
                                               OrderId = newOrder.OrderId,
                                               OwnerType = sharedTripKey == null
                                                                   ? OwnerTypeEnum.Personal
                                                                   : OwnerTypeEnum.Foreign,
                                               NotificationType = LocalNotificationTypeEnum.TicketsIssued,
                                       };

                // The order is passed because both ticket texts are formatted with its order id.
                SetNotificationText(ticketsAreIssued, newOrder);
                _localNotification.AddLocalNotification(ticketsAreIssued);
            }
            else
            {
                // Reached only when the raw ticket count did not grow. A drop in count with every
                // old number still present produces no notification.
                if (reIssuedTickets)
                {
                    var ticketsReIssued = new LocalNotificationModel
                                          {
                                                  Id = sharedTripKey ?? newOrder.OrderId,
                                                  OrderId = newOrder.OrderId,
                                                  OwnerType = sharedTripKey == null
                                                                      ? OwnerTypeEnum.Personal
                                                                      : OwnerTypeEnum.Foreign,
                                                  NotificationType = LocalNotificationTypeEnum.TicketsReIssued,
                                          };

                    SetNotificationText(ticketsReIssued, newOrder);
                    _localNotification.AddLocalNotification(ticketsReIssued);
                }
            }
        }

        /// <summary>
        /// Returns the DepartureDate variance, or failing that the ArrivalDate variance, when the
        /// comparer marks a high-priority schedule change and that date moved by at least
        /// AllowedDelayPeriod in either direction. Returns null once the time after landing has
        /// reached the forbidden span.
        /// </summary>
        private SectorVariance IsInitialTimesChanged(IEnumerable<SectorVariance> sectorChanges)
        {
            // Time after flight must be over
            if (GetTimeAfterLanding(sectorChanges) >= GlobalConstants.FlightSpecific.ForbidNotificationAfterLandingSpan)
            {
                return null;
            }

            // The flag comes from the sector variances, so it is read per sector, apart from the
            // order-level ScheduleChangeType checked by the public methods.
            var isMajorChanged = sectorChanges.GetVarianceByName("IsHighPriorityScheduleChange");

            // A missing flag entry and a false new value are treated the same, and no
            // schedule-change notice is raised.
            if (isMajorChanged == null || Convert.ToBoolean(isMajorChanged.NewValue) == false)
            {
                return null;
            }

            var departureDate = GetDepartureDateVariance(sectorChanges);
            var arrivalDate = GetArrivalDateVariance(sectorChanges);

            // Duration() makes the difference absolute. With a scheduled departure moved from
            // 10:00 to 09:20, or from 10:00 to 10:40, the 40 minutes are compared with
            // AllowedDelayPeriod in both cases.
            if (!departureDate.OldValue.Equals(departureDate.NewValue))
            {
                if ((Convert.ToDateTime(departureDate.NewValue) - Convert.ToDateTime(departureDate.OldValue)).Duration() >= GlobalConstants.FlightSpecific.AllowedDelayPeriod)
                {
                    return departureDate;
                }
            }

            // Only reached when the departure date didn't qualify. So when both dates moved, the
            // departure variance is the one that is returned.
            if (!arrivalDate.OldValue.Equals(arrivalDate.NewValue))
            {
                if ((Convert.ToDateTime(arrivalDate.NewValue) - Convert.ToDateTime(arrivalDate.OldValue)).Duration() >= GlobalConstants.FlightSpecific.AllowedDelayPeriod)
                {
                    return arrivalDate;
                }
            }

            return null;
        }

        /// <summary>
        /// Reports a changed baggage value unless the flight has been on the ground for at least
        /// the forbidden span. The caller also requires a last sector or an airport change.
        /// </summary>
        private SectorVariance IsBaggageAssigned(IEnumerable<SectorVariance> sectorChanges)
        {
            var baggage = sectorChanges.GetVarianceByName("Baggage");

            // Any change counts, including a change to an empty value. The header text is then
            // formatted with the new value.
            if (!baggage.OldValue.Equals(baggage.NewValue))
            {
                if (GetTimeAfterLanding(sectorChanges) >= GlobalConstants.FlightSpecific.ForbidNotificationAfterLandingSpan)
                {
                    return null;
                }

                return baggage;
            }

            return null;
        }

        /// <summary>
        /// Reports a changed departure gate as long as the flight's actual status doesn't include
        /// the landed status that IsLanded checks for.
        /// </summary>
        private SectorVariance IsDepartureGateChanged(IEnumerable<SectorVariance> sectorChanges)
        {
            var departureGate = sectorChanges.GetVarianceByName("DepartureGate");

            if (!departureGate.OldValue.Equals(departureGate.NewValue))
            {
                if (IsLanded(sectorChanges))
                {
                    return null;
                }

                return departureGate;
            }

            return null;
        }

        /// <summary>
        /// Any change of the arrival gate value is returned. There is no landing or timing guard.
        /// </summary>
        private SectorVariance IsArrivalGateChanged(IEnumerable<SectorVariance> sectorChanges)
        {
            var arrivalGate = sectorChanges.GetVarianceByName("ArrivalGate");
            if (!arrivalGate.OldValue.Equals(arrivalGate.NewValue))
            {
                return arrivalGate;
            }

            return null;
        }

        /// <summary>
        /// A delay here means the best-known departure time is later than the scheduled one. It is
        /// measured against the new schedule value, not against the previous best value.
        /// </summary>
        private SectorVariance IsDepartureFlightDelayed(IEnumerable<SectorVariance> sectorChanges)
        {
            if (sectorChanges == null || IsLanded(sectorChanges))
            {
                return null;
            }

            // DepartureDateBest holds the current best estimate and DepartureDate the schedule.
            // Only the NewValue of the schedule variance is used.
            var newDate = GetDepartureDateBestVariance(sectorChanges);
            var oldDate = GetDepartureDateVariance(sectorChanges);

            // The check runs only when the best estimate itself changed in this update, so an
            // unchanged late estimate is not reported again.
            if (newDate != null && oldDate != null && !newDate.OldValue.Equals(newDate.NewValue))
            {
                // Scheduled 10:00 with the best estimate moved to 10:40 gives +40 minutes. This
                // qualifies when AllowedDelayPeriod is 40 minutes or less, and then the
                // best-estimate variance is returned.
                return Convert.ToDateTime(newDate.NewValue) - Convert.ToDateTime(oldDate.NewValue) >= GlobalConstants.FlightSpecific.AllowedDelayPeriod
                               ? newDate
                               : null;
            }

            return null;
        }

        /// <summary>
        /// Same rule as the departure delay, applied to ArrivalDateBest against ArrivalDate. It is
        /// gated by the time after landing rather than by landed status.
        /// </summary>
        private SectorVariance IsArrivalFlightDelayed(IEnumerable<SectorVariance> sectorChanges)
        {
            if (sectorChanges == null)
            {
                return null;
            }

            // -- The time after landing must response the time convention
            if (GetTimeAfterLanding(sectorChanges) >= GlobalConstants.FlightSpecific.ForbidNotificationAfterLandingSpan)
            {
                return null;
            }

            // Both variances are looked up by name and may be absent. The null checks below then
            // make the result null.
            var newDate = GetArrivalDateBestVariance(sectorChanges);
            var oldDate = GetArrivalDateVariance(sectorChanges);

            if (newDate != null && oldDate != null && !newDate.OldValue.Equals(newDate.NewValue))
            {
                // Best arrival minus scheduled arrival must reach the allowed period. An earlier
                // best estimate gives a negative span and never counts as a delay.
                return Convert.ToDateTime(newDate.NewValue) - Convert.ToDateTime(oldDate.NewValue) >= GlobalConstants.FlightSpecific.AllowedDelayPeriod
                               ? newDate
                               : null;
            }

            return null;
        }

        /// <summary>
        /// Mirror of the departure delay: schedule minus best estimate must reach the allowed
        /// period, so only a departure at least that much earlier qualifies.
        /// </summary>
        private SectorVariance IsDepartureFlightAdvance(IEnumerable<SectorVariance> sectorChanges)
        {
            if (sectorChanges == null || IsLanded(sectorChanges))
            {
                return null;
            }

            var newDate = GetDepartureDateBestVariance(sectorChanges);
            var oldDate = GetDepartureDateVariance(sectorChanges);

            if (newDate != null && oldDate != null && !newDate.OldValue.Equals(newDate.NewValue))
            {
                // Scheduled 10:00 with the best estimate moved to 09:30 gives 30 minutes, which is
                // reported when AllowedDelayPeriod is 30 minutes or less.
                return Convert.ToDateTime(oldDate.NewValue) - Convert.ToDateTime(newDate.NewValue) >= GlobalConstants.FlightSpecific.AllowedDelayPeriod
                               ? newDate
                               : null;
            }

            return null;
        }

        /// <summary>
        /// Mirror of the arrival delay, with the same time-after-landing gate and the operands
        /// swapped.
        /// </summary>
        private SectorVariance IsArrivalFlightAdvance(IEnumerable<SectorVariance> sectorChanges)
        {
            if (sectorChanges == null)
            {
                return null;
            }

            // -- The time after landing must response the time convention
            if (GetTimeAfterLanding(sectorChanges) >= GlobalConstants.FlightSpecific.ForbidNotificationAfterLandingSpan)
            {
                return null;
            }

            var newDate = GetArrivalDateBestVariance(sectorChanges);
            var oldDate = GetArrivalDateVariance(sectorChanges);

            if (newDate != null && oldDate != null && !newDate.OldValue.Equals(newDate.NewValue))
            {
                // A positive span here means the best arrival estimate is earlier than the
                // scheduled arrival.
                return Convert.ToDateTime(oldDate.NewValue) - Convert.ToDateTime(newDate.NewValue) >= GlobalConstants.FlightSpecific.AllowedDelayPeriod
                               ? newDate
                               : null;
            }

            return null;
        }

        /// <summary>
        /// Reports a change of the Status value to the diverted code, unless the flight has been on
        /// the ground for at least the forbidden span.
        /// </summary>
        private SectorVariance IsFlightDiverted(IEnumerable<SectorVariance> sectorChanges)
        {
            if (sectorChanges == null)
            {
                return null;
            }

            // -- The time after landing must response the time convention
            if (GetTimeAfterLanding(sectorChanges) >= GlobalConstants.FlightSpecific.ForbidNotificationAfterLandingSpan)
            {
                return null;
            }

            // The local variable holds the Status variance despite its name. Both the change test
            // and the code test read this one entry.
            var departureGate = sectorChanges.GetVarianceByName("Status");
            if (!departureGate.OldValue.Equals(departureGate.NewValue) &&
                departureGate.NewValue.ToString() == "D") // Hard-coded const for "Diverted" status
            {
                return departureGate;
            }
            return null;
        }

        /// <summary>
        /// Reports a change in the actual status flags when the new flags include Canceled. There
        /// is no timing guard.
        /// </summary>
        private SectorVariance IsFlightCancelled(IEnumerable<SectorVariance> sectorChanges)
        {
            var actualStatuses = GetActualStatusesVariance(sectorChanges);
            // HasFlag means Canceled combined with other flags still counts. The value must differ
            // from the old one, so a flight that was already cancelled isn't reported twice.
            if (!actualStatuses.OldValue.Equals(actualStatuses.NewValue) &&
                ((FlightStatusTypeEnum)actualStatuses.NewValue).HasFlag(FlightStatusTypeEnum.Canceled))
            {
                return actualStatuses;
            }

            return null;
        }

        /// <summary>
        /// Reports the first transition into the landed status, judged with IsOneOf on the old and
        /// new status values, within the allowed span after landing.
        /// </summary>
        private SectorVariance IsFlightLanded(IEnumerable<SectorVariance> sectorChanges)
        {
            if (sectorChanges == null || GetTimeAfterLanding(sectorChanges) >= GlobalConstants.FlightSpecific.ForbidNotificationAfterLandingSpan)
            {
                return null;
            }

            // With no ActualStatuses entry, there is no transition to detect and null is returned.
            var actualStatuses = GetActualStatusesVariance(sectorChanges);
            if (actualStatuses != null)
            {
                // Both values are cast directly to the flag enum, so the comparer must store them
                // as that enum type.
                var oldStatus = (FlightStatusTypeEnum)actualStatuses.OldValue;
                var newStatus = (FlightStatusTypeEnum)actualStatuses.NewValue;
                // Requiring that the old status was not landed makes this fire once per landing,
                // not on every later update.
                if (FlightStatusTypeEnum.Landed.IsOneOf(newStatus) &&
                    !FlightStatusTypeEnum.Landed.IsOneOf(oldStatus))
                {
                    return actualStatuses;
                }
            }

            return null;
        }

        /// <summary>
        /// Uses the FlightLanded member of the status enum, which is a different member from the
        /// Landed used by IsFlightLanded. A sector with no status entry counts as not landed.
        /// </summary>
        private bool IsLanded(IEnumerable<SectorVariance> sectorChanges)
        {
            var statuses = GetActulaStatuses(sectorChanges);
            if (FlightStatusTypeEnum.FlightLanded.IsOneOf(statuses))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Takes a List rather than an IEnumerable, unlike the other checks, and the caller passes
        /// the dictionary's list directly.
        /// </summary>
        private SectorVariance AreSeatsAssigned(List<SectorVariance> sectorChanges)
        {
            var seats = sectorChanges.GetVarianceByName("Seats");
            if (!seats.OldValue.Equals(seats.NewValue))
            {
                // Only a non-empty string counts as an assignment. Seats being cleared, or a value
                // that isn't a string, produces no notice.
                if (seats.NewValue is string seatsValue && string.IsNullOrEmpty(seatsValue) == false)
                {
                    return seats;
                }
            }

            return null;
        }

        /// <summary>
        /// Gives the time since landing from the TimeAfterLanding variance. The comparisons above
        /// use it against ForbidNotificationAfterLandingSpan.
        /// </summary>
        private TimeSpan GetTimeAfterLanding(IEnumerable<SectorVariance> sectorChanges)
        {
            var actualStatuses = sectorChanges.GetVarianceByName("TimeAfterLanding");
            // A missing entry gives TimeSpan.Zero. That only suppresses notifications if the
            // forbidden span is zero or less.
            if (actualStatuses == null)
            {
                return TimeSpan.Zero;
            }

            // Only the new value is used, and it is cast directly, so the comparer must store a
            // TimeSpan.
            return (TimeSpan)actualStatuses.NewValue;
        }

        /// <summary>
        /// Gives the current flag set from the ActualStatuses variance, for the landed test in
        /// IsLanded.
        /// </summary>
        private FlightStatusTypeEnum GetActulaStatuses(IEnumerable<SectorVariance> sectorChanges)
        {
            var actualStatuses = GetActualStatusesVariance(sectorChanges);
            if (actualStatuses == null)
            {
                // None stands for a missing status entry, so that IsLanded can test it without a
                // null check.
                return FlightStatusTypeEnum.None;
            }

            return (FlightStatusTypeEnum)actualStatuses.NewValue;
        }

        /// <summary>
        /// Sets Title and Message from the notification type. Each text is looked up in the content
        /// manager with a topic key, and an AppStrings resource is passed to NotEmpty as the
        /// alternative. Callers must pass the argument that the type's format uses: the order for
        /// order-level types, the sector variance for sector types, the shared trip for the two
        /// new-share types.
        /// </summary>
        private void SetNotificationText(LocalNotificationModel notificationModel, OrderViewModel order, SectorVariance sectorVariance = null, SharedTripViewModel sharedTrip = null)
        {
            // The switch covers each type that the processing methods create. Any other type
            // reaches the default branch.
            switch (notificationModel.NotificationType)
            {
                case LocalNotificationTypeEnum.NewOrder:
                    // Formats the message with order.OrderId, so order must be non-null for this
                    // type.
                    notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_NewOrder_H).NotEmpty(AppStrings.Notification_NewOrder_Header);
                    notificationModel.Message = string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_NewOrder).NotEmpty(AppStrings.Notification_NewOrder_Message), order.OrderId);
                    break;
                case LocalNotificationTypeEnum.NewSharedOrder:
                    // The order's AirItineraryBest supplies the route title. The caller has
                    // already ensured that Air is present for a new shared order.
                    var itinerary = sharedTrip?.Order.Air.AirItineraryBest;
                    notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_NewSharedTrip_H).NotEmpty(AppStrings.Notification_NewSharedTrip_Header);
                    notificationModel.Message = string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_NewSharedTrip).NotEmpty(AppStrings.Notification_NewSharedTrip_Message), sharedTrip?.MakerName, itinerary?.ItineraryRouteTitle);
                    break;
                case LocalNotificationTypeEnum.NewFlight:
                    notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_NewSharedFlt_H).NotEmpty(AppStrings.Notification_NewSharedFlight_Header);
                    // The locations come from the shared trip's sector, which the caller checked
                    // for null before creating this notification type.
                    notificationModel.Message = string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_NewSharedFlt).NotEmpty(AppStrings.Notification_NewSharedFlight_Message), sharedTrip?.MakerName, sharedTrip?.Sector.DepartureLocation.LocationID, sharedTrip?.Sector.ArrivalLocation.LocationID);
                    break;
                case LocalNotificationTypeEnum.ScheduleChangeMajor:
                    notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_SChange_Major_H).NotEmpty(AppStrings.Notification_ScheduleChangeMajor_Header);
                    notificationModel.Message = string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_SChange_Major).NotEmpty(AppStrings.Notification_ScheduleChangeMajor_Message), order.OrderId);
                    break;
                case LocalNotificationTypeEnum.ScheduleChange:
                    notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_SChange_H).NotEmpty(AppStrings.Notification_ScheduleChange_Header);
                    // Uses the variance's OrderId instead of an order object, because this type
                    // comes from a sector-level check.
                    notificationModel.Message = string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_SChange).NotEmpty(AppStrings.Notification_ScheduleChange_Message), sectorVariance.OrderId);
                    break;
                case LocalNotificationTypeEnum.DepatureGateChange:
                    notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_DepGateChanged_H).NotEmpty(AppStrings.Notification_DepartureGateChanged_Header);
                    notificationModel.Message = string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_DepGateChanged).NotEmpty(AppStrings.Notification_DepartureGateChanged_Message), sectorVariance.FlightNumber);
                    break;
                case LocalNotificationTypeEnum.ArrivalGateChange:
                    notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_ArrivalGateChg_H).NotEmpty(AppStrings.Notification_ArrivalGateChanged_Header);
                    notificationModel.Message = string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_ArrivalGateChg).NotEmpty(AppStrings.Notification_ArrivalGateChanged_Message), sectorVariance.FlightNumber);
                    break;
                case LocalNotificationTypeEnum.BaggageClaimAssigned:
                    // The only title that is formatted: it takes the variance's new value. The
                    // message, like the other sector types, uses the flight number.
                    notificationModel.Title = string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_BgClaimAssgnd_H).NotEmpty(AppStrings.Notification_BaggageClaimAssigned_Header), sectorVariance.NewValue);
                    notificationModel.Message = string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_BgClaimAssgnd).NotEmpty(AppStrings.Notification_BaggageClaimAssigned_Message), sectorVariance.FlightNumber);
                    break;
                case LocalNotificationTypeEnum.DepartureFlightDelay:
                    notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_DepFltDelay_H).NotEmpty(AppStrings.Notification_DepartureFlightDelay_Header);
                    notificationModel.Message = string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_DepFltDelay).NotEmpty(AppStrings.Notification_DepartureFlightDelay_Message), sectorVariance.FlightNumber);
                    break;
                case LocalNotificationTypeEnum.DepartureFlightAdvance:
                    notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_DepFltAdvance_H).NotEmpty(AppStrings.Notification_DepartureFlightAdvance_Header);
                    notificationModel.Message = string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_DepFltAdvance).NotEmpty(AppStrings.Notification_DepartureFlightAdvance_Message), sectorVariance.FlightNumber);
                    break;
                case LocalNotificationTypeEnum.ArrivalFlightDelay:
                    notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_ArrivalDelay_H).NotEmpty(AppStrings.Notification_ArrivalDelay_Header);
                    notificationModel.Message = string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_ArrivalDelay).NotEmpty(AppStrings.Notification_ArrivalDelay_Message), sectorVariance.FlightNumber);
                    break;
                case LocalNotificationTypeEnum.ArrivalFlightAdvance:
                    notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_ArrivalAdvance_H).NotEmpty(AppStrings.Notification_ArrivalAdvance_Header);
                    notificationModel.Message = string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_ArrivalAdvance).NotEmpty(AppStrings.Notification_ArrivalAdvance_Message), sectorVariance.FlightNumber);
                    break;
                case LocalNotificationTypeEnum.FlightDiverted:
                    notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_FltDiverted_H).NotEmpty(AppStrings.Notification_FlightDiverted_Header);
                    notificationModel.Message = string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_FltDiverted).NotEmpty(AppStrings.Notification_FlightDiverted_Message), sectorVariance.FlightNumber);
                    break;
                case LocalNotificationTypeEnum.FlightCancelled:
                    notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_FltCancelled_H).NotEmpty(AppStrings.Notification_FlightCancelled_Header);
                    notificationModel.Message = string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_FltCancelled).NotEmpty(AppStrings.Notification_FlightCancelled_Message), sectorVariance.FlightNumber);
                    break;
                case LocalNotificationTypeEnum.FlightLanded:
                    // The arrival time comes from the variance's ArrivalDate, converted with
                    // LocalizedTime(true) before it goes into the message together with the flight
                    // number.
                    var arrivalTime = sectorVariance.ArrivalDate.LocalizedTime(true);
                    notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_FltLanded_H).NotEmpty(AppStrings.Notification_FlightLanded_Header);
                    notificationModel.Message = string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_FltLanded).NotEmpty(AppStrings.Notification_FlightLanded_Message), sectorVariance.FlightNumber, arrivalTime);
                    break;
                case LocalNotificationTypeEnum.TicketsIssued:
                    notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_TicketsIssued_H).NotEmpty(AppStrings.Notification_TicketsIssued_Header);
                    notificationModel.Message = string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_TicketsIssued).NotEmpty(AppStrings.Notification_TicketsIssued_Message), order.OrderId);
                    break;
                case LocalNotificationTypeEnum.TicketsReIssued:
                    notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_TicketsReissued_H).NotEmpty(AppStrings.Notification_TicketsReissued_Header);
                    notificationModel.Message = string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_TicketsReissued).NotEmpty(AppStrings.Notification_TicketsReissued_Message), order.OrderId);
                    break;
                case LocalNotificationTypeEnum.SeatsAssigned:
                    notificationModel.Title = _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_SeatsAssigned_H).NotEmpty(AppStrings.Notification_SeatsAssigned_Header);
                    notificationModel.Message = string.Format(_contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_Notif_SeatsAssigned).NotEmpty(AppStrings.Notification_SeatsAssigned_Message), sectorVariance.FlightNumber);
                    break;

                default:
                    // Reached for any other notification type. The exception goes up to the public
                    // method's catch block, where it is logged and stops any further notifications
                    // for that update.
                    throw new ArgumentException();
            }
        }

        #region Property Getters

        /// <summary>
        /// These getters name the variance keys the checks read. Changing a string here changes
        /// which comparer entry is looked up.
        /// </summary>
        private static SectorVariance GetActualStatusesVariance(IEnumerable<SectorVariance> sectorVariances)
        {
            return sectorVariances.GetVarianceByName("ActualStatuses");
        }

        /// <summary>
        /// Scheduled arrival. Its NewValue is the baseline for the arrival delay and advance
        /// checks.
        /// </summary>
        private static SectorVariance GetArrivalDateVariance(IEnumerable<SectorVariance> sectorChanges)
        {
            return sectorChanges.GetVarianceByName("ArrivalDate");
        }

        /// <summary>
        /// Best-known arrival. Whether it changed decides if the arrival delay or advance checks
        /// run at all.
        /// </summary>
        private static SectorVariance GetArrivalDateBestVariance(IEnumerable<SectorVariance> sectorChanges)
        {
            return sectorChanges.GetVarianceByName("ArrivalDateBest");
        }

        /// <summary>
        /// Scheduled departure. It is the baseline for the departure checks, and it is also
        /// compared old against new in IsInitialTimesChanged.
        /// </summary>
        private static SectorVariance GetDepartureDateVariance(IEnumerable<SectorVariance> sectorChanges)
        {
            return sectorChanges.GetVarianceByName("DepartureDate");
        }

        /// <summary>
        /// Best-known departure, the moving value that the departure delay and advance checks
        /// compare with the schedule.
        /// </summary>
        private static SectorVariance GetDepartureDateBestVariance(IEnumerable<SectorVariance> sectorChanges)
        {
            return sectorChanges.GetVarianceByName("DepartureDateBest");
        }

        #endregion
    }
}
