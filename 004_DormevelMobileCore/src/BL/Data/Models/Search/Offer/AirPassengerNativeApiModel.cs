/*
 * One passenger on an itinerary: booking info for each sector, accounting lines and personal
 * details.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Contracts;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public sealed class AirPassengerNativeApiModel
    {
        public AirPassengerSectorNativeApiModel[] BookingInfo { get; set; }
        public AccountingLineNativeApiModel[] AccountingLines { get; set; }
        public PersonNativeApiModel Person { get; set; }
    }
}
