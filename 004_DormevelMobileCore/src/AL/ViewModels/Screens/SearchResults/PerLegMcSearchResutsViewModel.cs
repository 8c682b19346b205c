/*
 * One step of a multi-city, leg-by-leg results flow, tracked through StepHolder.StepIndex. It adds
 * a selection bar (current step, leg total, route, date) and a summary panel of legs already
 * chosen with their prices. Both widgets are created in the constructor and filled in ViewCreated.
 * A failure while filling them shows an error and then opens the Search tab or navigates back. The
 * header's edit button becomes a menu, and open and select events also go to multi-city analytics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Tabs;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Extentions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults
{
    public class PerLegMcSearchResutsViewModel : PerLegSearchResutsViewModel
    {
        private IMulticityAnalytics _multicitySummaryAnalytics;
        
        /// <summary>
        /// Resolved from the IoC container on first use and then kept.
        /// </summary>
        protected IMulticityAnalytics MulticitySummaryAnalytics =>
            _multicitySummaryAnalytics ?? (_multicitySummaryAnalytics = App.IoCContainer.Resolve<IMulticityAnalytics>());

		protected override string Caller => nameof(PerLegMcSearchResutsViewModel);

		public MultiCitySelectionBarViewModel SelectionBar { get; private set; }

		public SummaryPanelViewModel SummaryBlock { get; private set; }
        
		public PerLegMcSearchResutsViewModel(
                ISearchResultsFiltersManager filtersManager,
				IDeviceInfoService deviceInfo,
				IFavoriteStateSwitcherFactory favoriteStateSwitcherFactory) : 
				base(filtersManager, deviceInfo, favoriteStateSwitcherFactory)
		{
			// The widgets exist from construction on, so ViewCreated and HandleDatesChanged can
			// write to them without null checks.
			InitNestedWidgets();
		}

        public override void ViewCreated()
        {
            base.ViewCreated();

            // Null-argument and null-reference failures while filling the widgets lead to the
            // Search tab; any other exception leads back. The more specific catches must stay
            // ahead of the general one.
            try
			{
                RefreshSelectionBar();
				RefreshSelectedLegBlock();
			}
			catch (ArgumentNullException ex)
			{
				ShowSomethingWentWrong(NavigateToSearchFlightsTab, ex);
			}
			catch (NullReferenceException ex)
			{
				ShowSomethingWentWrong(NavigateToSearchFlightsTab, ex);
			}
			catch (Exception ex)
			{
				ShowSomethingWentWrong(NavigateBack, ex);
			}
		}

        public override void OnSelectedSearch(IItineraryViewModel itinerary)
		{
			base.OnSelectedSearch(itinerary);

			if (itinerary is PerLegItineraryViewModel perLegItinerary)
			{
                // Step and result position are sent 1-based, e.g. StepIndex 0 and the first row
                // give 1 and 1.
                MulticitySummaryAnalytics.OnMulticityResultsSelectFlight(StepHolder.StepIndex + 1, Results.IndexOf(perLegItinerary) + 1, NavigationParameter.InputFlow, itinerary.Penalty);
			}
		}

		protected override SearchResultsHeaderBarViewModel GetHeaderBarViewModel()
		{
			var headerBarViewModel = base.GetHeaderBarViewModel();
			headerBarViewModel.EditButtonAsMenu = true;
			return headerBarViewModel;
		}

		internal override void OnHeaderBarEditSearchClicked()
		{
			ShowMenu();
		}

		protected override void TrackSearchOpenEventAction()
		{
			base.TrackSearchOpenEventAction();
			MulticitySummaryAnalytics.OnMulticityResultsOpen(SearchWizard, NavigationParameter.InputFlow);
		}

        protected override void HandleDatesChanged(SearchDates searchDates, bool changed)
        {
            base.HandleDatesChanged(searchDates, changed);
            // ElementAtOrDefault avoids an out-of-range exception when there are fewer departure
            // dates than the step index; the default element is then formatted instead.
            SelectionBar.Date = searchDates.DepartureDates.ElementAtOrDefault(StepHolder.StepIndex).FormattedDate(false);
            RaisePropertyChanged(() => SelectionBar);
		}

		/// <summary>
		/// Virtual factory for one summary entry: the date comes from the chosen itinerary leg, the
		/// route from the search leg's short names.
		/// </summary>
		protected virtual SelectedLegViewModel GetSelectedLeg(int index, ItineraryLegViewModel leg, LegSearchModel searchLeg, Action<int> tapAction)
		{
			return new SelectedLegViewModel(index, tapAction)
			{
				Date = leg.DepartureDateTime.FormattedDate(false),
				RouteTitle = $"{searchLeg.Origin.ShortName} - {searchLeg.Destination.ShortName}",
				Enabled = true
			};
		}

        protected virtual void RefreshSelectionBar()
        {
            var legIndex = StepHolder.StepIndex;
            // StepIndex is zero-based but shown one-based, e.g. index 1 in a 3-leg search gives
            // "2" of "3".
            SelectionBar.CurrentStep = (legIndex + 1).ToString();
            SelectionBar.TotalSteps = SearchModel.Flights.Legs.Count.ToString();
            SelectionBar.SelectLegMessage = GetLocationText(SearchWizard.GetOrigin(legIndex)) + " - " + GetLocationText(SearchWizard.GetDestination(legIndex));
            SelectionBar.Date = SearchWizard.GetDepartureDate(legIndex)?.FormattedDate(false) ?? string.Empty;
            SelectionBar.SubMessageVisible = IsMixedPaxSearch;
            // The sub-message text is only written when visible; otherwise its earlier value is
            // left in place.
            if (SelectionBar.SubMessageVisible)
            {
                SelectionBar.SelectLegSubMessage = AppStrings.FullResults_PricesPerAdult;
            }
        }

		private void InitNestedWidgets()
		{
			SelectionBar = new MultiCitySelectionBarViewModel();
			SummaryBlock = new SummaryPanelViewModel();
		}

		protected void RefreshSelectedLegBlock()
		{
			var selectedLegs = SearchResultsManager.GetSelectedLegs(StepHolder);
			// A null or empty selection hides the panel and leaves its other fields untouched.
			var selectedLegsAvailable = selectedLegs != null && selectedLegs.Count > 0;
			SummaryBlock.IsVisible = selectedLegsAvailable;

			if (!selectedLegsAvailable)
			{
				return;
			}

			SummaryBlock.Price = StepHolder.PreselectedPrice.ToMoneyString(StepHolder.Currency, true, true);

            if (!string.IsNullOrEmpty(StepHolder.TotalPriceFormatted))
            {
                SummaryBlock.TotalPrice = string.Format(AppStrings.MultiCity_SummaryBlock_TotalFormat, StepHolder.TotalPriceFormatted);
            }
            else
            {
                SummaryBlock.TotalPrice = string.Empty;
            }

			// StepIndex is passed as is, unlike the selection bar's +1, e.g. StepIndex 2 in a
			// 3-leg search gives arguments "2" and "3".
			SummaryBlock.SelectedDescription = string.Format(AppStrings.MultiCity_SummaryBlock_SelectedDescriptionFormat,
                    StepHolder.StepIndex.ToString(), SearchModel.Flights.Legs.Count.ToString()); 

			SummaryBlock.SelectedLegViewModels = new SelectedLegViewModel[selectedLegs.Count];
			// Selected leg i is paired with search leg i by position, so the search model needs at
			// least as many legs as there are selected legs.
			for (var i = 0; i < selectedLegs.Count; i++)
			{
                var leg = selectedLegs[i];
				var searchLeg = SearchModel.Flights.Legs[i];
				var selectedLeg = GetSelectedLeg(i, leg, searchLeg, OnSelectedLegTap);
				SummaryBlock.SelectedLegViewModels[i] = selectedLeg;
			}
		}

		private void OnSelectedLegTap(int stepIndex)
		{
			// Opens leg details with a new StepHolder built from the current one, highlights the
			// tapped leg and closes via the bottom button.
			Navigator.NavigateTo(new SingleScreen(LegDetailsScreenType,
				new LegDetailsScreenNavigationParameter(NavigationParameter)
				{
					StepHolder = new StepHolder(StepHolder),
					LegToHighlight = stepIndex,
					BottomButtonAction = LegDetailsBottomButtonAction.Close
				}));
		}

		private void ShowMenu()
		{
			// Shown with no title or message, only the Edit and search-new-flight options.
			AlertHelper.ShowMenuOptionsDialog(null, null, 
				new List<DialogOption>
				{
					new DialogOption
					{
						Kind = DialogOptionKind.Neutral,
						Title = AppStrings.Edit,
						OptionAction = NavigateToEdit
					},
					new DialogOption
					{
						Kind = DialogOptionKind.Neutral,
						Title = AppStrings.FSR_Menu_SearchNewFlight,
						OptionAction = NavigateToSearchFlightsTab
					}
				});
		}

		/// <summary>
		/// Awaits the return to the root screen before opening the Search tab, so the tab switch
		/// starts from the root.
		/// </summary>
		private async void NavigateToSearchFlightsTab()
		{
			await Navigator.BackToRoot();
			await Navigator.NavigateTo(new MainTab(MainNavigationTab.Search));
		}

		/// <summary>
		/// Null gives an empty string; a city shows its short name, and anything else adds its
		/// LocationID, e.g. ShortName "X" and id "Y" give "X (Y)".
		/// </summary>
		private string GetLocationText(GeoLocationModel locationModel)
		{
			if (locationModel == null)
			{
				return string.Empty;
			}

			if (locationModel.IsCity)
			{
				return locationModel.ShortName;
			}
			return $"{locationModel.ShortName} ({locationModel.LocationID})";
		}
	}
}
