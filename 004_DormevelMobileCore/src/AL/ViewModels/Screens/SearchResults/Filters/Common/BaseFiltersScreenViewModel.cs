/*
 * Base for filter screens. When the screen appears it subscribes to FiltersListPrepared messages
 * for its filter model and asks for filters. Each reply is stored in _filterData, the rows are
 * rebuilt, and a DataPrepared property change tells the view to redraw. When the screen disappears
 * it unsubscribes, so replies only arrive while it is visible. Subclasses supply the request, the
 * row building, and what selection and reset do.
 */
using System;
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchResult.Filters;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters.Analytics;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters.Common
{
	public abstract class BaseFiltersScreenViewModel<TItem, TFilterModel, TNavParam> : BaseScreenViewModel<TNavParam>,
		ISubscriber<FiltersListPrepared<TFilterModel>>
		where TItem : class where TFilterModel : class where TNavParam : class
	{
		protected IEventAggregator _eventHub;
		protected ISearchResultsFiltersManager _filterManager;
		protected TFilterModel _filterData;
		FiltersAnalytics _filtersAnalytics;

		public abstract string HeaderTitle { get; }
		public abstract string ResetButtonTitle { get; }

		public abstract void OnFilterSelected(TItem model);
		public abstract void OnResetClick();

		protected abstract void RequestFilters();

		/// <summary>
		/// Property-changed name used only as a redraw signal for the view; its value is simply its
		/// own name.
		/// </summary>
		public string DataPrepared => nameof(DataPrepared);
		protected FiltersAnalytics FiltersAnalytics
		{
			// Created on first use and then kept for the life of the view model.
			get => _filtersAnalytics ?? (_filtersAnalytics = new FiltersAnalytics());
		}

		public virtual string DoneButtonTitle => AppStrings.DoneButton.ToUpperInvariant();

		/// <summary>
		/// Rows grouped into sections, one inner list per section; subclasses fill it in
		/// RefreshRows before calling the base version.
		/// </summary>
		public List<List<TItem>> Filters { get; }

		protected BaseFiltersScreenViewModel(ISearchResultsFiltersManager filterManager, IEventAggregator eventHub)
		{
			_filterManager = filterManager;
			_eventHub = eventHub;
			Filters = new List<List<TItem>>();
		}

		public override void ViewAppeared()
		{
			base.ViewAppeared();
			// Subscribing before the request means a reply published while RequestFilters runs
			// still reaches HandleEvent.
			_eventHub.Subscribe<FiltersListPrepared<TFilterModel>>(this);
			try
			{
				RequestFilters();
			}
			catch (Exception ex)
			{
				// A failed request is logged and the screen closes instead of staying open with no
				// rows.
				Logger.Error(nameof(BaseFiltersScreenViewModel<TItem, TFilterModel, TNavParam>), ex.Message, ex);
				NavigateBack();
			}
		}

		public override void ViewDisappeared()
		{
			base.ViewDisappeared();
			_eventHub.Unsubscribe<FiltersListPrepared<TFilterModel>>(this);
		}

		public void HandleEvent(FiltersListPrepared<TFilterModel> message)
		{
			// Keeps the latest payload for the RefreshRows overrides, which read it; it stays null
			// until the first message arrives.
			_filterData = message.FilterData;
			RefreshRows();
		}

		public virtual void OnDoneClick()
		{
			NavigateBack();
		}

		protected virtual void RefreshRows()
		{
			RaisePropertyChanged(() => DataPrepared);
		}
	}
}
