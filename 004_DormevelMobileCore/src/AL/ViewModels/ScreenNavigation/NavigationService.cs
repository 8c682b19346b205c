/*
 * Turns navigation points into presenter calls. NavigateTo first passes a point through the
 * IPointResolver, which may fill in its view model type. PresentPoint then dispatches on the
 * point's concrete class to the matching presenter Show overload. The back operations go straight
 * to the presenter. Dependencies are taken from the app container once at construction. Presenter
 * calls, except the one in IsWebviewOpened, are wrapped so that exceptions are logged rather than
 * thrown, so callers are not told about those failures.
 */
using System;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Tabs;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Resolvers;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation
{
    public class NavigationService : ICoreNavigationService
    {
        private readonly ILogger _logger;
        private readonly string Caller = nameof(NavigationService);

        private readonly IPointResolver _pointResolver;
        private readonly IPresenter _presenter;

        /// <summary>
        /// Static, so it is shared by all instances. It is updated only after a MainTab is shown
        /// without error, never by other point kinds.
        /// </summary>
        public static MainNavigationTab CurrentMainTab;

        public NavigationService()
        {
            _logger = App.IoCContainer.Resolve<ILogger>();
            _pointResolver = App.IoCContainer.Resolve<IPointResolver>();
            _presenter = App.IoCContainer.Resolve<IPresenter>();

        }

        public async Task NavigateTo(BaseNavigationPoint navPoint)
        {
            // If no resolver was available, resolvedPoint is null and PresentPoint shows nothing.
            // An exception from Resolve itself is not caught here.
            var resolvedPoint = _pointResolver?.Resolve(navPoint);
            await PresentPoint(resolvedPoint);
        }

        public async Task BackToRoot()
        {
            // Without a presenter the call is a no-op rather than an error.
            if (_presenter == null)
            {
                return;
            }

            try
            {
                await _presenter.BackToRoot();
            }
            catch (Exception ex)
            {
                _logger?.Error(Caller, ex.Message, ex);
            }
        }

        public void Back(int steps)
        {
            try
            {
                _presenter?.Back(steps);
            }
            catch (Exception ex)
            {
                _logger?.Error(Caller, ex.Message, ex);
            }
        }

        public void BackTo(SingleScreen screenToBack)
        {
            try
            {
                _presenter?.Back(screenToBack);
            }
            catch (Exception ex)
            {
                _logger?.Error(Caller, ex.Message, ex);
            }
        }

        /// <summary>
        /// skipSameScreens is forwarded unchanged to the presenter's Back overload.
        /// </summary>
        public void BackTo(SingleScreen screenToBack, int skipSameScreens)
        {
            try
            {
                _presenter?.Back(screenToBack, skipSameScreens);
            }
            catch (Exception ex)
            {
                _logger?.Error(Caller, ex.Message, ex);
            }
        }

        public async Task RemovePreviousScreensFromStack()
        {
            try
            {
                await _presenter?.RemovePreviousScreensFromStack();
            }
            catch (Exception ex)
            {
                _logger?.Error(Caller, ex.Message, ex);
            }
        }

        public bool IsWebviewOpened() => _presenter.IsWebviewOpened();

        /// <summary>
        /// Null points and a missing presenter return silently. A point of any class not listed in
        /// the switch falls through, and nothing is shown.
        /// </summary>
        private async Task PresentPoint(BaseNavigationPoint navModel)
        {
            if (navModel == null)
            {
                return;
            }

            if (_presenter == null)
            {
                return;
            }

            try
            {
                switch (navModel)
                {
                    case MainTab mainTab:
                        {
                            await _presenter.Show(mainTab);
                            // Set after Show completes, so a failed Show leaves the previously
                            // recorded tab in place.
                            CurrentMainTab = mainTab.NavigationTab;
                            return;
                        }

                    case NestedTab nestedTab:
                        {
                            await _presenter.Show(nestedTab);
                            return;
                        }

                    case MainScreen mainScreen:
                        {
                            await _presenter.Show(mainScreen);
                            return;
                        }

                    case SingleScreen singleScreen:
                        {
                            // Called without await, unlike the tab and main-screen cases above.
                            _presenter.Show(singleScreen);
                            return;
                        }

                    case Menu menu:
                        {
                            _presenter.Show(menu);
                            return;
                        }
                    case DialogNavigationPoint dialog:
                        {
                            _presenter.Show(dialog);
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                _logger?.Error(Caller, ex.Message, ex);
            }
        }
    }
}
