/*
 * Supplies the auth entry screen's two display strings and a sign-in action. Login, validation and
 * the other navigation come from BaseAuthScreenViewModel.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Auth.Navigation;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.Resources;


namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    public class AuthScreenViewModel : BaseAuthScreenViewModel<AuthScreenNavigationParameter>
    {
        public string CreateAccntBtnTitle = AppStrings.Auth_CreateAccountTxt_Title.ToUpper();
        public string AuthMessageText = AppStrings.Auth_MainLabel_Title;

        public AuthScreenViewModel(IAuthenticationManager authManager) 
            : base(authManager)
        {
        }

        public void OnSignInSelected()
        {
            // Passes on the current NavigationParameter, so the sign-in screen keeps the same
            // rationale and analytics source.
            Navigator.NavigateTo(new SingleScreen(typeof(SignInScreenViewModel), NavigationParameter));
        }
    }
}
