/*
 * Names a part of the day, bounded by start and end time-of-day spans.
 */
using System;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public class DayPartSearchFilterNativeApiModel
    {
        public string Id { get; set; }
        public TimeSpan HourStart { get; set; }
        public TimeSpan HourEnd { get; set; }
    }
}
