/*
 * Displays each kind of navigation point through its own Show overload and handles back
 * navigation. Main screens and tabs are shown asynchronously, while menus, single screens and
 * dialogs are shown synchronously.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts
{
    public interface IPresenter
    {
        Task Show(MainScreen mainScreen);

        Task Show(MainTab mainTab);

        Task Show(NestedTab nestedTab);

        void Show(Menu menu);

        void Show(SingleScreen singleScreen);

        void Show(DialogNavigationPoint dialog);

        Task BackToRoot();

        void Back(int steps);

        void Back(SingleScreen singleScreen);

        void Back(SingleScreen singleScreen, int skipSameScreens);

        bool IsWebviewOpened();

        Task RemovePreviousScreensFromStack();
    }
}
