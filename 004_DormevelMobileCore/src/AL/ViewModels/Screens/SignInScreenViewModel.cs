/*
 * Backs the sign-in screen. It holds the entered email and, when the base class reports a locked
 * account, opens the restore-password email screen with that email in a
 * RestorePasswordNavigationParameter.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Auth.Navigation;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Dialogs;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    public class SignInScreenViewModel : BaseAuthScreenViewModel<AuthScreenNavigationParameter>
    {
        /// <summary>
        /// Kept so the locked-account path can pass the address on to the restore flow.
        /// </summary>
        public string Email { get; set; }
        public string SignInWithYouAccountText = AppStrings.SignIn_WithYouAccountTxt_Title;

        public SignInScreenViewModel(IAuthenticationManager authManager) : base(authManager)
        {
        }

        /// <summary>
        /// Overrides the base hook for a locked account by starting restore at the email step
        /// instead of signing in.
        /// </summary>
        public override void OnAccountLocked()
        {
            Navigator.NavigateTo(new SingleScreen(typeof(RestorePasswordEmailScreenViewModel),
                                                  new RestorePasswordNavigationParameter { Email = Email }));
        }
    }
}
