/*
 * Runs the login navigation pattern held when a user status change message arrives; the message
 * type carries no data. The pattern holder is resolved lazily and cached, and its Pattern is read
 * at event time.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.PatternHolders;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Common;
using Dormevel.Mobile.Core.BL.EventsHub.IndieSubscribers;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.BL.Auth
{
    public class OnStatusChangedNavigation : IndieSupscriber<UserStatusChangedMessage>
    {
	    private LoginPatternHolder NavigationPatternHolder => _navigationPatternHolder ?? (_navigationPatternHolder = App.IoCContainer.Resolve<LoginPatternHolder>());

	    private LoginPatternHolder _navigationPatternHolder;

        public override void HandleEvent(UserStatusChangedMessage message)
        {
            // When no pattern is set, the message is ignored without error.
            NavigationPatternHolder.Pattern?.ExecutePattern();
        }
    }

    public class UserStatusChangedMessage : EventsHub.EventMessage
    {
    }
}
