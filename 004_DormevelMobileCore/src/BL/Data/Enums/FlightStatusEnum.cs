using Dormevel.Mobile.Core.Utils.CommonAttributes;
using System;

namespace Dormevel.Mobile.Core.BL.Data.Enums
{
    /*
     * FLIGHT STATUS TERMS for Non-Codeshare carriers.
     * based on http://api.flightstats.com/flex/flightstatus/rest/docs/v2/datatypes/FlightStatus/
    */
    public enum FlightStatusEnum
    {
        // There is no flight within the database that matches the specified criteria
        Undefined = -1,

        // The departure / ETD status for this flight.
        DepartureDelay = 0,

        // The departure advance status for this flight.
        // The departure time fields in this flightStatus (zDateTime, estimatedActualZDateTime, etc.) and the first leg's departureTime will correlate to this status.
        DepartureAdvance = 1,

        // The arrival / ETA statuses for this flight.
        ArrivalDelay = 2,

        // The arrival advance status for this flight.,
        // The arrival time fields in this flightStatus (zDateTime, estimatedActualZDateTime, etc.) and the last leg's arrivalTime will correlate to this status.
        ArrivalAdvance = 3,

        /// <summary>
        /// Check-in status.
        /// </summary>
        CheckIn = 4,

        // boarding gate for this flight.
        GoToGate = 5,

        // Landed
        Landed = 6,

        // Landed EST
        LandedEst = 7,

        // The departed / airborne status for this flight.

        // estimated arrival and / or actual arrival time fields in this flightStatus and the last leg's arrivalTime will correlate to this status.
        EnRoute = 8,

        // EnRoute est status.
        EnRouteEst = 9,

        // The canceled status for this flight
        Cancelled = 10,

        // The diverted status for this flight.
        Diverted = 11,

        // FA-WOW: Some departure timeChanged or arrival timeChanged event indicating some level of schedule change. Depending on the severity of the change, the flightStatus value might be escalated from
        // ScheduleChange to MajorScheduleChange
        ScheduleChange = 12,

        // The major schedule change status for this flight.
        MajorScheduleChange = 13,

        // AA-WOW: The flight has been tracked into our system but has not yet departed.
        Scheduled = 14,

        // AA-WOW: The flight has departed the origin airport within the allotted window.
        // The only scenario where this status is set is when no departure data (either Actual or Estimated) has been received from the source data provider and the scheduled
        // departure date & time occurred within a configured window (typically between 1.5 - 4 hours previous to the current date & time).
        OnTime = 15,

        // The flight has been filed with a given carrier, but data has not yet been received by FlightAware or Flights air Source Needed
        DataSourceNeeded = 16,

        // Flight not operational
        NotOperational = 17,

        // The redirected status for this flight.
        Redirected = 18,
    }

    /// <summary>
    /// Bit flags. The composite members are sums of distinct bits, so they work as masks.
    /// </summary>
    [Flags]
    public enum FlightStatusTypeEnum
    {
        None = 0,

        Canceled = 1,

        Diverted = 2,

        DepartureDelay = 4,

        DepartureAdvance = 8,

        /// <summary>
        /// 4 + 8 = 12.
        /// </summary>
        DepartureChanges = DepartureDelay + DepartureAdvance,

        ArrivalDelay = 16,

        ArrivalAdvance = 32,

        ArrivalChanges = ArrivalDelay + ArrivalAdvance,

        /// <summary>
        /// 12 + 48 = 60.
        /// </summary>
        DelayAdvance = DepartureChanges + ArrivalChanges,

        ScheduleChange = 64,

        /// <summary>
        /// 60 + 64 = 124.
        /// </summary>
        SubStatuses = DelayAdvance + ScheduleChange,

        Scheduled = 128,

        OnTime = 256,

        EnRoute = 512,

        EnRouteEst = 1024,

        Landed = 2048,

        LandedEst = 4096,

        /// <summary>
        /// 2048 + 4096 = 6144.
        /// </summary>
        FlightLanded = Landed + LandedEst,

        CheckIn = 8192,

        GoToGate = 16384,

        DataSourceNeeded = 32768,

        NotOperational = 65536,

        Redirected = 131072,

        MajorScheduleChange = 262144,

        CanceledByAmadeus = 524288,

        /// <summary>
        /// 1 + 524288 = 524289. Covers either cancel source.
        /// </summary>
        FlightCanceled = Canceled + CanceledByAmadeus,
        
        /// <summary>
        /// 1 + 2 + 12 + 48 = 63.
        /// </summary>
        LocalApprove = Canceled + Diverted + DepartureChanges + ArrivalChanges,

        /// <summary>
        /// 262144 + 64 + 63 = 262271.
        /// </summary>
        ApproveRequired = MajorScheduleChange + ScheduleChange + LocalApprove,
    }
}
