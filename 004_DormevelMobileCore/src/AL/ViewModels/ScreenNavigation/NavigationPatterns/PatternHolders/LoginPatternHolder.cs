using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns.Login;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.PatternHolders
{
    // login pattern holder is a special holder which doesn't depend on user type
    // the purpose of this holder to provide navigation flow for email confirmation screen.
    // Because we allow the user to close the email activation dialog right before user type is defined
    // because of this we can't simply subscribe to login 
    // NOTE:this holder stores only one one shot pattern because it is used only on login dialog closed
    public class LoginPatternHolder : INavigationPatternHolder
    {
        /// <summary>
        /// Reading the property consumes the one-shot pattern. A second read returns the default
        /// login navigation unless a new one-shot pattern has been set.
        /// </summary>
        public INavigationPattern Pattern
        {
            get
            {
                var pattern = _oneShotPattern;

                if(pattern != null)
                {
                    // patterns are one shot, because they are set only on dialog closed
                    _oneShotPattern = null;
                    return pattern;
                }
                else
                {
                    return _defaultPattern;
                }
            }
        }

        private INavigationPattern _oneShotPattern;

        /// <summary>
        /// Fallback used whenever no one-shot pattern is pending.
        /// </summary>
        private INavigationPattern _defaultPattern = new DefaultNavigation();

        /// <summary>
        /// Replaces any pattern already pending. Only the last one set is used.
        /// </summary>
        public void SetOneShotPattern(INavigationPattern pattern)
        {
            _oneShotPattern = pattern;
        }

        public void ClearOneShotPattern()
        {
            _oneShotPattern = null;
        }
    }
}
