/*
 * Describes a date and time window through several kinds of bounds: absolute dates, month-day,
 * hour-minute and weekday-hour-minute, plus a weekday mask.
 */
using Dormevel.Mobile.Core.ATPCOCommon.Enums;
using System;

namespace Dormevel.Mobile.Core.BL.Models.Waiver
{
    public class DateTimeDayNativeApiModel
    {
        public string ExternalID { get; set; }
        public DateTime DateStart { get; set; }
        public DateTime DateEnd { get; set; }
        public int MonthDayStart { get; set; }
        public int MonthDayEnd { get; set; }
        public int HourMinuteStart { get; set; }
        public int HourMinuteEnd { get; set; }
        public int DayOfWeekHourMinuteStart { get; set; }
        public int DayOfWeekHourMinuteEnd { get; set; }
        public int DayOfWeekMask { get; set; }
        /// <summary>
        /// The raw mask is cast on every read, with no check that its bits are defined values of
        /// DaysOfWeek.
        /// </summary>
        public DaysOfWeek DayOfWeek => (DaysOfWeek)DayOfWeekMask;
    }
}
