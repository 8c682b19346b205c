/*
 * Carries what an account-linking auth screen needs: an email, a try limit and the authenticated
 * user model. It can be built empty or copied from account-linking event arguments.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Auth.Navigation;
using Dormevel.Mobile.Core.BL.Auth.Models;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams
{
    public class AccountLinkingNavigationParameter : AuthScreenNavigationParameter
    {
        public string Email;
        public int MaxTriesNumber;
        public AuthenticationUserModel AuthUserModel;

        public AccountLinkingNavigationParameter()
        {}
        
        public AccountLinkingNavigationParameter(AccountLinkingEventArgs args)
        {
            // Null arguments leave all three fields at their defaults, the same as the
            // parameterless constructor.
            if (args == null)
            {
                return;
            }

            Email = args.Email;
            MaxTriesNumber = args.MaxTriesNumber;
            AuthUserModel = args.AuthUserModel;
        }
    }
}
