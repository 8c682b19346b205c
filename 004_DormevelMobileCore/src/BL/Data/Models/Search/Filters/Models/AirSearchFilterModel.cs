/*
 * Base for the air search result filters. Each subclass builds its own variant rows, keeps its own
 * saved checked state and supplies Predicate, which FilterCollection applies to the itineraries
 * while the filter is active. CalculateFilterVariants and FilterChanged by default only run the
 * subclass hook PostProcessVariants, so subclasses that override them call the base version last.
 * MapRows is the shared helper for carrying a row's checked state over when variants are rebuilt,
 * and PublishPrepared lets each subclass announce itself through EventHub.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchResult.Filters;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.Models
{
	public abstract class AirSearchFilterModel
	{
		#region ctor

		protected AirSearchFilterModel(IEventAggregator eventAggregator)
		{
			EventHub = eventAggregator;
		}

		#endregion

		#region Properties

		protected readonly IEventAggregator EventHub;

		public abstract AirSearchFilterType FilterType { get; }

		public abstract bool IsFilterActive { get; }
		public abstract bool NoVariants { get; }

		protected const string _joinSeparator = ", ";

		ILogger _logger;

		/// <summary>
		/// The logger is resolved from the app container on first use and then cached in _logger.
		/// </summary>
		ILogger Log => _logger ?? (_logger = App.IoCContainer.Resolve<ILogger>());

		internal virtual bool ShouldProcessOnFilterChange => true;

		#endregion

		#region Methods

		internal virtual void CalculateFilterVariants(IEnumerable<BaseItineraryViewModel> itnies) => PostProcessVariants();

		internal virtual void FilterChanged(BaseItineraryViewModel[] itnies, FilterRowViewModel filterRow) => PostProcessVariants();

		internal virtual BaseItineraryViewModel[] FilterCollection(BaseItineraryViewModel[] itnies)
		{
			// An inactive filter returns the very same array instance, not a copy, so callers must
			// not mutate the result expecting the input to stay intact.
			if (!IsFilterActive)
			{
				return itnies;
			}

			// Only the Predicate pass is timed; the elapsed milliseconds and input count go to the
			// debug log under the filter type name.
			var sw = new Stopwatch();
			sw.Start();
			var result = itnies.Where(Predicate).ToArray();
			sw.Stop();

			Log.Debug($"{FilterType.ToString()}", $"##### SPEED TEST OF {nameof(FilterCollection)}. ms: {sw.ElapsedMilliseconds}. Itnies CNT: {itnies.Length}");
			return result;
		}


		/// <summary>
		/// When a fresh row exists for the same key, it inherits the old row's IsChecked and
		/// replaces it. When there is none, the old row is kept but marked inactive, so a choice
		/// the user made stays visible even though no current result offers it.
		/// </summary>
		protected T MapRows<T>(T initialRow,
							   T newRow) where T : FilterRowViewModel
		{
			if (newRow != null)
			{
				newRow.IsChecked = initialRow.IsChecked;
				return newRow;
			}

			//if there is no row with actual data 
			initialRow.IsActive = false;


			return initialRow;
		}

		public abstract string GetAppliedFilterDescription();

		internal abstract void SaveChecked();

		internal abstract void ResetChecked();

		internal abstract void ResetVariants();

		protected abstract void PostProcessVariants();

		protected abstract bool Predicate(BaseItineraryViewModel model);

		internal abstract void PublishPrepared();
		#endregion
	}
}
