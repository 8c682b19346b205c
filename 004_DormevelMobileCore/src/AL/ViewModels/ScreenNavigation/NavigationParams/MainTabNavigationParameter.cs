/*
 * Tells the main tab screen whether to force an update when it starts.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams
{
    public class MainTabNavigationParameter
    {
        public bool ForceUpdateOnStart;
    }
}
