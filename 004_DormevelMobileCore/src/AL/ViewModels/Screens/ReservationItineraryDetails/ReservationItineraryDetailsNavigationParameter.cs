/*
 * Carries the reservation code used to load the details, plus an optional string payload.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.ReservationItineraryDetails
{
    public class ReservationItineraryDetailsNavigationParameter
    {
        public string ReservationCode { get; set; }

        public Dictionary<string, string> Payload { get; set; }
    }
}
