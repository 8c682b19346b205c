/*
 * Abstract base for search-results screens that supplies shared services, the header bar and the
 * last known price. The search results manager, the search wizard and the analytics service are
 * each resolved from the IoC container on first use and then kept in their fields. The header bar
 * is also built on first access, so DateDisplayLimit has to be set before HeaderBarViewModel is
 * first read. Between ViewCreated and ViewDestroy the screen is subscribed to
 * PastSearchObtainedMessage, and each message makes bindings re-read LastKnownPrice from the
 * manager.
 */
using System;
using Dormevel.Mobile.Core.AL.ViewModels.CommonComponents.ListItems;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchFlights;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Utils.Extentions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults
{
	public abstract class BaseSearchResultsViewModel<T> : BaseScreenViewModel<T>, ISubscriber<PastSearchObtainedMessage>
		where T : SearchResultsNavigationParameter
	{
		private ISearchResultsManager _searchResultsManager;
		private ISearchWizard _searchWizard;
		private ISearchResultAnalytics _SearchResultAnalytics;

		private SearchResultsHeaderBarViewModel _headerBarViewModel;

		protected abstract string Caller { get; }
		
		protected internal ISearchResultsManager SearchResultsManager => 
			_searchResultsManager ?? (_searchResultsManager = App.IoCContainer.Resolve<ISearchResultsManager>());

		protected ISearchWizard SearchWizard =>
			_searchWizard ?? (_searchWizard = App.IoCContainer.Resolve<ISearchWizard>());
		
		public ISearchResultAnalytics SearchResultAnalytics =>
			_SearchResultAnalytics ?? (_SearchResultAnalytics = App.IoCContainer.Resolve<ISearchResultAnalytics>());

		protected SearchModel SearchModel => SearchWizard.GetSearchModel();

		public PastSearchItemViewModel LastKnownPrice => SearchResultsManager.LastKnownPrice;

		/// <summary>
		/// Built once; DateDisplayLimit is read only at that moment, so changing it afterwards does
		/// not change the existing header bar.
		/// </summary>
		public SearchResultsHeaderBarViewModel HeaderBarViewModel => _headerBarViewModel ?? (_headerBarViewModel = GetHeaderBarViewModel());

		public int DateDisplayLimit { get; set; }

		protected BaseSearchResultsViewModel()
		{
		}

		protected virtual SearchResultsHeaderBarViewModel GetHeaderBarViewModel()
		{
			return new SearchResultsHeaderBarViewModel(SearchWizard, DateDisplayLimit)
			{
				EditButtonVisible = false,
				BackButtonAsArrow = true,
				BackButtonClick = NavigateBack,
				EditButtonClick = OnHeaderBarEditSearchClicked
			};
		}

		/// <summary>
		/// Empty by default; the header bar's edit click is wired here, so subclasses override this
		/// to give the edit button behaviour.
		/// </summary>
		internal virtual void OnHeaderBarEditSearchClicked()
		{
		}

		public override void ViewCreated()
		{
			base.ViewCreated();
			// Paired with the unsubscribe in ViewDestroy so the event hub does not keep delivering
			// messages to a destroyed screen.
			EventHub.Subscribe<PastSearchObtainedMessage>(this);
		}

		public override void ViewDestroy()
		{
			EventHub.Unsubscribe<PastSearchObtainedMessage>(this);
			base.ViewDestroy();
		}

        public virtual void LoadLastKnownPriceIfNeeded(bool force = false)
        {
	        // A cached price skips the manager call unless force is set; the result arrives later
	        // through HandleEvent.
	        if (force || LastKnownPrice == null)
	        {
		        SearchResultsManager.LoadLastKnownPrice();
	        }
        }

		public virtual void HandleEvent(PastSearchObtainedMessage message)
		{
			// LastKnownPrice holds no value of its own and reads the manager each time, so raising
			// the change is enough for bindings to pick up the new price.
			RaisePropertyChanged(() => LastKnownPrice);
		}
		
	}
}
