/*
 * Exposes the navigation pattern that an object holds.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.PatternHolders
{
    public interface INavigationPatternHolder
    {
        INavigationPattern Pattern { get; }
    }
}
