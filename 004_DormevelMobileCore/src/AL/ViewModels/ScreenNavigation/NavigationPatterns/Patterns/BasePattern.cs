/*
 * Base for navigation patterns. Subclasses implement ExecutePattern and use a logger and a
 * navigation service. Both are resolved from the app container on first access and then cached in
 * the private fields.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns
{
    public abstract class BasePattern : INavigationPattern
    {
        private ILogger _logger;
        private ICoreNavigationService _navService;

        protected ILogger Logger => _logger ?? (_logger = App.IoCContainer.Resolve<ILogger>());

        protected ICoreNavigationService NavService => _navService ?? (_navService = App.IoCContainer.Resolve<ICoreNavigationService>());

        public abstract void ExecutePattern();
    }
}
