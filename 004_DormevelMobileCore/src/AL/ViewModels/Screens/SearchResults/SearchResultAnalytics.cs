/*
 * Builds and sends analytics events for the flight search results screens. Each public method
 * turns one screen action into an event name and a string-to-string parameter dictionary, then
 * hands both to a tracker that is resolved from the IoC container on first use. The private Insert
 * and Add helpers each write one or more keys into a dictionary shared by a single event. Because
 * Dictionary.Add throws on a duplicate key, each key may be written only once per event.
 * OnStartSearch is the only method that catches exceptions; it logs them and drops that event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIRIBEX.Web.Models.Enums;
using Core.BL.Data.Models.PricePredict.DTO;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Analytics;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.PricePredict;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults
{
    /// <summary>
    /// Has no state apart from the two lazily resolved services, so one instance can serve every
    /// results screen.
    /// </summary>
    public sealed class SearchResultAnalytics: ISearchResultAnalytics
    {
        /// <summary>
        /// Stays null until AnalyticsTracker is first read; read it through the property, not
        /// directly.
        /// </summary>
        private IAnalyticsTracker _analyticsTracker;
        /// <summary>
        /// Stays null until Logger is first read; it is used only by the catch block in
        /// OnStartSearch.
        /// </summary>
        private ILogger _logger;
        /// <summary>
        /// Resolves the tracker on first access and caches it, so later events reuse the same
        /// instance.
        /// </summary>
        private IAnalyticsTracker AnalyticsTracker
        {
            get
            {
                if (_analyticsTracker == null)
                {
                    _analyticsTracker = App.IoCContainer.Resolve<IAnalyticsTracker>();
                }

                return _analyticsTracker;
            }
        }

        /// <summary>
        /// Resolves the logger on first access and caches it in _logger.
        /// </summary>
        private ILogger Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = App.IoCContainer.Resolve<ILogger>();
                }

                return _logger;
            }
        }

        /// <summary>
        /// Reports that the notify tutorial was shown, tagged only with the results type; a null
        /// view model sends nothing.
        /// </summary>
        public void NotifyTutorial<T, TResults>(BaseSearchResultsListViewModel<T, TResults> viewModel) where T : SearchResultsNavigationParameter where TResults: BaseItineraryViewModel
        {
            if(viewModel == null)
                return;

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.FullResults.Notify_Tutorial_Show, new Dictionary<string, string>
                {
                    { GlobalConstants.AnalyticsEvents.FullResultsTypeKey, viewModel.SearchResultsType.GetAnalyticsResultsType() }
                });
        }

        /// <summary>
        /// Reports a tap on a package itinerary with its deal tag, results type, alternative-date
        /// flag, list positions, highlight info, confidence flag and flow type. A null itinerary
        /// sends nothing.
        /// </summary>
        public void OnItinerarySelected(SearchResultsType resultsType,
            PackageItineraryViewModel itinerary,
            int indexInList,
            int positionInGroup,
            FlowType inputFlow)
        {
            if (itinerary == null)
                return;

            Dictionary<string, string> eventParams = new Dictionary<string, string>();
            string tagTypeVal = GetAnalyticsValueTag(itinerary);
            eventParams.Add(GlobalConstants.AnalyticsEvents.FullResults.DealTag, tagTypeVal);
            eventParams.Add(GlobalConstants.AnalyticsEvents.FullResultsTypeKey, resultsType.GetAnalyticsResultsType());
            eventParams.Add(GlobalConstants.AnalyticsEvents.FullResults.IsAltDatesKey,
                itinerary.IsAlternativeDate ? 
                    GlobalConstants.AnalyticsCommonValues.YesNo.yes.ToString() : 
                    GlobalConstants.AnalyticsCommonValues.YesNo.no.ToString());

            // Converts the zero-based list index to a one-based position, so index 0 is reported
            // as "1"; positionInGroup is reported exactly as passed.
            indexInList++;
            eventParams.Add(GlobalConstants.AnalyticsEvents.FullResults.ItnyPositionKey, indexInList.ToString());
            eventParams.Add(GlobalConstants.AnalyticsEvents.FullResults.ItnyPositionInGroupKey, positionInGroup.ToString());
            // Adds two keys, the amenity-or-highlight kind and the joined highlight types, so
            // neither key may be added again for this event.
            AddHighlightAmenityInfo(itinerary, eventParams);
            // For itinerary taps, the confidence flag comes from the itinerary's WaiverApplicable
            // value.
            InsertConfidence(itinerary.WaiverApplicable, eventParams);
            eventParams.Add(GlobalConstants.AnalyticsEvents.FlowTypeParamKey, inputFlow.GetAnalyticsFlowType().ToString());
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.FullResults.Tap_Itny,
                eventParams);
        }

        /// <summary>
        /// Reports that a group of itineraries was opened. Both numbers are sent one higher than
        /// passed, so groupPositionIndex 2 and itniesInGroup 4 are reported as "3" and "5".
        /// </summary>
        public void OnOpenGroup(SearchResultsType resultsType, int groupPositionIndex, int itniesInGroup, FlowType inputFlow)
        {
            groupPositionIndex++;
            itniesInGroup++;
            Dictionary<string, string> eventParam = new Dictionary<string, string>
            {
                { GlobalConstants.AnalyticsEvents.FullResults.GroupPositionKey, $"{groupPositionIndex}" },
                { GlobalConstants.AnalyticsEvents.FullResults.ItnyCountInGroup, $"{itniesInGroup}" },
                { GlobalConstants.AnalyticsEvents.FullResultsTypeKey, resultsType.GetAnalyticsResultsType() },
                { GlobalConstants.AnalyticsEvents.FlowTypeParamKey, inputFlow.GetAnalyticsFlowType().ToString() }
            };

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.FullResults.OpenGroup, eventParam);
        }

        /// <summary>
        /// Reports a tap on a single-leg itinerary. It has no null guard, and itinerary.GetLegIndex
        /// is called directly, so itinerary must be non-null.
        /// </summary>
        public void OnPerLegTap(PerLegItineraryViewModel itinerary, int indexInList, int positionInGroup, FlowType inputFlow)
        {
            Dictionary<string, string> eventParams = new Dictionary<string, string>();
            string tagTypeVal = GetAnalyticsValueTag(itinerary);
            eventParams.Add(GlobalConstants.AnalyticsEvents.FullResults.DealTag, tagTypeVal);
            eventParams.Add(GlobalConstants.AnalyticsEvents.FullResults.LegNumberKey, $"{itinerary.GetLegIndex()}");

            // Same zero-based to one-based shift as OnItinerarySelected: index 4 becomes "5",
            // while positionInGroup is sent unchanged.
            indexInList++;
            eventParams.Add(GlobalConstants.AnalyticsEvents.FullResults.LegPositionKey, indexInList.ToString());
            eventParams.Add(GlobalConstants.AnalyticsEvents.FullResults.LegPositionInGroupKey, positionInGroup.ToString());
            AddHighlightAmenityInfo(itinerary, eventParams);
            InsertConfidence(itinerary.WaiverApplicable, eventParams);
            eventParams.Add(GlobalConstants.AnalyticsEvents.FlowTypeParamKey, inputFlow.GetAnalyticsFlowType().ToString());
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.FullResults.LegTap, eventParams);
        }

        /// <summary>
        /// Reports tracking or untracking of a search from the full results screen. The screen
        /// parameter is always the full_results source value.
        /// </summary>
        public void OnSetResultAsTrackable(bool tracked, SearchResultsType resultsType)
        {
            Dictionary<string, string> eventParams = new Dictionary<string, string>
            {
                {GlobalConstants.AnalyticsEvents.ScreenParam, GlobalConstants.AnalyticsEvents.source.full_results.ToString()},
                { GlobalConstants.AnalyticsEvents.FullResultsTypeKey, resultsType.GetAnalyticsResultsType()}
            };
            // The tracked flag selects the event name; the parameters are the same for both
            // events.
            AnalyticsTracker.TrackEvent(tracked ? GlobalConstants.AnalyticsEvents.TrackSearch : GlobalConstants.AnalyticsEvents.UntrackSearch, eventParams);
        }

        /// <summary>
        /// Sends the start-search event. Building the parameters reads the wizard and the
        /// navigation parameters, so that step sits inside the try.
        /// </summary>
        public void OnStartSearch(
            ISearchWizard searchWizard,
            SearchResultsNavigationParameter navigationParameters)
        {
            // Any exception thrown while building or sending, such as a null wizard or a duplicate
            // key, is logged under this class name and no event is sent.
            try
            {
                Dictionary<string, string> parameters = GetStartSearchParams(
                    searchWizard, 
                    navigationParameters);
                AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.StartSearch, parameters);
            }
            catch (Exception exc)
            {
                this.Logger.Error(nameof(SearchResultAnalytics), exc.Message, exc);
            }
        }

        /// <summary>
        /// Reports that the results screen opened. GetOpenParams collects the flex,
        /// alternative-date, prediction, deal, trip type, confidence and flow values. A null view
        /// model sends nothing.
        /// </summary>
        public void OnResultOpened<T, TResults>(
            BaseSearchResultsListViewModel<T, TResults> viewModel,
            ISearchWizard searchWizard)
            where T: SearchResultsNavigationParameter where TResults: BaseItineraryViewModel
        {
            if(viewModel == null)
                return;

            Dictionary<string, string> eventParams = GetOpenParams(viewModel, searchWizard);
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.FullResults.Open, eventParams);
        }

        /// <summary>
        /// Reports the edit search action with the results type and the analytics form of the flow
        /// type.
        /// </summary>
        public void OnEditSearch(SearchResultsType resultsType, FlowType inputFlow)
        {
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.FullResults.Edit_Search,
                new Dictionary<string, string>
                {
                    { GlobalConstants.AnalyticsEvents.FullResultsTypeKey, resultsType.GetAnalyticsResultsType()},
                    { GlobalConstants.AnalyticsEvents.FlowTypeParamKey, inputFlow.GetAnalyticsFlowType().ToString() }
                });
        }

        /// <summary>
        /// Dismiss and submit use the same tutorial-close event and differ only in the close type
        /// value; this one sends close.
        /// </summary>
        public void OnTutorialNotifyMeDismiss<T, TResults>(BaseSearchResultsListViewModel<T, TResults> viewModel) where T: SearchResultsNavigationParameter where TResults: BaseItineraryViewModel
        {
            if(viewModel == null)
                return;

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.FullResults.Notify_Tutorial_Close, new Dictionary<string, string>
                    {
                        { GlobalConstants.AnalyticsEvents.FullResults.CloseTypeParam, GlobalConstants.AnalyticsEvents.FullResults.close_type.close.ToString() },
                        { GlobalConstants.AnalyticsEvents.FullResultsTypeKey, viewModel.SearchResultsType.GetAnalyticsResultsType() }
                    });
        }

        /// <summary>
        /// Submit variant of the tutorial-close event; the close type is notify_button instead of
        /// close.
        /// </summary>
        public void OnTutorialNotifyMeSubmit<T, TResults>(BaseSearchResultsListViewModel<T, TResults> viewModel) where T : SearchResultsNavigationParameter where TResults : BaseItineraryViewModel
        {
            if (viewModel == null)
                return;

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.FullResults.Notify_Tutorial_Close,
                new Dictionary<string, string>
                {
                    {GlobalConstants.AnalyticsEvents.FullResults.CloseTypeParam, GlobalConstants.AnalyticsEvents.FullResults.close_type.notify_button.ToString()},
                    {GlobalConstants.AnalyticsEvents.FullResultsTypeKey, viewModel.SearchResultsType.GetAnalyticsResultsType()}
                });
        }

        /// <summary>
        /// Maps the new direction to a switch type: Backward becomes back, and every other
        /// direction becomes forward.
        /// </summary>
        public void OnSwitchLeg(Direction newDirection, FlowType inputFlow)
        {
            GlobalConstants.AnalyticsEvents.FullResults.Switch_type type =
                newDirection == Direction.Backward
                    ? GlobalConstants.AnalyticsEvents.FullResults.Switch_type.back
                    : GlobalConstants.AnalyticsEvents.FullResults.Switch_type.forward;

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.FullResults.SwitchLeg,
                new Dictionary<string, string>
                {
                    {GlobalConstants.AnalyticsEvents.FullResults.SwitchTypeKey, type.ToString()},
                    { GlobalConstants.AnalyticsEvents.FlowTypeParamKey, inputFlow.GetAnalyticsFlowType().ToString() }
                });
        }

        /// <summary>
        /// Classifies the alternative-dates state in priority order: a shown button, then
        /// alternative-date results, then none. For example, a shown non-alerting button with
        /// flexSearch true gives nonAlertingButton_flexSearch. With no button and one result marked
        /// IsAlternativeDate, it gives Alt_itny. viewModel must be non-null.
        /// </summary>
        public GlobalConstants.AnalyticsEvents.FullResults.alt_dates GetAltDatesButtonType<T, TResults>(BaseSearchResultsListViewModel<T, TResults> viewModel, bool flexSearch) where T : SearchResultsNavigationParameter where TResults : BaseItineraryViewModel
        {
            // An alerting button outranks the flex flag, so flexSearch only affects the
            // non-alerting case.
            if (viewModel.ShowChangeAltDatesButton)
            {
                if (viewModel.ChangeAltDatesButton.IsAlerting)
                    return GlobalConstants.AnalyticsEvents.FullResults.alt_dates.Alerting_button;

                return flexSearch ? GlobalConstants.AnalyticsEvents.FullResults.alt_dates.nonAlertingButton_flexSearch
                    : GlobalConstants.AnalyticsEvents.FullResults.alt_dates.nonAleting_button;
            }

            // Reached only when no button is shown; a null results list counts as none.
            List<TResults> itnies = viewModel.Results;
            if (itnies == null)
                return GlobalConstants.AnalyticsEvents.FullResults.alt_dates.none;

            if (itnies.Any(x => x.IsAlternativeDate))
                return GlobalConstants.AnalyticsEvents.FullResults.alt_dates.Alt_itny;

            return GlobalConstants.AnalyticsEvents.FullResults.alt_dates.none;
        }

        /// <summary>
        /// Builds the start-search parameters from the wizard's current search model. It returns
        /// early with only the keys gathered so far when the flights data, origin or destination is
        /// missing.
        /// </summary>
        private Dictionary<string, string> GetStartSearchParams(
            ISearchWizard searchWizard, 
            SearchResultsNavigationParameter navigationParameters)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            SearchModel searchModel = searchWizard.GetSearchModel();
            // With no search model or no flights, the event is still sent, but with an empty
            // dictionary.
            if(searchModel?.Flights == null)
                return parameters;

            TripType tripType = searchModel.Flights.TripType;
            // Multi-city searches send a fixed origin-destination value instead of location ids.
            if (tripType == TripType.MultiCity)
            {
                parameters.Add(GlobalConstants.AnalyticsEvents.OriginDestination, GlobalConstants.AnalyticsEvents.OriginDestinationMulticityVal);
            }
            else
            {
                // Origin and destination are read before any key is added, so a missing one
                // returns an empty dictionary.
                GeoLocationModel origin = searchWizard.GetOrigin(-1);
                if(origin == null)
                    return parameters;

                GeoLocationModel destination = searchWizard.GetDestination(-1);
                if(destination == null)
                    return parameters;

                // Joins the two location ids with an underscore; a city is identified by its metro
                // id, and any other location by its location id.
                parameters.Add(GlobalConstants.AnalyticsEvents.OriginDestination, $"{GetLocationId(origin)}_{GetLocationId(destination)}");
            }
            parameters.Add(GlobalConstants.AnalyticsEvents.FlightSearch.TripTypeKey, tripType.GetAnalyticsCode().ToString());

            DateTime? departureDate = searchWizard.GetDepartureDate(-1);
            if (departureDate != null)
            {
                // Days from the start of today to the departure date. A departure ten days ahead
                // at midnight gives "10"; a departure value with a time of day gives a fractional
                // number.
                parameters.Add(GlobalConstants.AnalyticsEvents.AdvanceDays, (departureDate.Value - DateTime.Now.Date).TotalDays.ToString());
                
                // Trip duration is added only for round trips that also have a return date;
                // departure on the 3rd and return on the 10th gives "7".
                if (tripType == TripType.RoundTrip)
                {
                    DateTime? returnDate = searchWizard.GetReturnDate();
                    if (returnDate != null)
                        parameters.Add(GlobalConstants.AnalyticsEvents.TripDurationParam,
                            (returnDate.Value - departureDate.Value).TotalDays.ToString());
                }
            }
            bool flexibleSearch = searchModel.IsFlexibleSearch();
            // Writes literal "yes" and "no" strings here, while the other flags in this class use
            // YesNo enum names.
            parameters.Add(GlobalConstants.AnalyticsEvents.FlightSearch.FlexibleKey, flexibleSearch ? "yes" : "no");
            parameters.Add(GlobalConstants.AnalyticsEvents.AdultsCountParam, searchModel.Adults.ToString());
            parameters.Add(GlobalConstants.AnalyticsEvents.ChildrenCountParam, searchModel.Children.ToString());
            parameters.Add(GlobalConstants.AnalyticsEvents.InfantsCountParam, searchModel.Infants.ToString());
            parameters.Add(GlobalConstants.AnalyticsEvents.FlightSearch.CabinKey, searchModel.Flights.CabinType.GetAnalyticsCode().ToString());
            // Falls back to the None constant when there are no navigation parameters or their
            // screen source is null or empty.
            string sourceToAnalitics = navigationParameters?.AnalyticsScreenSource;
            if (String.IsNullOrEmpty(sourceToAnalitics))
                sourceToAnalitics = GlobalConstants.AnalyticsCommonValues.None;

            parameters.Add(GlobalConstants.AnalyticsCommonValues.SourceParamKey, sourceToAnalitics);
            // InsertFlightsCount reads the search model from the wizard again, rather than using
            // searchModel.
            InsertFlightsCount(searchWizard, parameters);
            // navigationParameters must be non-null here even though the source lookup above
            // allows null; a null value throws and is caught in OnStartSearch.
            parameters.Add(GlobalConstants.AnalyticsEvents.FlowTypeParamKey, navigationParameters.InputFlow.GetAnalyticsFlowType().ToString());
            return parameters;
        }

        /// <summary>
        /// Builds the open-event parameters. The flex value is computed first because
        /// InsertAltDates needs it to pick the flex or non-flex button value.
        /// </summary>
        private Dictionary<string, string> GetOpenParams<T, TResults>(
            BaseSearchResultsListViewModel<T, TResults> viewModel,
            ISearchWizard searchWizard)
            where T: SearchResultsNavigationParameter where TResults: BaseItineraryViewModel
        {
            PricePredictViewModel predictVm = viewModel.PredictWidget;
            Dictionary<string, string> eventParams = new Dictionary<string, string>();
            bool flexSearch = InsertAndGetFlexSearch(searchWizard, eventParams);
            InsertAltDates(viewModel, flexSearch, eventParams);
            eventParams.Add(GlobalConstants.AnalyticsEvents.FullResultsTypeKey, viewModel.SearchResultsType.GetAnalyticsResultsType());
            InsertPredict(predictVm, eventParams);
            InsertDealTag(viewModel.Results, eventParams);
            InsertTripType(searchWizard, eventParams);
            // For the open event, the confidence flag is the visibility of the view model's
            // confidence widget, not an itinerary value. ConfidenceViewModel and
            // NavigationParameter must be non-null.
            InsertConfidence(viewModel.ConfidenceViewModel.Visible, eventParams);
            eventParams.Add(GlobalConstants.AnalyticsEvents.FlowTypeParamKey, viewModel.NavigationParameter.InputFlow.GetAnalyticsFlowType().ToString());
            return eventParams;
        }

        /// <summary>
        /// Writes the buy-with-confidence key as the yes or no enum name; callers must not have
        /// added that key already.
        /// </summary>
        private void InsertConfidence(bool confidenceApplicable, Dictionary<string, string> eventParams)
        {
            GlobalConstants.AnalyticsCommonValues.YesNo res = confidenceApplicable
                ? GlobalConstants.AnalyticsCommonValues.YesNo.yes
                : GlobalConstants.AnalyticsCommonValues.YesNo.no;
            eventParams.Add(GlobalConstants.AnalyticsEvents.Confidence.IsBuyWithConfidenceKey, res.ToString());
        }

        /// <summary>
        /// Adds the alternative-dates key using the classification from GetAltDatesButtonType.
        /// </summary>
        private void InsertAltDates<T, TResults>(
            BaseSearchResultsListViewModel<T, TResults> viewModel, 
            bool flexSearch,
            Dictionary<string, string> eventParams) 
            where T: SearchResultsNavigationParameter where TResults: BaseItineraryViewModel
        {
            GlobalConstants.AnalyticsEvents.FullResults.alt_dates altDatesBtnType = GetAltDatesButtonType(viewModel, flexSearch);
            eventParams.Add(GlobalConstants.AnalyticsEvents.FullResults.AltDatesKey, altDatesBtnType.ToString());
        }

        /// <summary>
        /// Adds three keys: whether a prediction is shown, the graph type and the advice. A null
        /// widget, or one without a prediction, gives "no" plus None for both type and advice.
        /// </summary>
        private void InsertPredict(PricePredictViewModel predictWidget, Dictionary<string, string> eventParams)
        {
            bool predictVisible = predictWidget?.HasPrediction ?? false;
            eventParams.Add(GlobalConstants.AnalyticsEvents.PricePredictShownParam,
                predictVisible
                    ? GlobalConstants.AnalyticsCommonValues.YesNo.yes.ToString()
                    : GlobalConstants.AnalyticsCommonValues.YesNo.no.ToString());
            string predictType = GlobalConstants.AnalyticsCommonValues.None;
            string predictAdvise = GlobalConstants.AnalyticsCommonValues.None;
            if (predictVisible)
            {
                // A graph type other than Short or Long leaves the type as None, while the advice
                // is still read from the widget.
                switch (predictWidget.VisibleGraphType)
                {
                    case GraphTypes.Short:
                        predictType = "short";
                        break;
                    case GraphTypes.Long:
                        predictType = "long";
                        break;
                }

                predictAdvise = predictWidget.GetPricePredictAdviseAnalytics();
            }

            eventParams.Add(GlobalConstants.AnalyticsEvents.FullResults.PricePredictTypeParam, predictType);
            eventParams.Add(GlobalConstants.AnalyticsEvents.FullResults.PricePredictAdviceParam, predictAdvise);
        }

        /// <summary>
        /// Records the flex-search flag and returns it to the caller. A null wizard or search model
        /// records None and returns false, which selects the non-flex alternative-dates value.
        /// </summary>
        private bool InsertAndGetFlexSearch(ISearchWizard searchWizard, Dictionary<string, string> eventParams)
        {
            var searchModel = searchWizard?.GetSearchModel();
            if (searchModel != null)
            {
                bool flexSearch = searchModel.IsFlexibleSearch();
                eventParams.Add(GlobalConstants.AnalyticsEvents.FullResults.FlexSearchKey, 
                    flexSearch ? GlobalConstants.AnalyticsCommonValues.YesNo.yes.ToString() : GlobalConstants.AnalyticsCommonValues.YesNo.no.ToString());

                return flexSearch;
            }
            
            eventParams.Add(GlobalConstants.AnalyticsEvents.FullResults.FlexSearchKey, GlobalConstants.AnalyticsCommonValues.None);
            return false;
        }

        /// <summary>
        /// The deal tag describes only the first itinerary in the list; a null or empty list, or a
        /// first item with no tag, gives None.
        /// </summary>
        private void InsertDealTag<T>(List<T> itnies, Dictionary<string, string> eventParams) where T: BaseItineraryViewModel
        {
            string itnyTag = GlobalConstants.AnalyticsCommonValues.None;

            T itny = itnies?.FirstOrDefault();
            if (itny?.ValueTag != null)
                itnyTag = GetAnalyticsValueTag(itny);
            eventParams.Add(GlobalConstants.AnalyticsEvents.FullResults.DealTag, itnyTag);
        }

        private void InsertTripType(ISearchWizard searchWizard, Dictionary<string, string> eventParams)
        {
            // Starts from the none trip type, so a missing wizard, model or flights data still
            // writes the key.
            GlobalConstants.AnalyticsEvents.trip_type tripType = GlobalConstants.AnalyticsEvents.trip_type.none;
            var searchModel = searchWizard?.GetSearchModel();
            if (searchModel?.Flights != null)
                tripType = searchModel.Flights.TripType.GetAnalyticsCode();
            eventParams.Add(GlobalConstants.AnalyticsEvents.FlightSearch.TripTypeKey, tripType.ToString());
        }

        /// <summary>
        /// Multi-city searches send the number of legs, so three legs give "3". Other trip types
        /// send their trip type analytics code, and missing flights data sends an empty string.
        /// </summary>
        private void InsertFlightsCount(ISearchWizard searchWizard, Dictionary<string, string> eventParams)
        {
            string flightsCount = "";
            var searchModel = searchWizard?.GetSearchModel();
            if (searchModel?.Flights != null)
            {
                TripType tripType = searchModel.Flights.TripType;
                if (tripType == TripType.MultiCity)
                    flightsCount = searchModel.Flights.Legs.Count.ToString();
                else
                    flightsCount = searchModel.Flights.TripType.GetAnalyticsCode().ToString();
            }

            eventParams.Add(GlobalConstants.AnalyticsEvents.FlightSearch.FlightsCount, flightsCount);
        }

        /// <summary>
        /// Maps the itinerary's value tag to its analytics name. A null itinerary, a null tag or a
        /// tag not listed in the switch gives None.
        /// </summary>
        private string GetAnalyticsValueTag(BaseItineraryViewModel itinerary)
        {
            string itnyTag = GlobalConstants.AnalyticsCommonValues.None;
            if(itinerary?.ValueTag == null)
                return itnyTag;

            switch (itinerary.ValueTag.Tag)
            {
                case ItineraryTagKeyNativeApiModel.AwesomeDealOfMonth:
                    itnyTag = GlobalConstants.AnalyticsEvents.FullResults.tag_type.awesome_deal_of_month.ToString();
                    break;
                case ItineraryTagKeyNativeApiModel.AwesomeDealOfWeek:
                    itnyTag = GlobalConstants.AnalyticsEvents.FullResults.tag_type.awesome_deal_of_week.ToString();
                    break;
                case ItineraryTagKeyNativeApiModel.AwesomePrice:
                    itnyTag = GlobalConstants.AnalyticsEvents.FullResults.tag_type.awesome_price.ToString();
                    break;
                case ItineraryTagKeyNativeApiModel.GreatValue:
                    itnyTag = GlobalConstants.AnalyticsEvents.FullResults.tag_type.great_value.ToString();
                    break;
                case ItineraryTagKeyNativeApiModel.NorwegianExclusive:
                    itnyTag = GlobalConstants.AnalyticsEvents.FullResults.tag_type.norwegian_exclusive.ToString();
                    break;
                case ItineraryTagKeyNativeApiModel.SaleItem:
                    itnyTag = GlobalConstants.AnalyticsEvents.FullResults.tag_type.sale_item.ToString();
                    break;
                case ItineraryTagKeyNativeApiModel.FareDrop:
                    itnyTag = GlobalConstants.AnalyticsEvents.FullResults.tag_type.fare_drop.ToString();
                    break;
            }

            return itnyTag;
        }

        /// <summary>
        /// Cities are identified by MetroID and other locations by LocationID; model must be
        /// non-null.
        /// </summary>
        private string GetLocationId(GeoLocationModel model)
        {
            return model.IsCity ? model.MetroID : model.LocationID;
        }

        /// <summary>
        /// When the itinerary has highlights, their types are joined with underscores, so two
        /// highlights of types X and Y give "X_Y"; otherwise the kind is amenities and the type is
        /// None. itny must be non-null.
        /// </summary>
        private void AddHighlightAmenityInfo(BaseItineraryViewModel itny, Dictionary<string, string> eventParams)
        {
            eventParams.Add(GlobalConstants.AnalyticsEvents.FullResults.AmenityOrHighlightKey, 
                itny.HasHighlights ?
                    GlobalConstants.AnalyticsEvents.FullResults.AmenityVsHighLight.highlights.ToString() :
                    GlobalConstants.AnalyticsEvents.FullResults.AmenityVsHighLight.amenities.ToString());
            eventParams.Add(GlobalConstants.AnalyticsEvents.FullResults.HighlightTypeKey,
                itny.HasHighlights ? 
                    string.Join("_", itny.Highlights.Select(t => t.HighlightType.ToString())) :
                    GlobalConstants.AnalyticsCommonValues.None);
        }
    }
}
