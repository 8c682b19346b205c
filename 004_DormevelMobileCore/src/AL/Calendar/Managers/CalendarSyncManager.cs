/*
 * Keeps flight events in the user's device calendar matched to upcoming air orders, and tracks
 * when to show prompts about calendar syncing. SyncFlightEvents builds the wanted events from
 * order sectors and compares them with the events stored in the flight-event repository. It
 * deletes stored events that are no longer wanted, then adds the missing ones and stores each
 * added event so the next run can compare against it. Prompt state lives in one deposit record
 * under UserCalendarSyncInfoLabel, holding a serialized CalendarSyncInfo. A failed sync sets its
 * failed flag and turns the IsCalendarSyncFlight setting off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.Calendar.Managers.Contracts;
using Dormevel.Mobile.Core.AL.Calendar.Models;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.AL.Calendar.Managers
{
    public sealed class CalendarSyncManager: ICalendarSyncManager
    {
        /// <summary>
        /// Prefix for every log entry written by this class.
        /// </summary>
        private const string Caller = "CalendarSyncManager";

        
        /// <summary>
        /// Holds one row per event this class added to the calendar, with the serialized event. The
        /// rows are the record of what is currently in the calendar, and syncing compares against
        /// them.
        /// </summary>
        private readonly IRepository<CalendarEventFlightEntity> _eventFlightRepository;
        private readonly ICalendarManager _calendarManager;
        private readonly IOrderManager _orderManager;
        private readonly IRepository<OrderEntity> _orderRepository;
        private readonly IAppSettingsManager _appSettingsManager;
        private readonly ILogger _logger;
        /// <summary>
        /// Label-keyed records: the sync-dialog info record and the one-time tips marker.
        /// </summary>
        private readonly IRepository<DepositEntity> _depositRepository;

        public CalendarSyncManager(IRepository<CalendarEventFlightEntity> eventFlightRepository, ICalendarManager calendarManager, IOrderManager orderManager, IRepository<OrderEntity> orderRepository, IAppSettingsManager appSettingsManager, ILogger logger, IRepository<DepositEntity> depositRepository)
        {
            _eventFlightRepository = eventFlightRepository;
            _calendarManager = calendarManager;
            _orderManager = orderManager;
            _orderRepository = orderRepository;
            _appSettingsManager = appSettingsManager;
            _logger = logger;
            _depositRepository = depositRepository;
        }

        #region ITM - 16588

        /// <summary>
        /// Returns false when syncing is already on. Returns true when no info record exists yet.
        /// Stops once the show count exceeds 3: counts 0 to 3 still pass, so with
        /// MarkSyncDialogAsShowed after each show the dialog appears at most four times. Between
        /// those shows it returns true only when the first upcoming order differs from the one
        /// recorded at the last show.
        /// </summary>
        public bool IsNeedToShowCalendarSyncDialog()
        {
            var settings = _appSettingsManager.GetSettings();

            if (settings.IsCalendarSyncFlight)
            {
                return false;
            }
            
            var deposit = _depositRepository.FirstOrDefault(m => m.Label.Equals(GlobalConstants.DepositLabel.UserCalendarSyncInfoLabel));

            if (string.IsNullOrEmpty(deposit?.Data))
            {
                return true;
            }

            var info = BaseEntity.Deserialize<CalendarSyncInfo>(deposit.Data);

            if (info.SyncDialogShowTimes > 3)
            {
                return false;
            }
            
            // Without an upcoming order there is nothing to offer syncing for.
            var order = GetFirstUpcomingOrder();

            if (order == null)
            {
                return false;
            }

            //if order the same then --> return false
            return !string.Equals(info.SyncDialogOrderId, order.OrderId, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Records a show by storing the current first upcoming order id (empty when there is none)
        /// and raising the count. A new record starts at 1, and a record with empty data also ends
        /// at 1 because a fresh info object starts at 0 and is incremented. Other fields of an
        /// existing record are kept.
        /// </summary>
        public void MarkSyncDialogAsShowed()
        {
            var deposit = _depositRepository.FirstOrDefault(m => m.Label.Equals(GlobalConstants.DepositLabel.UserCalendarSyncInfoLabel));
            var order = GetFirstUpcomingOrder();
            var model = order != null? order.OrderId : string.Empty;
            
            if (deposit != null)
                
            {
                var info = string.IsNullOrEmpty(deposit.Data) ? new CalendarSyncInfo{SyncDialogOrderId = model} : BaseEntity.Deserialize<CalendarSyncInfo>(deposit.Data);
                info.SyncDialogOrderId = model;
                info.SyncDialogShowTimes++;
                
                deposit.UpdateDateUtc = DateTime.UtcNow;
                deposit.Data = BaseEntity.Serialize(info);
                _depositRepository.Update(deposit);
            }
            else
            {
                _depositRepository.Insert(new DepositEntity
                {
                    CreateDateUtc = DateTime.UtcNow,
                    UpdateDateUtc = DateTime.UtcNow,
                    Label = GlobalConstants.DepositLabel.UserCalendarSyncInfoLabel,
                    Data = BaseEntity.Serialize(new CalendarSyncInfo
                    {
                        SyncDialogOrderId = model,
                        SyncDialogShowTimes = 1
                    })
                });
            }
        }

        /// <summary>
        /// A missing record or empty data means no failure has been recorded, so the dialog is not
        /// needed.
        /// </summary>
        public bool IsNeedToShowFailedSyncDialog()
        {
            var deposit = _depositRepository.FirstOrDefault(m => m.Label.Equals(GlobalConstants.DepositLabel.UserCalendarSyncInfoLabel));

            if (string.IsNullOrEmpty(deposit?.Data))
                return false;
                

            var info = BaseEntity.Deserialize<CalendarSyncInfo>(deposit.Data);
            
            return info.IsSyncFailed;
        }

        /// <summary>
        /// Sets the failed flag and keeps the show count and order id of an existing record. Called
        /// from the catch block of SyncFlightEvents.
        /// </summary>
        public void SetNeedToShowFailedSyncDialog()
        {
            var deposit = _depositRepository.FirstOrDefault(m => m.Label.Equals(GlobalConstants.DepositLabel.UserCalendarSyncInfoLabel));

            if (deposit != null)
                
            {
                var info = string.IsNullOrEmpty(deposit.Data) ? new CalendarSyncInfo() : BaseEntity.Deserialize<CalendarSyncInfo>(deposit.Data);
                info.IsSyncFailed = true;
                
                deposit.UpdateDateUtc = DateTime.UtcNow;
                deposit.Data = BaseEntity.Serialize(info);
                _depositRepository.Update(deposit);
            }
            else
            {
                _depositRepository.Insert(new DepositEntity
                {
                    CreateDateUtc = DateTime.UtcNow,
                    UpdateDateUtc = DateTime.UtcNow,
                    Label = GlobalConstants.DepositLabel.UserCalendarSyncInfoLabel,
                    Data = BaseEntity.Serialize(new CalendarSyncInfo
                    {
                        IsSyncFailed = true
                    })
                });
            }
        }

        /// <summary>
        /// Clears the failed flag after the failure dialog is shown. A record with data is updated;
        /// in every other case a new record holding only the cleared flag is inserted.
        /// </summary>
        public void MarkFailedSyncDialogAsShowed()
        {
            var deposit = _depositRepository.FirstOrDefault(m => m.Label.Equals(GlobalConstants.DepositLabel.UserCalendarSyncInfoLabel));

            if (!string.IsNullOrEmpty(deposit?.Data))
                
            {
                var info = BaseEntity.Deserialize<CalendarSyncInfo>(deposit.Data);
                info.IsSyncFailed = false;
                
                deposit.UpdateDateUtc = DateTime.UtcNow;
                deposit.Data = BaseEntity.Serialize(info);
                _depositRepository.Update(deposit);
            }
            else
            {
                _depositRepository.Insert(new DepositEntity
                {
                    CreateDateUtc = DateTime.UtcNow,
                    UpdateDateUtc = DateTime.UtcNow,
                    Label = GlobalConstants.DepositLabel.UserCalendarSyncInfoLabel,
                    Data = BaseEntity.Serialize(new CalendarSyncInfo
                    {
                        IsSyncFailed = false
                    })
                });
            }
        }

        #endregion

        /// <summary>
        /// Because the method is async void, callers cannot await it; all exceptions are handled
        /// inside it.
        /// </summary>
        public async void SyncFlightEvents(string orderId = "")
        {
            try
            {
                _logger.Debug($"{Caller}.SyncFlightEvents()", string.Empty);

                var userCalendar = _calendarManager.GetUserCalendar();

                // Does nothing unless a user calendar exists and the user has turned flight
                // syncing on.
                if (userCalendar == null || !_appSettingsManager.GetSettings().IsCalendarSyncFlight)
                {
                    _logger.Debug($"{Caller}.SyncFlightEvents()", "Didn't find User Calendar");
                    return;
                }

                // Decides when a stored event and a generated event count as the same event.
                var comparer = new CalendarEventFlight.CalendarEventFlightComparer();

                // Built into an array once so the Contains checks below do not query orders again.
                var generatedEvents = GetFlightEvents().ToArray();

                // Pairs each stored row with its deserialized event, so a stale event can be
                // deleted by its row Id.
                var currentEvents = GetFlightEventEntities().Select(p => new
                {
                    entity = p,
                    flightEvent = BaseEntity.Deserialize<CalendarEventFlight>(p.CalendarEvent)
                }).ToArray();

                // Stored events with no matching generated event are stale. For example, stored
                // {A, B} and generated {B, C} give A to remove; C is added below, and B is left
                // alone.
                var eventEntitiesToRemove = currentEvents
                    .Where(p => !Enumerable.Contains(generatedEvents, p.flightEvent, comparer))
                    .Select(p => p.entity)
                    .ToArray();

                _logger.Debug($"{Caller}.SyncFlightEvents()", $"Found {eventEntitiesToRemove.Length} events to remove from calendar");

                // Generated events with no stored match are new and go to the calendar.
                var eventsToAdd = generatedEvents
                    .Where(p => !Enumerable.Contains(currentEvents.Select(ce => ce.flightEvent), p, comparer))
                    .ToArray();

                _logger.Debug($"{Caller}.SyncFlightEvents()", $"Found {eventsToAdd.Length} events to be added to caledar");

                // Removals run before additions, one event at a time, each awaited in turn.
                await RemoveEvents(userCalendar, eventEntitiesToRemove);
                await AddEvents(userCalendar, eventsToAdd);
            }
            catch (Exception e)
            {
                // Any failure while reading, deleting or adding is logged. It then flags the
                // failure dialog and turns the sync setting off, so no more syncs run until the
                // user turns it back on.
                _logger.Debug($"{Caller}.SyncFlightEvents()", e.Message, e.InnerException);

                #region ITM - 16588

                SetNeedToShowFailedSyncDialog();
                
                var settings = _appSettingsManager.GetSettings();
                settings.IsCalendarSyncFlight = false;
                _appSettingsManager.UpdateSettings(settings);

                #endregion
            }
        }

        /// <summary>
        /// Runs on the thread pool. Each calendar event is deleted first, and its row is removed
        /// only when the deletion reports success. When there is no calendar or
        /// isNeedToDeleteFromCalendar is false, nothing is deleted, not even repository rows.
        /// </summary>
        public async Task RemoveAllEvents(bool isNeedToDeleteFromCalendar = true)
        {
            await Task.Run(async () =>
            {
                _logger.Debug($"{Caller}.RemoveAllEvents()", string.Empty);

                var userCalendar = _calendarManager.GetUserCalendar();

                var eventEntities = _eventFlightRepository.All().Where(m => !string.IsNullOrEmpty(m.CalendarEvent)).ToList();

                _logger.Debug($"{Caller}.RemoveAllEvents()", $"{eventEntities.Count} Events were deleted");

                if (eventEntities.Any() && userCalendar != null && isNeedToDeleteFromCalendar) 
                {
                    foreach (var userEvent in eventEntities)
                    {
                        // The stored text is read back as a CalendarEvent, which holds what the
                        // calendar manager needs to find the event.
                        var result = await _calendarManager.DeleteEventAsync(userCalendar, BaseEntity.Deserialize<CalendarEvent>(userEvent.CalendarEvent));

                        if (result)
                        {
                            _eventFlightRepository.Delete(userEvent.Id);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Returns true once: the first call inserts a marker record, and every later call finds
        /// that record and returns false.
        /// </summary>
        public bool IsNeedToShowTipsScreen()
        {
            var label = GlobalConstants.DepositLabel.UserCalendarTipsForCalendar;

            var deposit = _depositRepository.FirstOrDefault(entity => label.Equals(entity.Label));

            if (deposit != null)
            {
                return false;
            }

            _depositRepository.Insert(new DepositEntity
            {
                Label = label,
                CreateDateUtc = DateTime.UtcNow,
                Data = "true"
            });

            return true;
        }

        /// <summary>
        /// With an empty orderId all rows are returned; otherwise only rows for that order, matched
        /// without regard to case. Rows without a stored event are ignored in both cases.
        /// </summary>
        private IEnumerable<CalendarEventFlightEntity> GetFlightEventEntities(string orderId = "")
        {
            return string.IsNullOrEmpty(orderId) 
                ? _eventFlightRepository.All().Where(m => !string.IsNullOrEmpty(m.CalendarEvent)).ToList() 
                : _eventFlightRepository.All().Where(m => !string.IsNullOrEmpty(m.CalendarEvent) && m.OrderId.Equals(orderId, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        /// <summary>
        /// Uses every upcoming order when orderId is empty, or the single requested order. An
        /// unknown order id gives an empty list. Each remaining sector of an order's best itinerary
        /// becomes one event.
        /// </summary>
        private IEnumerable<CalendarEventFlight> GetFlightEvents(string orderId = "")
        {
            var orderModels = new List<OrderViewModel>();

            if (string.IsNullOrEmpty(orderId))
            {
                orderModels = _orderManager.GetAllUpcomings();
            }
            else
            {
                var orderModel = _orderManager.Get(orderId);
                if (orderModel != null)
                {
                    orderModels.Add(orderModel);
                }
            }

            var events = new List<CalendarEventFlight>();

            foreach (var order in orderModels)
            {
                // Passenger names go into the event description, which stays empty when the order
                // has no passengers.
                var passengers = order.Air.AirItineraryBest.Passengers.Select(m => m.FullName).ToList();

                // Sectors with status "C" are left out in any letter case, because the status is
                // upper-cased before the check.
                var sectors = order.Air.AirItineraryBest.Legs.SelectMany(l => l.Sectors).Where(m => m.Status.ToUpper() != "C").ToList();

                // Start and end dates, and the departure and arrival dates, all come from the
                // sector's best UTC times. The title fills the format with the flight number and
                // "departure - arrival" location ids. Id stays unset until AddEvents.
                events.AddRange(sectors.Select(s => new CalendarEventFlight
                {
                    OrderId = order.OrderId,
                    SectorVirtualId = s.SectorVirtualId,
                    Title = string.Format(AppStrings.Calendar_FlightEvent_Title, s.FlightNumber, $"{s.DepartureLocation.LocationID} - {s.ArrivalLocation.LocationID}"),
                    Description = Enumerable.Any(passengers) ? string.Format(AppStrings.Calendar_FlightEvent_Description, string.Join(", ", passengers)) : string.Empty,
                    StartDate = s.DepartureDateBestUtc,
                    EndDate = s.ArrivalDateBestUtc,
                    DepartureDateUtc = s.DepartureDateBestUtc,
                    ArrivalDateUtc = s.ArrivalDateBestUtc
                }));
            }

            return events;
        }

        private async Task RemoveEvents(Models.Calendar userCalendar, IEnumerable<CalendarEventFlightEntity> eventEntities)
        {
            // Arrays pass through as they are; other sequences are materialized so they are
            // enumerated only once.
            var collection = eventEntities as CalendarEventFlightEntity[] ?? eventEntities.ToArray();
            if (collection.Any())
            {
                foreach (var upcomingEventEntity in collection)
                {
                    var result = await _calendarManager.DeleteEventAsync(userCalendar, BaseEntity.Deserialize<CalendarEvent>(upcomingEventEntity.CalendarEvent));

                    // A failed deletion keeps the row, so the next sync still finds it stale and
                    // tries the deletion again.
                    if (result)
                    {
                        _eventFlightRepository.Delete(upcomingEventEntity.Id);
                    }
                }
            }
        }

        private async Task AddEvents(Models.Calendar userCalendar, IEnumerable<CalendarEventFlight> events)
        {
            var flightEvents = events as CalendarEventFlight[] ?? events.ToArray();
            if (Enumerable.Any(flightEvents))
            {
                foreach (var flightEvent in flightEvents)
                {
                    // Events that arrive before they depart are skipped and never stored. Each
                    // later sync therefore finds them missing again and skips them again.
                    if (flightEvent.ArrivalDateUtc < flightEvent.DepartureDateUtc)
                    {
                        continue;
                    }

                    // The id returned by the calendar is set on the event before it is serialized,
                    // so later deletions can find the event in the calendar.
                    flightEvent.Id = await _calendarManager.AddOrUpdateEventAsync(userCalendar, flightEvent);

                    // The row is written only after the calendar add returns. If the add throws,
                    // no row is written and the exception reaches the catch block in
                    // SyncFlightEvents.
                    _eventFlightRepository.Insert(new CalendarEventFlightEntity
                    {
                        CreateDateUtc = DateTime.UtcNow,
                        UpdateDateUtc = DateTime.UtcNow,
                        CalendarEvent = BaseEntity.Serialize(flightEvent),
                        OrderId = flightEvent.OrderId,
                        DepartureDateUtc = flightEvent.DepartureDateUtc,
                        ArrivalDateUtc = flightEvent.ArrivalDateUtc
                    });
                    
                    _logger.Debug($"{Caller}.AddEvents()", $"Added Event: {flightEvent.Title} to {userCalendar.Name}");
                }
            }
        }

        /// <summary>
        /// Picks the first order in repository order that is upcoming by air and has a non-empty
        /// order payload; returns null when none qualifies.
        /// </summary>
        private OrderEntity GetFirstUpcomingOrder()
        {
            var orders = _orderRepository.Where(entity => entity.IsOrderUpcomingByAir());
            return orders.Where(m => !string.IsNullOrEmpty(m.Order)).FirstOrDefault();
        }
    }
}
