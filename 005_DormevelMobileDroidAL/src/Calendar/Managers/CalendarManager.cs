using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.Database;
using Android.Provider;
using Dormevel.Mobile.Core.AL.Calendar.Managers;
using Dormevel.Mobile.Core.AL.Calendar.Managers.Contracts;
using Dormevel.Mobile.Core.AL.Calendar.Models;
using Dormevel.Mobile.Core.AL.Calendar.Utils;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.Calendar.Utils;
using CalendarModel = Dormevel.Mobile.Core.AL.Calendar.Models.Calendar;

namespace Dormevel.Mobile.Droid.AL.Calendar.Managers
{
    /// <summary>
    /// Reads and writes the device calendars and their events through the calendar content
    /// provider; the user's chosen calendar is kept by the base class. Provider work runs off the
    /// calling thread, and a provider failure is raised as PlatformException.
    /// </summary>
    public class CalendarManager : CalendarManagerBase, ICalendarManager
    {
        private const string Caller = "CalendarManager";

        /// <summary>
        /// Name of the account that owns calendars this app creates on the device.
        /// </summary>
        private const string LocalAccountName = "Dormevel";

        private static readonly string[] CalendarsProjection =
        {
            CalendarContract.Calendars.InterfaceConsts.Id,
            CalendarContract.Calendars.InterfaceConsts.CalendarDisplayName,
            CalendarContract.Calendars.InterfaceConsts.CalendarColor,
            CalendarContract.Calendars.InterfaceConsts.CalendarAccessLevel,
        };

        private static readonly string[] EventsProjection =
        {
            CalendarContract.Events.InterfaceConsts.Id,
            CalendarContract.Events.InterfaceConsts.Title,
            CalendarContract.Events.InterfaceConsts.Description,
            CalendarContract.Events.InterfaceConsts.EventLocation,
            CalendarContract.Events.InterfaceConsts.Dtstart,
            CalendarContract.Events.InterfaceConsts.Dtend,
            CalendarContract.Events.InterfaceConsts.AllDay,
        };

        private static ContentResolver ContentResolver => Android.App.Application.Context.ContentResolver;

        public CalendarManager(IRepository<DepositEntity> depositRepository, ILogger logger)
            : base(depositRepository, logger)
        {
        }

        public Task<IList<CalendarModel>> GetCalendarsAsync()
        {
            return RunOnProvider<IList<CalendarModel>>(nameof(GetCalendarsAsync), () =>
                QueryCalendars(null, null));
        }

        /// <summary>
        /// Null when no calendar has this id.
        /// </summary>
        public Task<CalendarModel> GetCalendarByIdAsync(string externalId)
        {
            return RunOnProvider(nameof(GetCalendarByIdAsync), () =>
            {
                var calendars = QueryCalendars($"{CalendarContract.Calendars.InterfaceConsts.Id} = ?", new[] { externalId });
                return calendars.Count > 0 ? calendars[0] : null;
            });
        }

        /// <summary>
        /// Events of the calendar that overlap the period from start to end; deleted events are
        /// left out.
        /// </summary>
        public Task<IList<CalendarEvent>> GetEventsAsync(CalendarModel calendar, DateTime start, DateTime end)
        {
            return RunOnProvider<IList<CalendarEvent>>(nameof(GetEventsAsync), () =>
                QueryEvents(
                    $"{CalendarContract.Events.InterfaceConsts.CalendarId} = ? AND " +
                    $"{CalendarContract.Events.InterfaceConsts.Dtend} >= ? AND " +
                    $"{CalendarContract.Events.InterfaceConsts.Dtstart} <= ? AND " +
                    $"{CalendarContract.Events.InterfaceConsts.Deleted} != 1",
                    new[]
                    {
                        calendar.Id,
                        DateConversions.GetDateAsAndroidMs(start).ToString(),
                        DateConversions.GetDateAsAndroidMs(end).ToString()
                    }));
        }

        /// <summary>
        /// Null when no event has this id or the event was deleted.
        /// </summary>
        public Task<CalendarEvent> GetEventByIdAsync(string externalId)
        {
            return RunOnProvider(nameof(GetEventByIdAsync), () =>
            {
                var events = QueryEvents(
                    $"{CalendarContract.Events.InterfaceConsts.Id} = ? AND {CalendarContract.Events.InterfaceConsts.Deleted} != 1",
                    new[] { externalId });
                return events.Count > 0 ? events[0] : null;
            });
        }

        /// <summary>
        /// A calendar with an id is renamed and recoloured; one without an id is created as a
        /// local calendar of this app, and its new id is put on the model.
        /// </summary>
        public Task AddOrUpdateCalendarAsync(CalendarModel calendar)
        {
            return RunOnProvider(nameof(AddOrUpdateCalendarAsync), () =>
            {
                var values = new ContentValues();
                values.Put(CalendarContract.Calendars.InterfaceConsts.CalendarDisplayName, calendar.Name);
                if (!string.IsNullOrEmpty(calendar.Color))
                    values.Put(CalendarContract.Calendars.InterfaceConsts.CalendarColor, Android.Graphics.Color.ParseColor(calendar.Color).ToArgb());

                if (!string.IsNullOrEmpty(calendar.Id))
                {
                    ContentResolver.Update(
                        ContentUris.WithAppendedId(CalendarContract.Calendars.ContentUri, long.Parse(calendar.Id)), values, null, null);
                    return true;
                }

                values.Put(CalendarContract.Calendars.InterfaceConsts.AccountName, LocalAccountName);
                values.Put(CalendarContract.Calendars.InterfaceConsts.AccountType, CalendarContract.AccountTypeLocal);
                values.Put(CalendarContract.Calendars.InterfaceConsts.OwnerAccount, LocalAccountName);
                values.Put(CalendarContract.Calendars.InterfaceConsts.CalendarAccessLevel, (int)CalendarAccess.AccessOwner);
                values.Put(CalendarContract.Calendars.InterfaceConsts.Visible, 1);
                values.Put(CalendarContract.Calendars.InterfaceConsts.SyncEvents, 1);

                // Only a sync adapter may create calendars, so the insert is made as the local
                // account's sync adapter.
                var uri = CalendarContract.Calendars.ContentUri.BuildUpon()
                    .AppendQueryParameter(CalendarContract.CallerIsSyncadapter, "true")
                    .AppendQueryParameter(CalendarContract.Calendars.InterfaceConsts.AccountName, LocalAccountName)
                    .AppendQueryParameter(CalendarContract.Calendars.InterfaceConsts.AccountType, CalendarContract.AccountTypeLocal)
                    .Build();

                var inserted = ContentResolver.Insert(uri, values);
                if (inserted == null)
                    throw new PlatformException($"Calendar {calendar.Name} was not created", null);

                calendar.Id = inserted.LastPathSegment;
                return true;
            });
        }

        /// <summary>
        /// An event whose id is still in the calendar is updated in place; any other event is
        /// inserted. Returns the event id in the calendar.
        /// </summary>
        public Task<string> AddOrUpdateEventAsync(CalendarModel calendar, CalendarEvent calendarEvent)
        {
            return RunOnProvider(nameof(AddOrUpdateEventAsync), () =>
            {
                var values = new ContentValues();
                values.Put(CalendarContract.Events.InterfaceConsts.CalendarId, calendar.Id);
                values.Put(CalendarContract.Events.InterfaceConsts.Title, calendarEvent.Title);
                values.Put(CalendarContract.Events.InterfaceConsts.Description, calendarEvent.Description);
                values.Put(CalendarContract.Events.InterfaceConsts.EventLocation, calendarEvent.Location);
                values.Put(CalendarContract.Events.InterfaceConsts.Dtstart, DateConversions.GetDateAsAndroidMs(calendarEvent.StartDate));
                values.Put(CalendarContract.Events.InterfaceConsts.Dtend, DateConversions.GetDateAsAndroidMs(calendarEvent.EndDate));
                values.Put(CalendarContract.Events.InterfaceConsts.AllDay, calendarEvent.IsAllDay ? 1 : 0);
                // All-day events must be stored in UTC; timed events keep the device zone.
                values.Put(CalendarContract.Events.InterfaceConsts.EventTimezone, calendarEvent.IsAllDay ? "UTC" : TimeZoneInfo.Local.Id);

                if (!string.IsNullOrEmpty(calendarEvent.Id) && long.TryParse(calendarEvent.Id, out var eventId))
                {
                    var updated = ContentResolver.Update(
                        ContentUris.WithAppendedId(CalendarContract.Events.ContentUri, eventId), values, null, null);
                    if (updated > 0)
                        return calendarEvent.Id;
                }

                var inserted = ContentResolver.Insert(CalendarContract.Events.ContentUri, values);
                if (inserted == null)
                    throw new PlatformException($"Event {calendarEvent.Title} was not added to calendar {calendar.Name}", null);

                return inserted.LastPathSegment;
            });
        }

        /// <summary>
        /// True when the calendar was there and is removed, with its events.
        /// </summary>
        public Task<bool> DeleteCalendarAsync(CalendarModel calendar)
        {
            return RunOnProvider(nameof(DeleteCalendarAsync), () =>
            {
                if (!long.TryParse(calendar?.Id, out var calendarId))
                    return false;

                var deleted = ContentResolver.Delete(
                    ContentUris.WithAppendedId(CalendarContract.Calendars.ContentUri, calendarId), null, null);
                return deleted > 0;
            });
        }

        /// <summary>
        /// True when the event was in the calendar and is removed; an event without a calendar id
        /// gives false.
        /// </summary>
        public Task<bool> DeleteEventAsync(CalendarModel calendar, CalendarEvent calendarEvent)
        {
            return RunOnProvider(nameof(DeleteEventAsync), () =>
            {
                if (!long.TryParse(calendarEvent?.Id, out var eventId))
                    return false;

                var deleted = ContentResolver.Delete(
                    ContentUris.WithAppendedId(CalendarContract.Events.ContentUri, eventId),
                    $"{CalendarContract.Events.InterfaceConsts.CalendarId} = ?",
                    new[] { calendar.Id });
                return deleted > 0;
            });
        }

        private List<CalendarModel> QueryCalendars(string selection, string[] selectionArgs)
        {
            var calendars = new List<CalendarModel>();

            using (var cursor = ContentResolver.Query(CalendarContract.Calendars.ContentUri, CalendarsProjection, selection, selectionArgs, null))
            {
                while (cursor != null && cursor.MoveToNext())
                {
                    calendars.Add(ReadCalendar(cursor));
                }
            }

            return calendars;
        }

        private List<CalendarEvent> QueryEvents(string selection, string[] selectionArgs)
        {
            var events = new List<CalendarEvent>();

            using (var cursor = ContentResolver.Query(CalendarContract.Events.ContentUri, EventsProjection, selection, selectionArgs,
                       $"{CalendarContract.Events.InterfaceConsts.Dtstart} ASC"))
            {
                while (cursor != null && cursor.MoveToNext())
                {
                    events.Add(ReadEvent(cursor));
                }
            }

            return events;
        }

        /// <summary>
        /// Events can be written from contributor access up, the calendar itself changed only by
        /// its owner.
        /// </summary>
        private static CalendarModel ReadCalendar(ICursor cursor)
        {
            var accessLevel = cursor.GetInt(CalendarContract.Calendars.InterfaceConsts.CalendarAccessLevel);
            var color = cursor.GetInt(CalendarContract.Calendars.InterfaceConsts.CalendarColor);

            return new CalendarModel
            {
                Id = cursor.GetLong(CalendarContract.Calendars.InterfaceConsts.Id).ToString(),
                Name = cursor.GetString(CalendarContract.Calendars.InterfaceConsts.CalendarDisplayName),
                Color = $"#{color & 0xFFFFFF:X6}",
                IsCanEditEvents = accessLevel >= (int)CalendarAccess.AccessContributor,
                IsCanEditCalendar = accessLevel >= (int)CalendarAccess.AccessOwner,
            };
        }

        private static CalendarEvent ReadEvent(ICursor cursor)
        {
            var allDay = cursor.GetBoolean(CalendarContract.Events.InterfaceConsts.AllDay);

            return new CalendarEvent
            {
                Id = cursor.GetLong(CalendarContract.Events.InterfaceConsts.Id).ToString(),
                Title = cursor.GetString(CalendarContract.Events.InterfaceConsts.Title),
                Description = cursor.GetString(CalendarContract.Events.InterfaceConsts.Description),
                Location = cursor.GetString(CalendarContract.Events.InterfaceConsts.EventLocation),
                StartDate = cursor.GetDateTime(CalendarContract.Events.InterfaceConsts.Dtstart, allDay),
                EndDate = cursor.GetDateTime(CalendarContract.Events.InterfaceConsts.Dtend, allDay),
                IsAllDay = allDay,
            };
        }

        /// <summary>
        /// Runs provider work on a worker thread; any failure there is logged and rethrown as
        /// PlatformException, so callers see one exception type from the device calendar.
        /// </summary>
        private Task<T> RunOnProvider<T>(string method, Func<T> work)
        {
            return Task.Run(() =>
            {
                try
                {
                    return work();
                }
                catch (PlatformException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    Logger.Error($"{Caller}.{method}()", ex.Message, ex);
                    throw new PlatformException(ex.Message, ex);
                }
            });
        }
    }
}
