/*
 * Extends a calendar event with flight details: an order id, a sector id, and UTC departure and
 * arrival times. Its nested comparer lets flight events be matched or de-duplicated, for example
 * with LINQ Distinct or a HashSet. Two flights match when they are the same sector of the same
 * order at the same times with the same title.
 */
using System;
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.AL.Calendar.Models
{
    public class CalendarEventFlight : CalendarEvent
    {
        public string OrderId { get; set; }

        public string SectorVirtualId { get; set; }

        public DateTime DepartureDateUtc { get; set; }

        public DateTime ArrivalDateUtc { get; set; }

        public class CalendarEventFlightComparer : IEqualityComparer<CalendarEventFlight>
        {
            public bool Equals(CalendarEventFlight x, CalendarEventFlight y)
            {
                // Checks run in order: order and sector first, then start and end ticks, then
                // title. Ticks ignore DateTimeKind, so equal ticks with different kinds still
                // match.
                if (x.OrderId.Equals(y.OrderId) && x.SectorVirtualId.Equals(y.SectorVirtualId))
                {
                    if (x.StartDate.Ticks == y.StartDate.Ticks)
                    {
                        if (x.EndDate.Ticks == y.EndDate.Ticks)
                        {
                            return x.Title.Equals(y.Title);
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// The hash uses only order and title, which Equals also compares, so equal flights
            /// land in the same hash bucket.
            /// </summary>
            public int GetHashCode(CalendarEventFlight obj)
            {
                return $"{obj.OrderId}{obj.Title}".GetHashCode();
            }
        }
    }
}
