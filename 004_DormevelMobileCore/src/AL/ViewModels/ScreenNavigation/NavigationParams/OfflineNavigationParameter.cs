using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams
{
    // the purpose of this parameter (specifically OnConnectedAction), is to use callback inside the offline screen
    // if navigation is performed through messenger or other services where callback navigation is not available
    // we are using param 
    public sealed class OfflineNavigationParameter 
    {
        /// <summary>
        /// Holds a callback, which works only if the parameter object itself reaches the offline
        /// screen.
        /// </summary>
        public OfflineViewModelOnConnectedAction OnConnectedAction;

        public OfflineNavigationParameter(OfflineViewModelOnConnectedAction onConnected)
        {
            OnConnectedAction = onConnected;
        }
    }
}
