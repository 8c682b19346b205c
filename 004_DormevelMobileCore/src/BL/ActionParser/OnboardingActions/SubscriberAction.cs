/*
 * Action run after onboarding from a subscriber link: it refreshes past searches and the feed,
 * then opens the Favorites tab.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Tabs;
using Dormevel.Mobile.Core.BL.ActionParser.ContentModels;
using Dormevel.Mobile.Core.BL.ActionParser.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.ActionParser.OnboardingActions
{
    internal class SubscriberAction: IActionFactory {

        private readonly ICoreNavigationService _navService;
        private readonly IUpdateManager _updateManager;
        private readonly OnboardingContentModel _content;

        public SubscriberAction(OnboardingContentModel content) 
        {
            // Services are resolved at construction, so the container has to be ready before the
            // action is created.
            _navService = App.IoCContainer.Resolve<ICoreNavigationService>();
            _content = content;
            _updateManager = App.IoCContainer.Resolve<IUpdateManager>();
        }

        public async Task PushAction()
        {
            // Past searches are awaited so they are fresh before navigation, while the feed update
            // is only started, letting navigation proceed as it runs.
            await _updateManager.ForceUpdate(UpdateType.PastSearches, RequestPriority.UserInitiated, true, false);
            _updateManager.ForceUpdate(UpdateType.Feed, RequestPriority.UserInitiated, true, false); //no wait
            await _navService.NavigateTo(new MainTab(MainNavigationTab.Favorites));
        }
    }
}
