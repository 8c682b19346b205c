/*
 * Sends filter-screen analytics events, each tagged with the flow type converted to its analytics
 * form. Opening the filter list and opening a single filter are each reported at most once per
 * instance, guarded by flags that are never reset. Resets and applies are sent on every call.
 * Filter types map to event names and parameter names through two parallel switches, and unmapped
 * types give an empty string.
 */
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Analytics;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.Models;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Utils;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters.Analytics
{
	public class FiltersAnalytics
	{
		private bool _openMainTracked;
		private bool _openSingleFilterTracked;
		private IAnalyticsTracker _analyticsTracker;

		/// <summary>
		/// Resolved from the app's IoC container on first use and cached for later events.
		/// </summary>
		private IAnalyticsTracker AnalyticsTracker =>
			_analyticsTracker ?? (_analyticsTracker = App.IoCContainer.Resolve<IAnalyticsTracker>());

		public void OnResetAllFilters(SearchResultsType searchResultsType, string resetFiltersSource, FlowType flowType)
		{
			// The results type is sent as its enum name in invariant lower case, next to the reset
			// source as passed.
			AnalyticsTracker.TrackEvent(
				GlobalConstants.AnalyticsEvents.Filters.ResetAllFilters,
				new Dictionary<string, string>
				{
					{
						GlobalConstants.AnalyticsEvents.Filters.ResetFiltersSource,
						resetFiltersSource
					},
					{
						GlobalConstants.AnalyticsEvents.Filters.FullresultsType,
						searchResultsType.ToString().ToLowerInvariant()
					},
					{
						GlobalConstants.AnalyticsEvents.FlowTypeParamKey,
						flowType.GetAnalyticsFlowType().ToString()
					}
				});
		}

		public void OnOpenFiltersListScreen(SearchResultsType searchResultsType, FlowType flowType)
		{
			if (_openMainTracked)
			{
				return;
			}

			AnalyticsTracker.TrackEvent(
				GlobalConstants.AnalyticsEvents.Filters.OpenFiltersMain,
				new Dictionary<string, string>
				{
					{
						GlobalConstants.AnalyticsEvents.Filters.FullresultsType,
						searchResultsType.ToString().ToLowerInvariant()
					},
					{
						GlobalConstants.AnalyticsEvents.FlowTypeParamKey,
						flowType.GetAnalyticsFlowType().ToString()
					}
				});
			// Set only after sending, so every later call on this instance is skipped.
			_openMainTracked = true;
		}

		public void OnOpenFilter(AirSearchFilterType filterType, FlowType flowType)
		{
			if (_openSingleFilterTracked)
			{
				return;
			}

			var filterName = GetFilterAnalyticsName(filterType);
			if (!string.IsNullOrEmpty(filterName))
			{
				AnalyticsTracker.TrackEvent(
					GlobalConstants.AnalyticsEvents.Filters.OpenFilter,
					new Dictionary<string, string>
					{
						{ GlobalConstants.AnalyticsEvents.Filters.FilterParam, filterName },
						{
							GlobalConstants.AnalyticsEvents.FlowTypeParamKey,
							flowType.GetAnalyticsFlowType().ToString()
						}
					});
			}

			// The flag is set even when the filter type has no analytics name, so an unmapped
			// first open also suppresses tracking of later opens.
			_openSingleFilterTracked = true;
		}

		public void OnResetFilter(AirSearchFilterType filterType, string resetFilterSource, FlowType flowType)
		{
			var filterName = GetFilterAnalyticsName(filterType);
			// Unmapped filter types send no reset event.
			if (string.IsNullOrEmpty(filterName))
			{
				return;
			}

			// Reset events carry the filter name, the source string as passed, and the flow type.
			AnalyticsTracker.TrackEvent(
				GlobalConstants.AnalyticsEvents.Filters.ResetFilter,
				new Dictionary<string, string>
				{
					{ GlobalConstants.AnalyticsEvents.Filters.FilterParam, filterName },
					{ GlobalConstants.AnalyticsEvents.Filters.ResetFiltersSource, resetFilterSource },
					{ GlobalConstants.AnalyticsEvents.FlowTypeParamKey, flowType.GetAnalyticsFlowType().ToString() }
				});
		}

		public void OnApplyFilters(AirSearchFilterModel[] filterModels, FlowType flowType)
		{
			// A null or empty array sends no event at all.
			if (filterModels == null || !filterModels.Any())
			{
				return;
			}

			var parametrs = new Dictionary<string, string>
			{
				{ GlobalConstants.AnalyticsEvents.FlowTypeParamKey, flowType.GetAnalyticsFlowType().ToString() }
			};

			foreach (var item in filterModels)
			{
				// Each filter adds a yes or no entry keyed by its parameter name. Add throws on a
				// repeated key, so each filter type may appear at most once, and at most one
				// unmapped type (empty key) can be present.
				parametrs.Add(GetFilterParameterName(item.FilterType),
					item.IsFilterActive
						? GlobalConstants.AnalyticsCommonValues.YesNo.yes.ToString()
						: GlobalConstants.AnalyticsCommonValues.YesNo.no.ToString());
			}

			AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Filters.ApplyFilter, parametrs);
		}

		/// <summary>
		/// Gives the name used as the filter value in open and reset events; a type not listed
		/// returns an empty string.
		/// </summary>
		private string GetFilterAnalyticsName(AirSearchFilterType filterType)
		{
			switch (filterType)
			{
				case AirSearchFilterType.Airline:
					return GlobalConstants.AnalyticsEvents.Filters.Airlines;
				case AirSearchFilterType.Airport:
					return GlobalConstants.AnalyticsEvents.Filters.Airports;
				case AirSearchFilterType.Stop:
					return GlobalConstants.AnalyticsEvents.Filters.Stops;
				case AirSearchFilterType.ComfortsAndValue:
					return GlobalConstants.AnalyticsEvents.Filters.ComfortValue;
				case AirSearchFilterType.Connection:
					return GlobalConstants.AnalyticsEvents.Filters.Connections;
				case AirSearchFilterType.Time:
					return GlobalConstants.AnalyticsEvents.Filters.Times;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Gives the key used for each filter in the apply event, parallel to the names above; a
		/// type not listed returns an empty string.
		/// </summary>
		private string GetFilterParameterName(AirSearchFilterType filterType)
		{
			switch (filterType)
			{
				case AirSearchFilterType.Airline:
					return GlobalConstants.AnalyticsEvents.Filters.AirlinesFilterParam;
				case AirSearchFilterType.Airport:
					return GlobalConstants.AnalyticsEvents.Filters.AirportsFilterParam;
				case AirSearchFilterType.Stop:
					return GlobalConstants.AnalyticsEvents.Filters.StopsFilterParam;
				case AirSearchFilterType.ComfortsAndValue:
					return GlobalConstants.AnalyticsEvents.Filters.ComfortValueFilterParam;
				case AirSearchFilterType.Connection:
					return GlobalConstants.AnalyticsEvents.Filters.ConnectionsFilterParam;
				case AirSearchFilterType.Time:
					return GlobalConstants.AnalyticsEvents.Filters.TimesFilterParam;
				default:
					return string.Empty;
			}
		}
	}
}
