/*
 * Creates a favorite state switcher on demand through one parameterless method.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites
{
    public interface IFavoriteStateSwitcherFactory
    {
        IAirItineraryFavoriteStateSwitcher CreateSwitcher();
    }
}
