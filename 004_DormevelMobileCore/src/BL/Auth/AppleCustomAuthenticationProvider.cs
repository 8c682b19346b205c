/*
 * Runs the Apple custom sign-in flow through a screen rather than a native call. Start opens the
 * Apple sign-in screen. A caller later hands the finished result to SetResult, and PopResult hands
 * it out once and clears it. Login passes the user model through unchanged, and RefreshToken
 * blanks the social token. The navigation service is resolved from the app container on first use
 * and then reused.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.AppleSignIn;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using BRIRIBEX.Web.ApiMessaging.Messages;
using System;

namespace Dormevel.Mobile.Core.BL.Auth
{
    sealed class AppleCustomAuthenticationProvider : IAppleCustomSignInProvider, IAppleCustomSignInResultSetter
    {
        /// <summary>
        /// Holds only the latest result; a second SetResult before PopResult overwrites the first.
        /// </summary>
        private AppleSignInFinished _lastResult;
        private ICoreNavigationService _navigationService;

        public AuthenticationMethodType AuthType => AuthenticationMethodType.Social;

        public AuthenticationSocialNetwork SocialNetwork => AuthenticationSocialNetwork.AppleCustom;

        public class AlreadyInProgressException : Exception
        { 
          public AlreadyInProgressException(string message) : base(message) { }
        }

        public Task<IAuthenticationUserModel> Login(IAuthenticationUserModel authUserModel)
        {
            return Task.FromResult(authUserModel);
        }

        public void Logout()
        {
        }

        public Task<string> RefreshToken(IAuthenticationUserModel authUserModel)
        {
            // No refresh happens: the model's social token is cleared and an empty token is
            // returned.
            authUserModel.SocialToken = string.Empty;
            return Task.FromResult(string.Empty);
        }

        /// <summary>
        /// Resolved lazily from App.IoCContainer on the first access, then cached in the field.
        /// </summary>
        private ICoreNavigationService NavigationService => _navigationService ?? (_navigationService = App.IoCContainer.Resolve<ICoreNavigationService>());

        public void Start()
        {
            this.NavigationService.NavigateTo(new SingleScreen(typeof(AppleSignInViewModel)));
        }

        public AppleSignInFinished PopResult()
        {
          var result = _lastResult;
          // Clearing the field makes a second PopResult return null until SetResult stores a new
          // result.
          _lastResult = null;
          return result;
        }

        public void SetResult(AppleSignInFinished result) => _lastResult = result;
    }
}
