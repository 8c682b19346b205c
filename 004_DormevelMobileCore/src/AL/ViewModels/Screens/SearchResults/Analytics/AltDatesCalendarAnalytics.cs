/*
 * Builds analytics payloads for search-result screens and sends them through an IAnalyticsTracker
 * resolved lazily from the IoC container. Calendar open and date-change events share one builder,
 * which adds flexible-search, source and results-type parameters. The baggage-options tracker
 * sends its open event at most once per instance. The flow-type extension maps ChangeDates to
 * exchange and every other flow to regular.
 */
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Utils;
using System.Collections.Generic;

using static Dormevel.Mobile.Core.BL.Data.Models.Search.Result.ItineraryTagKey;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Analytics
{
    public sealed class AltDatesCalendarAnalytics : IAltDatesCalendarAnalytics
    {
        private IAnalyticsTracker _analyticsTracker;
        private ISearchWizard _searchWizard;
        
        private IAnalyticsTracker AnalyticsTracker
        {
            get => _analyticsTracker ?? (_analyticsTracker = App.IoCContainer.Resolve<IAnalyticsTracker>());
        }

        private ISearchWizard SearchWizard
        {
            get => _searchWizard ?? (_searchWizard = App.IoCContainer.Resolve<ISearchWizard>());
        }

        public void TrackCalendarOpen(GlobalConstants.AnalyticsEvents.FullResults.alt_dates source, SearchResultsType resultsType)
        {
            TrackCalendarEvent(GlobalConstants.AnalyticsEvents.FullResults.FlexDates_calendarOpen, source, resultsType);
        }

        public void TrackCalendarChange(GlobalConstants.AnalyticsEvents.FullResults.alt_dates source, SearchResultsType resultsType)
        {
            TrackCalendarEvent(GlobalConstants.AnalyticsEvents.FullResults.FlexDates_calendarChangeDates, source, resultsType);
        }

        /// <summary>
        /// The flexible-search key is added first, then source and results type. Dictionary.Add
        /// throws on a duplicate key, so these three keys must stay distinct.
        /// </summary>
        private void TrackCalendarEvent(string eventKey, GlobalConstants.AnalyticsEvents.FullResults.alt_dates source, SearchResultsType resultsType)
        {
            var eventParams = new Dictionary<string, string>();
            AddFlexSearchParam(eventParams);
            eventParams.Add(GlobalConstants.AnalyticsCommonValues.SourceParamKey, source.ToString());
            eventParams.Add(GlobalConstants.AnalyticsEvents.FullResultsTypeKey, resultsType.GetAnalyticsResultsType());
            AnalyticsTracker.TrackEvent(eventKey, eventParams);
        }

        private void AddFlexSearchParam(Dictionary<string, string> eventParams)
        {
            // If the wizard cannot be resolved or has no search model, the flag is sent as the
            // None value instead of yes or no.
            var searchModel = SearchWizard?.GetSearchModel();
            if (searchModel != null)
            {
                eventParams.Add(GlobalConstants.AnalyticsEvents.FullResults.FlexSearchKey, searchModel.IsFlexibleSearch() ? GlobalConstants.AnalyticsCommonValues.YesNo.yes.ToString() : GlobalConstants.AnalyticsCommonValues.YesNo.no.ToString());
            }
            else
            {
                eventParams.Add(GlobalConstants.AnalyticsEvents.FullResults.FlexSearchKey, GlobalConstants.AnalyticsCommonValues.None);
            }
        }
    }

    public sealed class BaggageOptionsAnalytics : IBaggageOptionsAnalytics
    {
        /// <summary>
        /// Per-instance flag. A new tracker instance will send the open event again.
        /// </summary>
        private bool _screenOpenTracked;
        private IAnalyticsTracker _analyticsTracker;
        
        private IAnalyticsTracker AnalyticsTracker
        {
            get => _analyticsTracker ?? (_analyticsTracker = App.IoCContainer.Resolve<IAnalyticsTracker>());
        }

        public void TrackScreenOpenIfNeeded(SearchResultsType resultsType, int groupPositionIndex, int itniesInGroup,
            Dormevel.Mobile.Core.BL.SearchFlights.Contracts.FlowType inputFlow)
        {
            if (_screenOpenTracked)
            {
                return;
            }

            var eventParams = new Dictionary<string, string>();
            groupPositionIndex++; //index change to positionIndex, 1,2,3,....
            eventParams.Add(GlobalConstants.AnalyticsEvents.FullResults.GroupPositionKey, groupPositionIndex.ToString());
            eventParams.Add(GlobalConstants.AnalyticsEvents.FullResults.ItnyCountInGroup, itniesInGroup.ToString());
            eventParams.Add(GlobalConstants.AnalyticsEvents.FullResultsTypeKey, resultsType.GetAnalyticsResultsType());
            eventParams.Add(GlobalConstants.AnalyticsEvents.FlowTypeParamKey, inputFlow.GetAnalyticsFlowType().ToString());
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.FullResults.MoreBaggageOptions, eventParams);
            // The flag is set only after TrackEvent returns, so a call that throws leaves it unset
            // and the next call tries again.
            _screenOpenTracked = true;
        }
    }

    public static class FlowTypeAnalyticsHelper
    {
        /// <summary>
        /// ChangeDates is the only flow mapped to exchange; every other value falls through to
        /// regular.
        /// </summary>
        public static GlobalConstants.AnalyticsEvents.AnalyticsFlowType GetAnalyticsFlowType(this Dormevel.Mobile.Core.BL.SearchFlights.Contracts.FlowType flowType)
        {
            return flowType == Dormevel.Mobile.Core.BL.SearchFlights.Contracts.FlowType.ChangeDates ? GlobalConstants.AnalyticsEvents.AnalyticsFlowType.exchange : GlobalConstants.AnalyticsEvents.AnalyticsFlowType.regular;
        }
    }
}
