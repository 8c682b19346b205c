/*
 * Booking details for one passenger on one sector: the cabin, the fare basis and the baggage
 * allowance.
 */
using BRIRIBEX.Web.Models.Enums;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public sealed class AirPassengerSectorNativeApiModel
    {
        public AircraftCabinEnum Cabin { get; set; }
        public string FareBasis { get; set; }
        public BaggageInfoNativeApiModel BaggageInfo { get; set; }
    }
}
