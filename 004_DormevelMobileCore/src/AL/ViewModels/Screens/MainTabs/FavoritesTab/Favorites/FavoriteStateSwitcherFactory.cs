/*
 * Builds one AirItineraryFavoriteStateSwitcher per factory instance on the first CreateSwitcher
 * call, resolving its logger, favorites manager and alert helper from the app's IoC container.
 * Every later call returns that same cached switcher.
 */
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites
{
    public sealed class FavoriteStateSwitcherFactory : IFavoriteStateSwitcherFactory
    {
        private IAirItineraryFavoriteStateSwitcher _switcher;

        public IAirItineraryFavoriteStateSwitcher CreateSwitcher()
        {
            if (_switcher != null) return _switcher;

            _switcher = new AirItineraryFavoriteStateSwitcher(App.IoCContainer.Resolve<ILogger>(),
                App.IoCContainer.Resolve<IItineraryFavoritesManager>(), App.IoCContainer.Resolve<IAlertHelper>());

            return _switcher;
        }
    }
}
