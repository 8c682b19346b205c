/*
 * Tells whether a location field on the search form is the origin or the destination.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm
{
    public enum LocationKind
    {
        Origin,
        Destination
    }
}
