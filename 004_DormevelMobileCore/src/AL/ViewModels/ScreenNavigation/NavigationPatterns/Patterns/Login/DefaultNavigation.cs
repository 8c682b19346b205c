/*
 * Default post-login pattern. It resets the stack by opening the main screen, going back to the
 * root and selecting the Search tab. It then publishes DefaultNavigationFinished to announce that
 * the whole sequence has finished.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Tabs;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.AppLifecycle;
using Dormevel.Mobile.Core.Utils.Extentions;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns.Login
{
    public class DefaultNavigation : BasePattern
    {
        public override async void ExecutePattern()
        {
            // Reset Stack
            await NavService.NavigateTo(new MainScreen());

            // Each step is awaited, so the tab switch and the published message come only after
            // the stack reset.
            await NavService.BackToRoot();
            await NavService.NavigateTo(new MainTab(MainNavigationTab.Search));
            App.IoCContainer.Resolve<IEventAggregator>().Publish(new DefaultNavigationFinished());
        }
    }
}
