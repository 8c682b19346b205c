/*
 * Widget kinds with fixed values 0 to 3: trip, flight, and a shared variant of each.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Widgets
{
    public enum WidgetType
    {
        Trip =0,
        Flight = 1,
        SharedTrip = 2,
        SharedFlight =3
    }
}
