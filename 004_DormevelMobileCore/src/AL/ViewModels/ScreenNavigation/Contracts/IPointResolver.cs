/*
 * Returns the navigation point to use for a given one, which may differ from the input.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts
{
    public interface IPointResolver
    {
        BaseNavigationPoint Resolve(BaseNavigationPoint navEntity);
    }
}
