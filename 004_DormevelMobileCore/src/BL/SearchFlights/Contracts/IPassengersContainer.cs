/*
 * Holds settable adult, child and infant counts.
 */
namespace Dormevel.Mobile.Core.BL.SearchFlights.Contracts
{
    public interface IPassengersContainer
    {
        int AdultsAmount { get; set; }
        int ChildrenAmount { get; set; }
        int InfantsAmount { get; set; }
    }
}
