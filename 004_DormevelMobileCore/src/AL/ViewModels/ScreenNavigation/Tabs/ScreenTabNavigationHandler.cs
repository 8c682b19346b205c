/*
 * Handler signature for tab navigation events that carry screen navigation arguments.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Tabs
{
    public delegate void ScreenTabNavigationHandler(object sender, ScreenNavigationEventArgs e);
}
