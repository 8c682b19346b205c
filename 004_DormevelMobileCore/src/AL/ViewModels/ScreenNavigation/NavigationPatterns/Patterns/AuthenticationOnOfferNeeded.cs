/*
 * Builds a login navigation for the offer screen that replaces the base rationale with offer
 * wording. GetLoginScreenType is read once here, after the base constructor has already created
 * NavigationParameter.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns
{
    public class AuthenticationOnOfferNeeded : SourceAuthenticationPattern
    {
        public AuthenticationOnOfferNeeded(IAuthenticationManager authManager) : base(authManager)
        {
            this._authManager = authManager;

            //override rationale msg
            bool hasSignUpScreen = this.GetLoginScreenType() == typeof(AuthScreenViewModel);
            // The rationale is not recomputed later, even if OnboardingStatus changes before
            // ExecutePattern picks the screen.
            this.NavigationParameter.AuthScreenRationale =
                string.Format(AppStrings.OfferScreen_AuthRationale, hasSignUpScreen ? AppStrings.OfferScreen_AuthRationale_OrSignUp : string.Empty);
        }
    }
}
