/*
 * Names the kinds of booking and passenger data a carrier deeplink parameter can carry, with
 * UNDEFINED as the zero default.
 */
namespace BRIRIBEX.Carriers.Models.Enums
{
    /// <summary>
    /// Specifies external api deeplink parameter value
    /// </summary>
    public enum CarrierUriDataType
    {
        UNDEFINED = 0,
        CXRRecordLocator = 1,
        TicketNumber = 2,
        PaxFirstName = 3,
        PaxMiddleName = 4,
        PaxLastName = 5,
        DepartureDate = 6,
        DepartureAirport = 7,
        DepartureCity = 8,
        PassportNumber = 9,
        FlightNumber = 10
    }
}
