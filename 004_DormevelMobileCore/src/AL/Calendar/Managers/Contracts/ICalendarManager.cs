/*
 * Declares access to device calendars. One user calendar is saved, read and deleted synchronously.
 * Listing calendars, finding calendars and events by external id, reading events in a date range,
 * and adding, updating or deleting calendars and events are asynchronous.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.Calendar.Models;

namespace Dormevel.Mobile.Core.AL.Calendar.Managers.Contracts
{
    public interface ICalendarManager
    {
        void SaveUserCalendar(Models.Calendar userCalendar);

        Models.Calendar GetUserCalendar();

        void DeleteUserCalendar();

        Task<IList<Models.Calendar>> GetCalendarsAsync();

        Task<Models.Calendar> GetCalendarByIdAsync(string externalId);

        Task<IList<CalendarEvent>> GetEventsAsync(Models.Calendar calendar, System.DateTime start, System.DateTime end);

        Task<CalendarEvent> GetEventByIdAsync(string externalId);

        Task AddOrUpdateCalendarAsync(Models.Calendar calendar);

        Task<string> AddOrUpdateEventAsync(Models.Calendar calendar, CalendarEvent calendarEvent);

        /// <summary>
        /// Both delete methods report their outcome as a bool.
        /// </summary>
        Task<bool> DeleteCalendarAsync(Models.Calendar calendar);

        Task<bool> DeleteEventAsync(Models.Calendar calendar, CalendarEvent calendarEvent);
    }
}
