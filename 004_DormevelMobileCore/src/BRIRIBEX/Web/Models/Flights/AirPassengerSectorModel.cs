/*
 * Per-passenger, per-sector booking attributes, all kept as plain strings.
 */
namespace BRIRIBEX.Web.Models.Flights
{
    public class AirPassengerSectorModel
    {
        public string CabinType { get; set; }
        public string FareBasis { get; set; }
        public string FareID { get; set; }
        public string FareOwnerCarrierID { get; set; }
        /// <summary>
        /// Stored as a string, so any date parsing or validation is left to the code that reads it.
        /// </summary>
        public string LastTicketingDate { get; set; }
        public string Meal { get; set; }
        public string Assistance { get; set; }
        public string PTC { get; set; }
        public string RBD { get; set; }
        public string Seat { get; set; }
        public string Status { get; set; }
        public string TariffType { get; set; }
        public string ValidatingCarrierID { get; set; }
        public string CouponStatus { get; set; }
    }
}
