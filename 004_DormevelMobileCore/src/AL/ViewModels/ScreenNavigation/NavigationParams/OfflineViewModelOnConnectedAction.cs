/*
 * What the offline screen does when a connection returns; Undefined is zero.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams
{
    public enum OfflineViewModelOnConnectedAction
    {
        Undefined = 0,

        AppInit = 1
    }
}
