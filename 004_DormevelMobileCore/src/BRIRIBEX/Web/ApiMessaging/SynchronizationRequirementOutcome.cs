/*
 * Synchronization mismatch outcomes as power-of-two values: 1, 2 and 4.
 */
namespace BRIRIBEX.Web.ApiMessaging
{
    public enum SynchronizationRequirementOutcome
    {
        UNDEFINED = 0,
        PassengerCountMismatch = 1,
        NewTicketsWereIssued = 2,
        GeometryMismatch = 4,
    }
}
