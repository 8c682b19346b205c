/*
 * Decides at app start whether user initialisation can go ahead. A stored subscriber is enough;
 * otherwise a server-time endpoint must answer within three seconds. If it does not, the app is
 * sent to the offline screen with instructions to resume app init once connected, and false is
 * returned.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Offline;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using System;

namespace Dormevel.Mobile.Core.BL.Offline
{
    public class AppInitConnectionHandler
    {
        private readonly IInternetReachability _internetReachability;
        private readonly IAuthenticationManager _authManager;
        private readonly ICoreNavigationService _navService;

        public AppInitConnectionHandler(ICoreNavigationService navService, IAuthenticationManager authManager, IInternetReachability internetReachability)
        {
            _navService = navService;
            _authManager = authManager;
            _internetReachability = internetReachability;
        }

        public async Task<bool> IsUserInitFeasible()
        {
            // With a stored subscriber the result is true without any network probe, even when
            // there is no connection.
            if (_authManager.IsSubscriberStored)
            {
                return true;
            }

            var reachable = await _internetReachability.IsHostReachable(GlobalConstants.Api.ServerTime, TimeSpan.FromSeconds(3));

            if (!reachable)
            {
                // Navigation is awaited before returning false, so the caller gets the result only
                // after the offline screen has been requested.
                await _navService.NavigateTo(new SingleScreen(typeof(OfflineViewModel), new OfflineNavigationParameter(OfflineViewModelOnConnectedAction.AppInit)));

                return false;
            }

            return true;
        }
    }
}
