/*
 * Builds the stop-count filter for air search results and applies it to itineraries. Each
 * recalculation groups itineraries into non-stop, one-stop and two-or-more-stop rows, each priced
 * at the cheapest matching itinerary. Checked rows are copied into _checkedStops and reduced to a
 * _stopFilteringType by SaveChecked. Predicate reads only those two saved fields, not the live row
 * checkboxes, so SaveChecked must run before filtering reflects new checks.
 */
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchResult.Filters;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.Resources;
using System.Collections.Generic;
using System.Linq;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.Models
{
	public sealed class StopFilterModel : AirSearchFilterModel
	{
		/// <summary>
		/// Saved selection. It survives ResetVariants, so it can be re-applied when rows are
		/// rebuilt.
		/// </summary>
		StopType[] _checkedStops;
		/// <summary>
		/// Shortcut mode derived from _checkedStops; it selects the branch taken in
		/// FilterByStopCount.
		/// </summary>
		StopFilteringType _stopFilteringType;

		public StopsFilterRowViewModel[] StopsVariants { get; private set; }

		public override AirSearchFilterType FilterType => AirSearchFilterType.Stop;

		public override bool IsFilterActive => _checkedStops.Length != 0;

		public override bool NoVariants => false;

		public StopFilterModel(IEventAggregator eventAggregator) : base(eventAggregator)
		{
			_checkedStops = new StopType[0];
		}

		public override string GetAppliedFilterDescription()
		{
			if (StopsVariants == null)
			{
				return AppStrings.SearchResultsFilter_NotSelected_Stops;
			}

			var checkedRows = from x in StopsVariants
							  where x.IsChecked
							  select x.RowTitle;

			var description = string.Join(_joinSeparator, checkedRows);

			return string.IsNullOrEmpty(description) ?
				AppStrings.SearchResultsFilter_NotSelected_Stops :
				description;
		}

		internal override void CalculateFilterVariants(IEnumerable<BaseItineraryViewModel> itnies)
		{
			var stopRows = GetStopRows(itnies);

			// On first build, saved checks are pushed onto the new rows and then re-read. Any
			// saved stop type with no matching row is dropped from the selection.
			if (StopsVariants == null)
			{
				ApplyChecked(stopRows, _checkedStops);

				StopsVariants = stopRows;

				SaveChecked();
			}
			else
			{
				// Later builds merge into the existing rows, so a row keeps its place even when no
				// current itinerary has that stop count.
				StopsVariants = LeftOuterJoin(StopsVariants, stopRows);
			}

			base.CalculateFilterVariants(itnies);
		}

		internal override void ResetChecked()
		{
			_checkedStops = new StopType[0];
			_stopFilteringType = StopFilteringType.NotRequired;

			if (StopsVariants == null)
			{
				return;
			}

			foreach (var stop in StopsVariants)
			{
				stop.IsChecked = false;
			}
		}

		internal override void SaveChecked()
		{
			if (StopsVariants == null)
			{
				return;
			}

			_checkedStops = (from x in StopsVariants
							 where x.IsChecked
							 select x.StopType).ToArray();

			_stopFilteringType = DefineStopFilteringType(_checkedStops);
		}

		internal override void ResetVariants()
		{
			// Only the rows are dropped; the saved checks stay for the next
			// CalculateFilterVariants.
			StopsVariants = null;
		}

		internal override void FilterChanged(BaseItineraryViewModel[] itnies, FilterRowViewModel filterRow)
		{
			// A null row means the whole variant list is rebuilt instead of reacting to one row.
			if (filterRow == null)
			{
				CalculateFilterVariants(itnies);

				return;
			}

			base.FilterChanged(itnies, filterRow);
		}

		internal override void PublishPrepared()
		{
			EventHub.Publish(new FiltersListPrepared<StopFilterModel>(this));
		}

		protected override bool Predicate(BaseItineraryViewModel model)
		{
			var stopList = from x in model.Legs
						   select x.NumberOfStops;

			return FilterByStopCount(stopList);
		}

		protected override void PostProcessVariants()
		{
			if (StopsVariants == null)
			{
				return;
			}

			if (StopsVariants.Length == 1)
			{
				// A single available row is shown inactive.
				StopsVariants[0].IsActive = false;
			}
		}

		private StopFilteringType DefineStopFilteringType(StopType[] checkedStops)
		{
			//either Non stop is selected
			if (checkedStops.Length == 1 && checkedStops[0] == StopType.NonStop)
			{
				return StopFilteringType.NoneStopOnly;
			}

			//or nothing selected or all rows are selected
			if (checkedStops.Length == 0 || checkedStops.Length == 3)
			{
				return StopFilteringType.NotRequired;
			}

			return StopFilteringType.Regular;
		}

		private bool FilterByStopCount(IEnumerable<int> stopNumbers)
		{
			switch (_stopFilteringType)
			{
				case StopFilteringType.NoneStopOnly:
					return stopNumbers.All(s => s == 0);
				case StopFilteringType.NotRequired:
					return true;
				case StopFilteringType.Regular:
					// Regular mode keeps an itinerary if any checked type matches. For example,
					// with OneStop and TwoStopsAndMore checked, legs [1,3] fail OneStop because 3
					// > 1. They pass TwoStopsAndMore because 3 >= 2, so the itinerary is kept.
					foreach (var item in _checkedStops)
					{
						if (FilterBySingleStopType(stopNumbers, item))
						{
							return true;
						}
					}
					break;
			}

			return false;
		}

		private static bool FilterBySingleStopType(IEnumerable<int> stopNumbers, StopType item)
		{
			switch (item)
			{
				case StopType.NonStop:
					return stopNumbers.All(s => s == 0);
				case StopType.OneStop:
					// OneStop also admits itineraries whose legs are all non-stop.
					return stopNumbers.All(s => s <= 1);
				case StopType.TwoStopsAndMore:
					// One leg with two or more stops is enough for this type.
					return stopNumbers.Any(s => s >= 2);
			}
			return true;
		}

		private StopsFilterRowViewModel[] GetStopRows(IEnumerable<BaseItineraryViewModel> itnies)
		{
			// An itinerary counts as non-stop only when every leg has zero stops. The cheapest
			// such itinerary prices the NonStop row.
			var nonStopItinery = (from itn in itnies
								  where itn.Legs.All(l => l.NumberOfStops == 0)
								  orderby
									  itn.PassengerPrice.AmountValue
								  select itn).FirstOrDefault();

			// Each leg with stops contributes separately, so legs [1,3] add the itinerary to both
			// the 1 and 2 groups.
			var minItinryForGroupByStops =
				from itny in itnies
				from leg in itny.Legs.Where(l => l.NumberOfStops > 0)
				select new
				{
					itny.PassengerPrice,
					NumberOfStops = leg.NumberOfStops > 2 ? 2 : leg.NumberOfStops
				} into preGroupped
				group preGroupped by preGroupped.NumberOfStops into gr
				select new
				{
					gr,
					minPrice = (from x in gr
								orderby
									x.PassengerPrice.AmountValue
								select x).First()
				} into a
				orderby
					a.minPrice.NumberOfStops
				select new StopsFilterRowViewModel(new FilterRowData<StopType>(a.minPrice.PassengerPrice, (StopType)a.minPrice.NumberOfStops));

			StopsFilterRowViewModel[] stopRows;

			if (nonStopItinery != null)
			{
				var allStopRows = minItinryForGroupByStops.ToList();
				// The non-stop row is always placed first, ahead of the rows sorted by count.
				allStopRows.Insert(0, new StopsFilterRowViewModel(new FilterRowData<StopType>(nonStopItinery.PassengerPrice, StopType.NonStop)));

				stopRows = allStopRows.ToArray();
			}
			else
			{
				stopRows = minItinryForGroupByStops.ToArray();
			}

			return stopRows;
		}

		private StopsFilterRowViewModel[] LeftOuterJoin(IEnumerable<StopsFilterRowViewModel> initialVariants, IEnumerable<StopsFilterRowViewModel> newVariants)
		{
			// Every existing row is kept and paired with the new row of the same StopType, or with
			// null when none exists. Each pair is passed to MapRows, and the result is sorted by
			// StopType.
			var res = from x in initialVariants.GroupJoin(newVariants, (initial) => initial.StopType, (newRow) => newRow.StopType, (initial, gr) => new
			{
				initial = initial,
				gr = gr
			})
					  from gg in x.gr.DefaultIfEmpty()
					  select MapRows(x.initial,gg);

			return (from x in res
					orderby x.StopType
					select x).ToArray();
		}

		private void ApplyChecked(StopsFilterRowViewModel[] variants, StopType[] checkedVariants)
		{
			if (checkedVariants.Length == 0 || variants.Length == 0)
			{
				return;
			}

			// Marks each row whose StopType appears in the saved selection.
			var checkedList = from variant in variants
							  join ch in checkedVariants on variant.StopType equals ch
							  select variant;
			foreach (var check in checkedList)
			{
				check.IsChecked = true;
			}
		}

		private enum StopFilteringType
		{
			NoneStopOnly,
			NotRequired,
			Regular
		}
	}
}
