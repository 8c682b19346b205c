/*
 * Starts a background update run through UpdaterLauncher whenever the authentication manager
 * reports a login or logout. Login passes true and logout passes false as the second argument to
 * ProcessUpdates. Subscription happens in the constructor, so creating the object is enough to
 * wire it up, and the manager's events then hold a reference to it.
 */
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Auth.Models;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Updater.Common
{
    public sealed class AuthStateDataUpdateStarter
    {
        private readonly IAuthenticationManager _authManager;
        private readonly UpdaterLauncher _updaterLauncher;

        public AuthStateDataUpdateStarter(IAuthenticationManager authManager,
                                                 UpdaterLauncher updaterLauncher)
        {
            _authManager = authManager;
            _updaterLauncher = updaterLauncher;

            _authManager.OnLoggedIn += AuthManagerOnLoggedIn;
            _authManager.OnLoggedOut += AuthManagerOnLoggedOut;
        }

        private void AuthManagerOnLoggedIn(object sender, AuthStatusChangedEventArgs e)
        {
            _updaterLauncher.ProcessUpdates(RequestPriority.Background, true);
        }

        private void AuthManagerOnLoggedOut(object sender, UserLogoutEventArgs e)
        {
            _updaterLauncher.ProcessUpdates(RequestPriority.Background, false);
        }

    }
}
