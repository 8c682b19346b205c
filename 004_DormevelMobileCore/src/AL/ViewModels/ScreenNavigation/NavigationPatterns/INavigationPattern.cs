/*
 * A navigation sequence that ExecutePattern runs as a whole.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns
{
    public interface INavigationPattern
    {
        void ExecutePattern();
    }
}
