/*
 * Kinds of search flow, with explicit values 0–6. Regular is the default.
 */
namespace Dormevel.Mobile.Core.BL.SearchFlights.Contracts
{
    public enum FlowType
    {
        Regular = 0,
        Summary = 1,
        Edit = 2,
        EmptyFlight = 3,
        ChangeDates =4,
        ChangeFlight = 5,
        MulticityLeg = 6,
    }
}
