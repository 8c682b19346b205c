using System;

namespace BRIRIBEX.Web.Models.Flights
{
    [Flags]
    /// <summary>
    ///     Specifies some additional itinerary properties if present.
    /// </summary>
    public enum ItineraryProperties
    {
        /// <summary>
        /// Zero means no extra properties.
        /// </summary>
        UNDEFINED = 0,
        IsScheduleChange = 1 << 0,
        /// <summary>
        /// Marks data that is not a real itinerary.
        /// </summary>
        IsMock = 1 << 1
    }
}
