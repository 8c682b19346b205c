/*
 * Auth navigation parameter that carries the email and PIN for restoring a password.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Auth.Navigation;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams
{
    public class RestorePasswordNavigationParameter : AuthScreenNavigationParameter
    {
        public string Email;
        public string Pin;
    }
}
