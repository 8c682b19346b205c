/*
 * Waiver seasonality outcome: start/end pair, whether still active, and whether within the booking
 * range.
 */
using System;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    public class SeasonalityDates
    {
        public DateTime[] Dates { get; set; }

        public bool IsWaiverActive { get; set; }

        public bool DatesWithinBookingRange { get; set; }
    }
}
