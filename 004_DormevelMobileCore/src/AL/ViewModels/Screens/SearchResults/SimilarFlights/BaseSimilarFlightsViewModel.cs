/*
 * Base view model for a screen that lists similar itineraries. Subclasses supply the caller tag,
 * the header title, how results are fetched and what selecting one does. InitData checks the
 * navigation parameter, then fetches results on a background task and raises a change for Results.
 * If the fetch fails, it logs the error and shows an error that navigates back. Between
 * ViewCreated and ViewDestroy it listens for FavoriteStateChanged and re-raises Results, and
 * favorite clicks go through a switcher from the factory.
 */
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.SimilarFlights
{
    public abstract class BaseSimilarFlightsViewModel<TNavParam, TResultVM> : BaseScreenViewModel<TNavParam>, IFavoriteClickHandler, ISubscriber<FavoriteStateChanged>
        where TResultVM : IItineraryViewModel
    where TNavParam: class
    {
        protected ISearchResultsManager _searchResultsManager;
        private readonly IFavoriteStateSwitcherFactory _favoriteStateSwitcherFactory;

        private ISearchResultAnalytics _analytics;
        public List<TResultVM> Results;

        protected abstract string _caller { get; }

        /// <summary>
        /// Resolved from the container on first access, then kept in _analytics for later calls.
        /// </summary>
        protected ISearchResultAnalytics SearchResultAnalytics => _analytics ?? (_analytics = App.IoCContainer.Resolve<ISearchResultAnalytics>());

        public abstract string HeaderTitle { get; }

        public abstract void OnSelectedItinerary(TResultVM itinerary);

        protected BaseSimilarFlightsViewModel(ISearchResultsManager searchResultsManager, IFavoriteStateSwitcherFactory favoriteStateSwitcherFactory)
        {
            _searchResultsManager = searchResultsManager;
           _favoriteStateSwitcherFactory = favoriteStateSwitcherFactory;
        }

        public override void ViewCreated()
        {
            base.ViewCreated();
            // Subscription lasts only until ViewDestroy, which removes it.
            EventHub.Subscribe<FavoriteStateChanged>(this);
        }

        public override void ViewDestroy()
        {
            base.ViewDestroy();
            EventHub.Unsubscribe<FavoriteStateChanged>(this);
        }

        public void InitData()
        {
            // Checked first so GetResults can read NavigationParameter without a null check.
            if (NavigationParameter == null)
            {
                Logger.Error(_caller, "Invalid NavigationParameter. Navigating back");
                NavigateBack();
                return;
            }

            // GetResults runs off the calling thread. If it returns null, Results becomes null and
            // the change is still raised.
            Task.Run(() =>
            {
                try
                {
                    Results = GetResults();
                    RaisePropertyChanged(() => Results);
                }
                catch (Exception e)
                {
                    Logger.Error(_caller, "Error while getting Similar Itineraries. Navigating back", e);
                    ShowSomethingWentWrong(() => NavigateBack(), e);
                }
            });
        }

        protected abstract List<TResultVM> GetResults();

        public Task OnFavoriteButtonClick(IItineraryViewModel itinerary)
        {
            // Creates a new switcher for each click; the manager's cache key says which cached
            // results the itinerary belongs to.
            return _favoriteStateSwitcherFactory.CreateSwitcher().SwitchFavoriteState(itinerary, _searchResultsManager.CacheKey);
        }

        public void HandleEvent(FavoriteStateChanged message)
        {
            // Results itself is unchanged; the raise only makes bindings re-read each item's
            // favorite state.
            RaisePropertyChanged(() => Results);
        }
    }
}
