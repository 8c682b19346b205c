/*
 * Groups three status view models for a flight: an alert status, a main status and a sub-status.
 */
namespace Dormevel.Mobile.Core.AL.Screens.Models
{
    public class FlightStatusInfo
    {
        public StatusViewModel AlertStatus { get; set; }
        public StatusViewModel Status { get; set; }
        public StatusViewModel SubStatus { get; set; }
    }
}
