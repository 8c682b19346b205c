/*
 * Lets the user drop itineraries that need an overnight stay or an airport change. Variant rows
 * are built from the legs of the current results, and only for conditions that actually occur in
 * them. The checked choices live in _checkedComforts, which Predicate reads and which survive
 * ResetVariants. On the first calculation the saved choices are reapplied to the new rows. Later
 * calculations merge the new rows into the existing ones. The model publishes itself as
 * FiltersListPrepared so listeners can show it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchResult.Filters;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.Models
{
	public class ComfortsAndValueFilterModel: AirSearchFilterModel
	{
		#region ctor

		public ComfortsAndValueFilterModel(IEventAggregator eventAggregator) : base(eventAggregator)
		{
			_checkedComforts = new ComfortsAndValueType[0];
		}

		#endregion

		#region Properties

		public ComfortsAndValueFilterRowViewModel[] Variants { get; private set; }

		public override AirSearchFilterType FilterType { get; } = AirSearchFilterType.ComfortsAndValue;

		/// <summary>
		/// Activity follows the saved array, not the rows' IsChecked, so toggling a row changes
		/// filtering only after SaveChecked runs.
		/// </summary>
		public override bool IsFilterActive => _checkedComforts.Length != 0;
		public override bool NoVariants => Variants == null || Variants.Length == 0;

		private ComfortsAndValueType[] _checkedComforts;

		#endregion

		public override string GetAppliedFilterDescription()
		{
			if (Variants == null)
			{
				return AppStrings.SearchResultsFilter_NotSelected_ComfortsAndValue;
			}

			var items = Variants.Where(x => x.IsChecked)
								.Select(x => x.RowTitle);
			var res = string.Join(_joinSeparator, items);

			// With no row checked, the join is empty and the placeholder text is shown instead.
			if (string.IsNullOrEmpty(res))
			{
				return AppStrings.SearchResultsFilter_NotSelected_ComfortsAndValue;
			}

			return res;
		}

		internal override void CalculateFilterVariants(IEnumerable<BaseItineraryViewModel> itnies)
		{
			var comfortRows = GetComfortRows(itnies);

			// First build: saved choices are checked on the new rows, then SaveChecked rereads
			// them. A saved choice with no matching row is therefore dropped; for example, saved
			// [ExcludeAirportChange] with no airport-change leg leaves the array empty and the
			// filter inactive.
			if (Variants == null)
			{
				ApplyChecked(comfortRows, _checkedComforts);
				Variants = comfortRows.ToArray();
				SaveChecked();
			}
			else
			{
				// After the first build, rows are merged instead of replaced, so existing checks
				// are kept. Rows missing from the new results stay in the list as inactive.
				Variants = LeftOuterJoin(Variants, comfortRows);
			}

			base.CalculateFilterVariants(itnies);
		}

		internal override void ResetChecked()
		{
			_checkedComforts = new ComfortsAndValueType[0];
			if (Variants == null)
			{
				return;
			}
			foreach (var v in Variants)
			{
				v.IsChecked = false;
			}
		}

		internal override void SaveChecked()
		{
			if (Variants == null)
			{
				return;
			}
			_checkedComforts = Variants.Where(x => x.IsChecked)
													 .Select(x => x.ComfortsAndValueType)
													 .ToArray();
		}

		internal override void ResetVariants()
		{
			Variants = null;
		}

		internal override void FilterChanged(BaseItineraryViewModel[] itnies,
														   FilterRowViewModel filterRow)
		{
			// A null row means the result set itself changed, so the variants are rebuilt rather
			// than post-processed.
			if (filterRow == null)
			{
				CalculateFilterVariants(itnies);
				return;
			}

			base.FilterChanged(itnies, filterRow);
		}

		internal override void PublishPrepared()
		{
			EventHub.Publish(new FiltersListPrepared<ComfortsAndValueFilterModel>(this));
		}

		protected override bool Predicate(BaseItineraryViewModel model)
		{
			// The itinerary must pass every checked option. ExcludeAirportChange rejects it if any
			// leg has an airport change. Any other checked value rejects it if any leg requires an
			// overnight stay. With nothing checked, every itinerary passes.
			foreach (var val in _checkedComforts)
			{
				if (val == ComfortsAndValueType.ExcludeAirportChange)
				{
					if (model.Legs.Any(x => x.HasAirportChange))
					{
						return false;
					}
				}
				else
				{
					if (model.Legs.Any(x => x.HasOvernightRequired))
					{
						return false;
					}
				}
			}

			return true;
		}

		protected override void PostProcessVariants()
		{
		}

		ComfortsAndValueFilterRowViewModel[] GetComfortRows(IEnumerable<BaseItineraryViewModel> itnies)
		{
			// legs is a deferred query, evaluated again by each Any call below.
			var legs = itnies.SelectMany(itny => itny.Legs,
										 (itny,
										  leg) => leg);

			var list = new List<ComfortsAndValueFilterRowViewModel>();

			if (legs.Any(x => x.HasOvernightRequired))
			{
				list.Add(new ComfortsAndValueFilterRowViewModel(new FilterRowData<ComfortsAndValueType>(null,
																										ComfortsAndValueType.ExcludeOvernight)));
			}

			if (legs.Any(x => x.HasAirportChange))
			{
				list.Add(new ComfortsAndValueFilterRowViewModel(new FilterRowData<ComfortsAndValueType>(null,
																										ComfortsAndValueType.ExcludeAirportChange)));
			}

			// New rows start active, so a row is inactive only when MapRows found no counterpart
			// for it.
			list.ForEach(c => c.IsActive = true);
			return list.ToArray();
		}

		/// <summary>
		/// Keeps every existing row, paired by type with a new row if one exists, and returns them
		/// sorted by type. Example: existing [ExcludeOvernight checked, ExcludeAirportChange] and
		/// new [ExcludeOvernight] give the new ExcludeOvernight row, checked, and the old
		/// ExcludeAirportChange row, now inactive. A type present only in the new rows is not
		/// added.
		/// </summary>
		ComfortsAndValueFilterRowViewModel[] LeftOuterJoin(IEnumerable<ComfortsAndValueFilterRowViewModel> initialVariants,
													IEnumerable<ComfortsAndValueFilterRowViewModel> newVariants)
		{
			var leftOuterJoinRows = from initial in initialVariants
									join newRow in newVariants on initial.ComfortsAndValueType equals newRow.ComfortsAndValueType into gr
									from g in gr.DefaultIfEmpty()
									select (initial: initial, gr: g);

			return leftOuterJoinRows.Select(a => MapRows(a.initial, a.gr))
									.OrderBy(x => x.ComfortsAndValueType)
									.ToArray();
		}

		void ApplyChecked(IEnumerable<ComfortsAndValueFilterRowViewModel> variants, IEnumerable<ComfortsAndValueType> checkedVariants)
		{
			// Nothing to mark when either side is empty; the join below then only sets IsChecked
			// on rows whose type was saved.
			if (!checkedVariants.Any() || !variants.Any())
			{
				return;
			}

			var res = from variant in variants
					  join ch in checkedVariants on variant.ComfortsAndValueType equals ch
					  select variant;

			foreach (var row in res)
			{
				row.IsChecked = true;
			}
		}
	}
}
