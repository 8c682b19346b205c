/*
 * Opens a login screen chosen from the authentication manager's state and passes
 * NavigationParameter to it as the screen's parameters. GetLoginScreenType runs at execution time,
 * so the screen reflects the status at that moment. Subclasses can fill NavigationParameter in
 * their constructors beforehand. Exceptions from navigation are passed to Logger.Error rather than
 * rethrown.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Auth.Navigation;
using Dormevel.Mobile.Core.BL.Auth;
using Dormevel.Mobile.Core.BL.Auth.Contracts;

using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using System;
using BRIRIBEX.Web.ApiMessaging.Messages;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns
{
    public class SourceAuthenticationPattern : BasePattern
    {
        protected IAuthenticationManager _authManager;
        /// <summary>
        /// Created once in the constructor; whatever it holds when ExecutePattern runs is what the
        /// screen receives.
        /// </summary>
        public AuthScreenNavigationParameter NavigationParameter { get; }

        public SourceAuthenticationPattern(IAuthenticationManager authManager)
        {
            this._authManager = authManager;
            this.NavigationParameter = new AuthScreenNavigationParameter();
        }

        public async override void ExecutePattern()
        {
            try
            {
                // The empty constructor call binds to the params overload, and the initializer
                // then sets both the view model type and the parameters.
                await NavService.NavigateTo(new SingleScreen()
                {
                    ViewModelType = this.GetLoginScreenType(),
                    NavigationParameters = this.NavigationParameter
                });
            }
            catch (Exception ex)
            {
                Logger.Error(nameof(SourceAuthenticationPattern), ex.Message, ex);
            }
        }

        protected Type GetLoginScreenType()
        {
            // Subscriber goes to AuthScreenViewModel and SubscriberWithEmail goes to
            // SignUpScreenViewModel. Every other status falls back to the weak sign-in account: no
            // account gives AuthScreenViewModel, Custom gives the weak sign-in screen, Social
            // gives the weak social screen, and any other auth type gives AuthScreenViewModel.
            if (this._authManager.OnboardingStatus == OnboardingStatus.Subscriber)
            {
                return typeof(AuthScreenViewModel);
            }
            else if (this._authManager.OnboardingStatus == OnboardingStatus.SubscriberWithEmail)
            {
                return typeof(SignUpScreenViewModel);
            }
            else
            {
                if (this._authManager.WeakSignInAccount == null)
                {
                    return typeof(AuthScreenViewModel);
                }
                else
                {
                    if (this._authManager.WeakSignInAccount.AuthType == AuthenticationMethodType.Custom)
                    {
                        return typeof(Screens.Auth.WeakSignInScreenViewModel);
                    }
                    else if (this._authManager.WeakSignInAccount.AuthType == AuthenticationMethodType.Social)
                    {
                        return typeof(Screens.Auth.WeakSocialScreenViewModel);
                    }
                    else
                    {
                        return typeof(AuthScreenViewModel);
                    }
                }
            }
        }
    }
}
