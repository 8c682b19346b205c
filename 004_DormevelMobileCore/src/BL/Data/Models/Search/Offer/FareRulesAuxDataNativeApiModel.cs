/*
 * The carrier id and name, booking code and departure and arrival locations that go with one
 * fare-basis entry.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public class FareRulesAuxDataNativeApiModel
    {
        public string CarrierId { get; set; }
        public string Carrier { get; set; }
        public string BookingCode { get; set; }
        public GeoLocationNativeApiModel DepartureLocation { get; set; }
        public GeoLocationNativeApiModel ArrivalLocation { get; set; }
    }
}
