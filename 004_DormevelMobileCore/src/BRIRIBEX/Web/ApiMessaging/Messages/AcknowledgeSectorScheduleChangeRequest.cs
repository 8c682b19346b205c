/*
 * Value-type request holding three string identifiers; assigning it copies all three fields.
 */
namespace BRIRIBEX.Web.ApiMessaging.Messages
{
    public struct AcknowledgeSectorScheduleChangeRequest
    {
        public string AirItnyId { get; set; }
        public string OrderId { get; set; }
        public string FlightSectorId { get; set; }
    }
}
