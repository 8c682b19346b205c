/*
 * Links an order to a stored calendar event string, with the flight's departure and arrival times
 * kept in UTC.
 */
using System;

namespace Dormevel.Mobile.Core.DAL.Entities
{
    public sealed class CalendarEventFlightEntity : BaseEntity
    {
        public string OrderId { get; set; }
        public DateTime DepartureDateUtc { get; set; }
        public DateTime ArrivalDateUtc { get; set; }
        public string CalendarEvent { get; set; }
    }
}
