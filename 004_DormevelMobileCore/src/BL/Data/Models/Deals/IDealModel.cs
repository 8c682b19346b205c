/*
 * Deal fields: an external id, departure and arrival location ids and names, departure and
 * optional return dates, hour offsets and the date posted.
 */
using System;

namespace Dormevel.Mobile.Core.BL.Data.Models.Deals
{
    public interface IDealModel
    {
        long ExternalId { get; set; }

        string DepartureLocationId { get; set; }

        string DepartureLocationName { get; set; }

        string ArrivalLocationId { get; set; }

        string ArrivalLocationName { get; set; }

        DateTime DepartureDate { get; set; }

        /// <summary>
        /// Held next to DepartureDate with its own setter, so the contract itself does not keep the
        /// two in step.
        /// </summary>
        Int64 DepartureDateUtcTicks { get; set; }

        DateTime? ReturnDate { get; set; }

        /// <summary>
        /// Offsets are doubles in hours, so fractional values can be held.
        /// </summary>
        double DepartureOffsetHrs { get; set; }

        double ArrivalOffsetHrs { get; set; }

        DateTime DatePosted { get; set; }
    }
}
