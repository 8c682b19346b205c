/*
 * Base for prompt screens that ask a signed-out user to sign in or sign up. Subclasses supply
 * PromptLabelText and may override the button texts. The login pattern holder comes from the IoC
 * container on first use and is cached. ViewAppeared clears any one-shot pattern, and SignInUp
 * sets a one-shot MyTripsNavigation on that holder before running the resolved
 * SourceAuthenticationPattern.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.PatternHolders;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns.Login;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SignInLessPrompt
{
    public abstract class BasePromptViewModel : BaseScreenViewModel
    {
        private LoginPatternHolder _loginNavigationPatternHolder;

        public abstract string PromptLabelText { get; }
        public virtual string AuthButtonTitle => AppStrings.EmptyState_BottomButtonText;
        public virtual string SearchButtonText => AppStrings.SignInLess_SearchFlights_Text;

        protected LoginPatternHolder LoginNavigationPatternHolder {
            get {
                // Resolved once, on first read, then reused by ViewAppeared and SignInUp.
                return _loginNavigationPatternHolder ?? (_loginNavigationPatternHolder = App.IoCContainer.Resolve<LoginPatternHolder>());
            }
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Clearing here keeps a one-shot pattern set by an earlier SignInUp call from carrying
            // over to this appearance.
            LoginNavigationPatternHolder.ClearOneShotPattern();
        }

        public void SignInUp() {
            // Set before the authentication pattern executes, so it is already on the holder when
            // that pattern runs.
            LoginNavigationPatternHolder.SetOneShotPattern(new MyTripsNavigation());
            var pattern = App.IoCContainer.Resolve<SourceAuthenticationPattern>();
            pattern.NavigationParameter.AnalyticsScreenSourceCode = GlobalConstants.AnalyticsEvents.analytics_screen_source.trips.ToString();
            pattern.ExecutePattern();
        }
    }
}
