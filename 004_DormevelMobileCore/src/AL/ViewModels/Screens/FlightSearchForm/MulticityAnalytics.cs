/*
 * Sends the analytics events for the multicity flight search flow, from the search summary through
 * leg editing and results to leg and offer details. Each public method builds a string-to-string
 * parameter dictionary and passes it to a tracker that is resolved from the IoC container on first
 * use. Most events carry a mode code (MC or RT_OW) and a flow type converted by
 * FlowTypeAnalyticsHelper. The summary, leg details and offer details events are sent at most once
 * per instance, guarded by boolean flags. Every other event is sent on each call.
 */
using System;
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Analytics;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ValueTags;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Utils;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm
{
    public sealed class MulticityAnalytics : IMulticityAnalytics
    {
        /// <summary>
        /// Once-only flags. Each is set to true right after its event is sent, and nothing in this
        /// class clears them, so a new instance is needed to report these three events again.
        /// </summary>
        private bool _openMulticitySummaryTracked;
        private bool _openLegDetailsTracked;
        private bool _openOfferDetailsTracked;

        private IAnalyticsTracker _analyticsTracker;
        /// <summary>
        /// The tracker is resolved from App.IoCContainer on first access and cached in
        /// _analyticsTracker, so creating this class does not touch the container.
        /// </summary>
        private IAnalyticsTracker AnalyticsTracker => (_analyticsTracker ?? (_analyticsTracker = App.IoCContainer.Resolve<IAnalyticsTracker>()));

        public void OnOpenSummary(ISearchWizard searchWizard, FlowType flowType, bool pastSearchBased)
        {
            // The summary event is reported only once per instance; later openings return here
            // without tracking.
            if (_openMulticitySummaryTracked)
            {
                return;
            }

            // The mode is taken from the search model's trip type rather than a flag. MultiCity
            // gives MC, and any other trip type gives RT_OW.
            var modeCode = searchWizard.GetSearchModel().Flights.TripType == TripType.MultiCity
                    ? GlobalConstants.AnalyticsEvents.Multicity.mode.MC.ToString()
                    : GlobalConstants.AnalyticsEvents.Multicity.mode.RT_OW.ToString();

            // Edit and ChangeDates map to fixed sources. Every other flow falls to the default
            // arm, where pastSearchBased picks the source; for example, FlowType.Regular with
            // pastSearchBased true gives MC_past_search.
            var source = flowType switch
            {
                FlowType.Edit => GlobalConstants.AnalyticsEvents.Multicity.source.Edit_search,
                FlowType.ChangeDates => GlobalConstants.AnalyticsEvents.Multicity.source.Change_trip,
                _ => pastSearchBased ? GlobalConstants.AnalyticsEvents.Multicity.source.MC_past_search : GlobalConstants.AnalyticsEvents.Multicity.source.MC_new_search
            };

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Multicity.search_summary_screen, new Dictionary<string, string>
            {
                {GlobalConstants.AnalyticsCommonValues.SourceParamKey, source.ToString()},
                {GlobalConstants.AnalyticsEvents.Multicity.modeKey, modeCode},
            });

            // The flag is set only after TrackEvent returns. If tracking throws, the flag stays
            // false and the next call tries again.
            _openMulticitySummaryTracked = true;
        }

        public void OnOpenEmptyFlight(int legIndex, bool isMulticity, FlowType flowType)
        {
            // The mode comes from the caller's isMulticity flag through the same MC / RT_OW
            // mapping used in OnOpenSummary.
            string modeCode = GetAnalyticsTripType(isMulticity);

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Multicity.Multicity_open_flight, new Dictionary<string, string>
            {
                {GlobalConstants.AnalyticsEvents.Multicity.leg_index, legIndex.ToString()},
                {GlobalConstants.AnalyticsEvents.Multicity.modeKey, modeCode},
                {GlobalConstants.AnalyticsEvents.FlowTypeParamKey, FlowTypeAnalyticsHelper.GetAnalyticsFlowType(flowType).ToString()},
            });
        }

        /// <summary>
        /// newLegsCount is sent exactly as passed, so callers decide whether it means the count
        /// before or after the addition.
        /// </summary>
        public void OnAddFlight(int newLegsCount, FlowType flowType)
        {
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Multicity.Multicity_add_flight, new Dictionary<string, string>
            {
                {GlobalConstants.AnalyticsEvents.Multicity.new_leg_count, newLegsCount.ToString()},
                {GlobalConstants.AnalyticsEvents.FlowTypeParamKey, FlowTypeAnalyticsHelper.GetAnalyticsFlowType(flowType).ToString()},
            });
        }

        public void OnDeleteFlight(int newLegsCount, FlowType flowType)
        {
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Multicity.Multicity_delete_flight, new Dictionary<string, string>
            {
                {GlobalConstants.AnalyticsEvents.Multicity.new_leg_count, newLegsCount.ToString()},
                {GlobalConstants.AnalyticsEvents.FlowTypeParamKey, FlowTypeAnalyticsHelper.GetAnalyticsFlowType(flowType).ToString()}
            });
        }

        public void OnOpenPassengersCabinFromSummary()
        {
            // This event is sent without any parameters.
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Multicity.SearchSummary_open_passengers_cabin);
        }

        public void OnEditLocation(bool isMulticity, FlowType flowType)
        {
            string modeCode = GetAnalyticsTripType(isMulticity);

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Multicity.Multicity_edit_location, new Dictionary<string, string>
            {
                {GlobalConstants.AnalyticsEvents.Multicity.modeKey, modeCode},
                {GlobalConstants.AnalyticsEvents.FlowTypeParamKey, FlowTypeAnalyticsHelper.GetAnalyticsFlowType(flowType).ToString()},
            });
        }

        public void OnSelectNewLocation(FlowType flowType)
        {
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Multicity.Multicity_edit_locations_select_new, new Dictionary<string, string>
            {
                {GlobalConstants.AnalyticsEvents.FlowTypeParamKey, FlowTypeAnalyticsHelper.GetAnalyticsFlowType(flowType).ToString()},
            });
        }

        public void OnEditDate(bool isMulticity, FlowType flowType)
        {
            string modeCode = GetAnalyticsTripType(isMulticity);

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Multicity.Multicity_edit_date, new Dictionary<string, string>
            {
                {GlobalConstants.AnalyticsEvents.Multicity.modeKey, modeCode},
                {GlobalConstants.AnalyticsEvents.FlowTypeParamKey, FlowTypeAnalyticsHelper.GetAnalyticsFlowType(flowType).ToString()},
            });
        }

        public void OnSetNewDate(bool isMulticity, FlowType flowType)
        {
            string modeCode = GetAnalyticsTripType(isMulticity);

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Multicity.Multicity_edit_dates_set_new, new Dictionary<string, string>
            {
                {GlobalConstants.AnalyticsEvents.Multicity.modeKey, modeCode},
                {GlobalConstants.AnalyticsEvents.FlowTypeParamKey, FlowTypeAnalyticsHelper.GetAnalyticsFlowType(flowType).ToString()},
            });
        }

        public void OnStartMulticitySearch(int legsCount, FlowType flowType)
        {
            // legsCount and the converted flow type are the only parameters; no mode code is sent
            // for this event.
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Multicity.Multicity_start_search, new Dictionary<string, string>
            {
                {GlobalConstants.AnalyticsEvents.Multicity.legs_number, legsCount.ToString()},
                {GlobalConstants.AnalyticsEvents.FlowTypeParamKey, FlowTypeAnalyticsHelper.GetAnalyticsFlowType(flowType).ToString()},
            });
        }

        public void OnMulticityResultsOpen(ISearchWizard searchWizard, FlowType flowType)
        {
            // The category defaults to MC and can change only when there are exactly two legs.
            var legs = searchWizard.GetSearchModel().Flights.Legs;
            var countCode = GlobalConstants.AnalyticsEvents.Multicity.MC_category.MC;
            if (legs.Count == 2)
            {
                // Two legs count as a mirrored pair when leg 0's origin equals leg 1's destination
                // and leg 0's destination equals leg 1's origin, with location ids compared
                // case-insensitively. A->B then B->A stays MC, while A->B then C->A becomes
                // open_jaw.
                if (!(string.Equals(legs[0].Origin.GetLocationId(), legs[1].Destination.GetLocationId(), StringComparison.OrdinalIgnoreCase)
                      && string.Equals(legs[0].Destination.GetLocationId(), legs[1].Origin.GetLocationId(), StringComparison.OrdinalIgnoreCase)))
                {
                    countCode = GlobalConstants.AnalyticsEvents.Multicity.MC_category.open_jaw;
                }
            }

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Multicity.Multicity_results_open,
                new Dictionary<string, string>
                {
                    {GlobalConstants.AnalyticsEvents.Multicity.legs_number, legs.Count.ToString()},
                    {GlobalConstants.AnalyticsEvents.Multicity.MC_categoryKey, countCode.ToString()},
                    {GlobalConstants.AnalyticsEvents.FlowTypeParamKey, FlowTypeAnalyticsHelper.GetAnalyticsFlowType(flowType).ToString()},
                });
        }

        /// <summary>
        /// The leg number and position are sent as interpolated strings.
        /// </summary>
        public void OnMulticityResultsSelectFlight(int legNumber, int legPosition, FlowType flowType, PriceModel penalty)
        {
            // The zero-penalty flag is yes only when a penalty is given and its AmountValue is
            // exactly 0. A null penalty reports no.
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Multicity.MulticityResults_select_flight, new Dictionary<string, string>
            {
                {GlobalConstants.AnalyticsEvents.Multicity.leg_number, $"{legNumber}"},
                {GlobalConstants.AnalyticsEvents.Multicity.leg_position, $"{legPosition}"},
                {GlobalConstants.AnalyticsEvents.FlowTypeParamKey, FlowTypeAnalyticsHelper.GetAnalyticsFlowType(flowType).ToString()},
                {
                    GlobalConstants.AnalyticsEvents.ExchangeInfo.IsZeroPenaltyKey,
                    penalty != null && penalty.AmountValue == 0
                    ? GlobalConstants.AnalyticsCommonValues.YesNo.yes.ToString()
                    : GlobalConstants.AnalyticsCommonValues.YesNo.no.ToString()
                },
            });
        }

        public void OnMulticityResultsOpenLegDetails(int legNumber, LegDetailsBottomButtonAction buttonAction,
            TripType tripType, FlowType flowType)
        {
            // Like the summary event, leg details are reported only on the first call per
            // instance.
            if (_openLegDetailsTracked)
            {
                return;
            }

            // Only the Close button action maps to tap_selected_leg; every other action keeps
            // select_leg.
            var source = GlobalConstants.AnalyticsEvents.Multicity.leg_details_source.select_leg;
            if (buttonAction == LegDetailsBottomButtonAction.Close)
            {
                source = GlobalConstants.AnalyticsEvents.Multicity.leg_details_source.tap_selected_leg;
            }

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Multicity.MulticityResults_open_legdetails, new Dictionary<string, string>
            {
                {GlobalConstants.AnalyticsEvents.Multicity.leg_number, legNumber.ToString()},
                {GlobalConstants.AnalyticsCommonValues.SourceParamKey, source.ToString()},
                {GlobalConstants.AnalyticsEvents.FlightSearch.TripTypeKey, tripType.GetAnalyticsCode().ToString()},
                {GlobalConstants.AnalyticsEvents.FlowTypeParamKey, FlowTypeAnalyticsHelper.GetAnalyticsFlowType(flowType).ToString()},
            });

            _openLegDetailsTracked = true;
        }

        public void OnMulticityChangeFlight(int changedLegNumber, TripType tripType, FlowType flowType)
        {
            // changedLegNumber is sent as passed, along with the trip type's analytics code and
            // the flow type.
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Multicity.MulticityResults_change_flight, new Dictionary<string, string>
            {
                {GlobalConstants.AnalyticsEvents.Multicity.leg_number, changedLegNumber.ToString()},
                {GlobalConstants.AnalyticsEvents.FlightSearch.TripTypeKey, tripType.GetAnalyticsCode().ToString()},
                {GlobalConstants.AnalyticsEvents.FlowTypeParamKey, FlowTypeAnalyticsHelper.GetAnalyticsFlowType(flowType).ToString()},
            });
        }

        public void OnMulticityClearAllFlights(TripType tripType, FlowType flowType)
        {
            // Clearing all flights sends only the trip type and flow type, with no leg number.
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Multicity.MulticityResults_change_flight_resetall, new Dictionary<string, string>
                {
                    {GlobalConstants.AnalyticsEvents.FlightSearch.TripTypeKey, tripType.GetAnalyticsCode().ToString()},
                    {GlobalConstants.AnalyticsEvents.FlowTypeParamKey, FlowTypeAnalyticsHelper.GetAnalyticsFlowType(flowType).ToString()},
                });
        }

        public void OnMulticityOpenOfferDetails(SearchResultDetailsNavigationParameters navigationParameter,
            IOfferValueTag valueTag, TripType tripType)
        {
            // Offer details are reported only on the first call per instance.
            if (_openOfferDetailsTracked)
            {
                return;
            }

            // The itinerary type is derived from the navigation parameters, and the deal tag from
            // the offer's value tag.
            string itnyType = ItineraryAnalyticsHelper.GetItineraryAnalyticType(
                new ItineraryTypeHolder(navigationParameter));
            string dealTag = ItineraryAnalyticsHelper.GetItineraryAnalyticTagValue(valueTag);

            // search_type is always MC here, whatever tripType is, while the trip type key carries
            // tripType's own code. The flow type comes from navigationParameter.InputFlow.
            var parameters =
                new Dictionary<string, string>
                {
                    {GlobalConstants.AnalyticsEvents.FullResults.ItnyTypeParam, itnyType},
                    {GlobalConstants.AnalyticsEvents.FullResults.DealTag, dealTag},
                    {GlobalConstants.AnalyticsEvents.OfferDetails.search_typeKey, GlobalConstants.AnalyticsEvents.trip_type.MC.ToString()},
                    {GlobalConstants.AnalyticsEvents.FlowTypeParamKey, FlowTypeAnalyticsHelper.GetAnalyticsFlowType(navigationParameter.InputFlow).ToString()},
                    {GlobalConstants.AnalyticsEvents.FlightSearch.TripTypeKey, tripType.GetAnalyticsCode().ToString()},
                };
            // Dictionary.Add throws ArgumentException if FullResultsTypeKey matches one of the
            // five keys already added. The value always marks the results as per-leg.
            parameters.Add(GlobalConstants.AnalyticsEvents.FullResultsTypeKey, GlobalConstants.AnalyticsEvents.FullResultsTypePerleg);

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Multicity.MulticityResults_open_offerDetails,
                parameters);

            _openOfferDetailsTracked = true;
        }


        /// <summary>
        /// Maps true to MC and false to RT_OW; used by the methods that take an isMulticity flag.
        /// </summary>
        private string GetAnalyticsTripType(bool isMulticity)
        {
            string modeCode = isMulticity
                            ? GlobalConstants.AnalyticsEvents.Multicity.mode.MC.ToString()
                            : GlobalConstants.AnalyticsEvents.Multicity.mode.RT_OW.ToString();
            return modeCode;
        }
    }
}
