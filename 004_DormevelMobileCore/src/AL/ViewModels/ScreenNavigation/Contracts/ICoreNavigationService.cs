/*
 * Navigates between screens: forward to a navigation point, back a number of steps, back to a
 * screen while skipping a count of same screens, or back to the root. Root return and stack
 * trimming are asynchronous.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts
{
    public interface ICoreNavigationService
    {
        Task NavigateTo(BaseNavigationPoint navPoint);

        Task BackToRoot();

        void Back(int steps);

        void BackTo(SingleScreen screenToBack);

        void BackTo(SingleScreen screenToBack, int skipSameScreens);

        Task RemovePreviousScreensFromStack();

        bool IsWebviewOpened();
    }
}
