/*
 * Serves as the base for screens where one flight leg is picked per step. StepHolder tracks the
 * step index, the selection direction and the legs chosen so far. ViewCreated sets StepHolder from
 * the navigation parameter before other members read it. Picking an itinerary opens leg details
 * with a new StepHolder that includes the pick, or, at the last leg, opens offer details with
 * every selected leg id. The same StepHolder also shapes the results query, the filters, the
 * header arrow, the price chart and back navigation.
 */
using System;
using System.Linq;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.ItineraryDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.LegDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.SimilarFlights;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults
{
    public abstract class PerLegSearchResutsViewModel : BaseSearchResultsListViewModel<SearchResultsPerLegNavigationParameter, PerLegItineraryViewModel>
    {
        private readonly IDeviceInfoService _deviceInfo;

        /// <summary>
        /// Null until ViewCreated runs InitStepHolder, so members that read it require ViewCreated
        /// to have run.
        /// </summary>
        internal StepHolder StepHolder;

        protected virtual Type LegDetailsScreenType => SearchModel.Flights.TripType == TripType.MultiCity ? typeof(ItineraryLegDetailsViewModel) : typeof(LegDetailsScreenViewModel);

        protected virtual Type BaggageOptionsScreenType => typeof(BaggageOptionsScreenViewModel);

        /// <summary>
        /// True at step 0. It is also true in the change-dates flow when the search wizard reports
        /// no previous step available for the current index.
        /// </summary>
        private bool IsFirstSearchStep =>
            StepHolder.StepIndex == 0 || (NavigationParameter?.InputFlow == FlowType.ChangeDates &&
                                              !SearchWizard.GetPreviousStepIndex(StepHolder.StepIndex).Available);

        internal override SearchResultsType SearchResultsType => SearchResultsType.PerLeg;

        /// <summary>
        /// Limits the price prediction chart to step 0, on top of whatever the base class requires.
        /// </summary>
        public override bool ShowPricePredictionChart => base.ShowPricePredictionChart && StepHolder.StepIndex == 0;

        protected PerLegSearchResutsViewModel(ISearchResultsFiltersManager filtersManager, IDeviceInfoService deviceInfo, IFavoriteStateSwitcherFactory favoriteStateSwitcherFactory)
            : base(filtersManager, favoriteStateSwitcherFactory)
        {
            _deviceInfo = deviceInfo;
        }

        public override void ViewCreated()
        {
            base.ViewCreated();

            InitStepHolder();

            // Earlier screens are removed from the navigation stack only at step 0, and only when
            // the device type equals the AppleDevice constant.
            if (StepHolder.StepIndex == 0 && _deviceInfo.GetDeviceType() == GlobalConstants.Application.AppleDevice)
            {
                Navigator.RemovePreviousScreensFromStack();
            }
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // The open event is tracked only on the first search step, and again on each
            // appearance of that screen.
            if (IsFirstSearchStep)
            {
                TrackSearchOpenEvent();
            }
        }

        protected override SearchResultModel<PerLegItineraryViewModel> GetResultsListFromManager()
        {
            // The manager receives the whole StepHolder rather than only the step index.
            var results = SearchResultsManager.GetPerLegResults(StepHolder);
            return results;
        }

        protected override SearchResultsHeaderBarViewModel GetHeaderBarViewModel()
        {
            var model = base.GetHeaderBarViewModel();
            // Later steps show an arrow back button, which matches NavigateBack going back one
            // screen there instead of to the root.
            model.BackButtonAsArrow = StepHolder.StepIndex != 0;
            return model;
        }

        public override void OnSelectedSearch(IItineraryViewModel itinerary)
        {
            // Items that are not per-leg itineraries are ignored. With two legs, step 0 goes on to
            // the next leg's selection, and step 1, the last index, opens offer details.
            if (!(itinerary is PerLegItineraryViewModel perLegItny)) return;

            if (StepHolder.StepIndex != SearchModel.Flights.Legs.Count - 1)
            {
                NavigateToNextLegSelection(perLegItny);
            }
            else
            {
                NavigateToOfferDetails(perLegItny);
            }

            // Analytics runs after navigation has been started, with the item's position in
            // Results and a fixed 0.
            SearchResultAnalytics.OnPerLegTap(perLegItny, Results.IndexOf(perLegItny), 0,
                NavigationParameter.InputFlow);
        }

        protected override Type OfferDetailsScreenType => SearchModel.Flights.TripType == TripType.MultiCity
            ? typeof(ItineraryOfferDetailsViewModel)
            : typeof(OfferDetailsForPerLegViewModel);

        protected override SearchResultDetailsNavigationParameters GetOfferDetailsNavigationParameter(IItineraryViewModel itinerary)
        {
            var baseParams = base.GetOfferDetailsNavigationParameter(itinerary);
            var perLegParams = new OfferDetailsForPerLegNavigationParamter(baseParams) {IsChangeLegsButtonVisible = true};

            perLegParams.LegToHighlight = StepHolder.SelectionDirection == Direction.Forward
                ? StepHolder.StepIndex
                : 0; // Return is always at index 0
            // Ids of earlier picks come first, followed by the first leg signature of the chosen
            // itinerary. If that itinerary has no legs, null is appended.
            perLegParams.SelectedLegIds = StepHolder.SelectedInfo.Select(s => s.LegId).ToList();
            perLegParams.SelectedLegIds.Add(itinerary.Legs.FirstOrDefault()?.Signature);
            perLegParams.InputFlow = NavigationParameter.InputFlow;
            return perLegParams;
        }

        public void OnShowBaggageOptionsButtonClick(PerLegItineraryViewModel itinerary)
        {
            // The baggage screen gets a new StepHolder built from the current one rather than the
            // instance this screen keeps using.
            Navigator.NavigateTo(new SingleScreen(BaggageOptionsScreenType,
                new SearchResultsBaggageOptionsNavigationParameter(NavigationParameter)
                {
                    ItineraryId = itinerary.Id,
                    StepHolder = new StepHolder(StepHolder),
                    AnalyticsGroupPositionIndex = Results.IndexOf(itinerary)
                }));
        }

        public override void NavigateBack()
        {
            // At step 0, cached results are cleared before returning to the root. At later steps
            // the screen goes back one screen.
            if (StepHolder.StepIndex == 0)
            {
                SearchResultsManager.ClearResults();
                Navigator.BackToRoot();
            }
            else
            {
                Navigator.Back(1);
            }
        }

        protected override FiltersListNavigationParameter GetFiltersNavigationParameter()
        {
            var parameter = base.GetFiltersNavigationParameter();
            // Unlike leg details and baggage options, filters receive this screen's own StepHolder
            // instance.
            parameter.StepHolder = StepHolder;
            parameter.TripType = SearchModel.Flights.TripType;
            return parameter;
        }

        protected void NavigateToNextLegSelection(PerLegItineraryViewModel perLegItny)
        {
            var nextStepHolder = GetNextStepHolder(perLegItny);
            NavigateToLegDetails(nextStepHolder, LegDetailsBottomButtonAction.Continue);
        }

        protected StepHolder GetNextStepHolder(PerLegItineraryViewModel perLegItny)
        {
            // StepIndex is not set here. The new holder gets the earlier picks plus this
            // itinerary, its passenger price and currency, and the formatted total only when
            // ShowTotalPrice is true.
            var nextStepHolder = new StepHolder(StepHolder);
            nextStepHolder.SelectedInfo.Add(new ItnyInfo
            {
                LegId = perLegItny.Legs.FirstOrDefault()?.Signature,
                ItnyId = perLegItny.Id
            });
            nextStepHolder.PreselectedPrice = perLegItny.PassengerPrice.AmountValue;
            nextStepHolder.Currency = perLegItny.PassengerPrice.Currency;
            if (perLegItny.ShowTotalPrice)
            {
                nextStepHolder.TotalPriceFormatted = perLegItny.TotalPriceFormatted;
            }

            return nextStepHolder;
        }

        protected void NavigateToLegDetails(StepHolder nextStepHolder, LegDetailsBottomButtonAction legDetailsBottomButtonAction)
        {
            // LegToHighlight comes from this screen's current step index, not from the holder
            // passed in.
            Navigator.NavigateTo(new SingleScreen(LegDetailsScreenType, new LegDetailsScreenNavigationParameter(NavigationParameter)
            {
                StepHolder = nextStepHolder,
                LegToHighlight = StepHolder.StepIndex,
                BottomButtonAction = legDetailsBottomButtonAction,
            }));
        }

        private void InitStepHolder()
        {
            // A fresh holder gets an empty SelectedInfo list, so GetNextStepHolder and
            // GetOfferDetailsNavigationParameter can read it and add to it.
            StepHolder = NavigationParameter?.StepHolder ?? new StepHolder
            {
                SelectedInfo = new System.Collections.Generic.List<ItnyInfo>()
            };
        }
    }
}
