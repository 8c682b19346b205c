/*
 * Narrows a set of air itineraries to the airports a user has checked, and builds the two lists of
 * airport rows to pick from: list 0 is the departure side and list 1 is the arrival side.
 * CalculateFilterVariants turns itinerary location ids into rows by joining them to the auxiliary
 * manager's city names. Each row is priced at its cheapest itinerary. Checked ids live in two
 * arrays, which SaveChecked copies from the rows and ApplyChecked puts back onto rebuilt rows.
 * FilterChanged reprices the side opposite the changed row, and FilterCollection narrows the
 * itineraries, moving from strict to light matching when strict matching leaves nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters.Common;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchResult.Filters;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.Models
{
    public sealed class AirportFilterModel : AirSearchFilterModel
    {
        private readonly IAuxiliarySearchResultDataManager _auxiliaryDataManager;

        /// <summary>
        /// Checked ids are held apart from the row objects, so after ResetVariants clears the rows,
        /// the next build can check the matching new rows again.
        /// </summary>
        private string[] _checkedDepartureIds;
        private string[] _checkedArrivalIds;

		/// <summary>
		/// Built by GetVariants, so it holds two lists, departure then arrival. It is null until
		/// the first CalculateFilterVariants and again after ResetVariants.
		/// </summary>
		public List<AirportFilterRowViewModel>[] Airports { get; private set; }

		public readonly FilterItemGroupHeaderViewModel[] Headers;

		public override AirSearchFilterType FilterType
		{
			get
			{
				return AirSearchFilterType.Airport;
			}
		}

		public override bool IsFilterActive
		{
			get
			{
				// Reads the saved id arrays, not the rows' IsChecked flags, so a row checked after
				// the last SaveChecked does not count yet.
				return _checkedDepartureIds.Length + _checkedArrivalIds.Length > 0;
			}
		}

		public override bool NoVariants
		{
			get
			{
				return false;
			}
		}


		public AirportFilterModel(IAuxiliarySearchResultDataManager auxiliaryDataManager, IEventAggregator eventAggregator) : base(eventAggregator)
        {
			// The headers are FROM and TO, in the same order as the two Airports lists.
			Headers = GetHeaders();
			_auxiliaryDataManager = auxiliaryDataManager;
            _checkedDepartureIds = new string[0];
            _checkedArrivalIds = new string[0];
        }

		#region Common

		public override string GetAppliedFilterDescription()
		{
			if(Airports == null) return AppStrings.SearchResultsFilter_NotSelected_Airports;

			// Both lists are flattened, so an airport checked on both sides appears twice in the
			// text.
			var descr = String.Join(_joinSeparator, 
				Airports.SelectMany(x => x).Where(x => x.IsChecked).Select(x => x.LocationId));

			if(String.IsNullOrEmpty(descr))
			{
				return AppStrings.SearchResultsFilter_NotSelected_Airports;
			}

			return descr;
		}

		internal override void CalculateFilterVariants(IEnumerable<BaseItineraryViewModel> itnies)
		{
			var variants = GetVariants(itnies);

			// On the first build the saved ids are applied and the rows ordered, then SaveChecked
			// runs. Saved ids that match no new row drop out of the selection.
			if (Airports == null)
			{
				ApplyChecked(variants);
				Airports = OrderVariants(variants);
				SaveChecked();
			}
			else
			{
				// Later builds keep the existing rows (see LeftOuterJoin), so airports missing
				// from the new itineraries stay listed. Their checked state carries over.
				Airports = OrderVariants(JoinVariants(Airports, variants));
			}

			// Each list that has a checked row passes its first checked row to FilterChanged,
			// which reprices the opposite list.
			if(IsFilterActive)
			{
				foreach(var lst in Airports)
				{
					var checkedRow = lst.FirstOrDefault(a => a.IsChecked);

					if(checkedRow != null)
					{
						FilterChanged(itnies.ToArray(), checkedRow);
					}
				}
			}

			base.CalculateFilterVariants(itnies);
		}



		internal override void SaveChecked()
		{
            // SaveChecked does nothing until both lists exist, so the saved ids stay as they were.
            if (Airports == null || Airports.Length != 2)
            {
                return;
            }

			_checkedDepartureIds = Airports[0].Where(x => x.IsChecked).Select(x => x.LocationId).ToArray();
			_checkedArrivalIds = Airports[1].Where(x => x.IsChecked).Select(x => x.LocationId).ToArray();
		}

		internal override void ResetChecked()
		{
			_checkedDepartureIds = new string[0];
			_checkedArrivalIds = new string[0];

			if (Airports == null) return;

			var rows = Airports.SelectMany(x => x);
			foreach (var row in rows)
			{
                row.IsChecked = false;
			}
        }

		internal override void ResetVariants()
		{
			Airports = null;
		}

		internal override void FilterChanged(BaseItineraryViewModel[] itnies, FilterRowViewModel filterRow)
        {
            // With no row or no saved selection there is nothing to narrow by, so everything is
            // rebuilt from the full set.
            if (filterRow == null || (_checkedDepartureIds.Length == 0 && _checkedArrivalIds.Length == 0))
            {
                CalculateFilterVariants(itnies);
                return;
            }

            // An airport that appears in both lists is treated as a departure row, unless the row
            // object itself belongs to the arrival list.
            if(!Airports[1].Any(a => ReferenceEquals(a, filterRow)) && IsDeprtureRow(filterRow))
            {
                if (_checkedDepartureIds.Length == 0)
                {
                    CalculateFilterVariants(itnies);
                    return;
                }

                // Departure branch: arrival rows gain airports reachable from any checked
                // departure (light match), then take prices from the fully filtered set. Departure
                // rows are repriced from that same filtered set.
                var filtered = FilterCollection(itnies);
                var depVariants = GetVariants(filtered, GetArrivalAirports);
                var arrivalVariants = GetVariants(LightByDeparture(itnies), GetArrivalAirports);
                Airports[1] = LeftOuterJoin(Airports[1], arrivalVariants);

                ApplyPrices(Airports[1], depVariants);

                var checkedDepVariants = GetVariants(filtered, GetDepratureAirports);
                ApplyPrices(Airports[0], checkedDepVariants);
            }
            else
            {
				if (_checkedArrivalIds.Length == 0)
				{
					CalculateFilterVariants(itnies);
					return;
				}

				// Arrival branch mirrors the departure branch, with the two sides swapped.
				var filtered = FilterCollection(itnies);
				var arrVariants = GetVariants(filtered, GetDepratureAirports);
                var depVariants = GetVariants(LightByArrival(itnies), GetDepratureAirports);
                Airports[0] = LeftOuterJoin(Airports[0], depVariants);

                ApplyPrices(Airports[0], arrVariants);                

				var checkedArrVariants = GetVariants(filtered, GetArrivalAirports);
				ApplyPrices(Airports[1], checkedArrVariants);
            }

			base.FilterChanged(itnies, filterRow);
		}

		internal override void PublishPrepared()
		{
			EventHub.Publish(new FiltersListPrepared<AirportFilterModel>(this));
		}

		internal override BaseItineraryViewModel[] FilterCollection(BaseItineraryViewModel[] itnies)
		{
			if (!IsFilterActive) return itnies;

			// The first itinerary's leg count picks the path for the whole array, and an empty
			// array skips this branch.
			if(itnies.FirstOrDefault()?.Legs.Count == 1)
			{
				return itnies.Where(FilterByOneLeg).ToArray();
			}

			// Fallback order when both sides are checked: strict on both, light departure with
			// strict arrival, strict departure with light arrival, then light on both. For
			// example, with departure A checked, the trip A→B, B→C fails strict matching but
			// passes light matching.
			if(_checkedDepartureIds.Length != 0 && _checkedArrivalIds.Length != 0)
			{
				var filtered = itnies.Where(t => StrictFilterByDeprature(t) && StrictFilterByArrival(t));
				if(filtered.Any()) return filtered.ToArray();

				filtered = itnies.Where(t => LightFilterByDeprature(t) && StrictFilterByArrival(t));
				if(filtered.Any()) return filtered.ToArray();

				filtered = itnies.Where(t => StrictFilterByDeprature(t) && LightFilterByArrival(t));
				if(filtered.Any()) return filtered.ToArray();

				return itnies.Where(t => LightFilterByDeprature(t) && LightFilterByArrival(t)).ToArray();
			}

			if(_checkedDepartureIds.Length != 0)
			{
				var filtered = itnies.Where(StrictFilterByDeprature);
				if(filtered.Any()) return filtered.ToArray();

				return itnies.Where(LightFilterByDeprature).ToArray();
			}

			if(_checkedArrivalIds.Length != 0)
			{
				var filtered = itnies.Where(StrictFilterByArrival);
				if(filtered.Any()) return filtered.ToArray();

				return itnies.Where(LightFilterByArrival).ToArray();
			}

			return itnies;
		}

		/// <summary>
		/// Every itinerary passes here; selection by airport happens in FilterCollection.
		/// </summary>
		protected override bool Predicate(BaseItineraryViewModel model)
		{
			return true;
		}

		protected override void PostProcessVariants()
		{
			// A list with one airport is made inactive, since checking it cannot narrow anything.
			foreach (var lst in Airports)
			{
				if (lst.Count == 1)
				{
					lst[0].IsActive = false;
				}
			}
		}

		private bool FilterByOneLeg(BaseItineraryViewModel model)
		{
			if(_checkedDepartureIds.Length != 0 && _checkedArrivalIds.Length != 0)
			{
				return _checkedDepartureIds.Contains(model.Legs[0].DepartureLocationId) && _checkedArrivalIds.Contains(model.Legs[0].ArrivalLocationId);
			}

			if(_checkedDepartureIds.Length != 0)
			{
				return _checkedDepartureIds.Contains(model.Legs[0].DepartureLocationId);
			}

			// Reached with no departure ids; with no arrival ids either, every itinerary passes.
			return _checkedArrivalIds.Length == 0 || _checkedArrivalIds.Contains(model.Legs[0].ArrivalLocationId);
		}

		private bool StrictFilterByDeprature(BaseItineraryViewModel model)
		{
			// Strict means both the outbound departure and the return arrival are checked. It
			// reads Legs[1], so it needs two legs.
			return _checkedDepartureIds.Contains(model.Legs[0].DepartureLocationId) && _checkedDepartureIds.Contains(model.Legs[1].ArrivalLocationId);
		}

		private bool StrictFilterByArrival(BaseItineraryViewModel model)
		{
			return _checkedArrivalIds.Contains(model.Legs[0].ArrivalLocationId) && _checkedArrivalIds.Contains(model.Legs[1].DepartureLocationId);
		}

		private bool LightFilterByDeprature(BaseItineraryViewModel model)
		{
			// Light means either end is checked.
			return _checkedDepartureIds.Contains(model.Legs[0].DepartureLocationId) || _checkedDepartureIds.Contains(model.Legs[1].ArrivalLocationId);
		}

		private bool LightFilterByArrival(BaseItineraryViewModel model)
		{
			return _checkedArrivalIds.Contains(model.Legs[0].ArrivalLocationId) || _checkedArrivalIds.Contains(model.Legs[1].DepartureLocationId);
		}

		#endregion


		#region Variants

		private List<AirportFilterRowViewModel>[] GetVariants(IEnumerable<BaseItineraryViewModel> itnies)
		{
			return new[]
			{
				GetVariants(itnies, GetDepratureAirports),
				GetVariants(itnies, GetArrivalAirports)
			};
		}

		private List<AirportFilterRowViewModel> GetVariants(IEnumerable<BaseItineraryViewModel> itnies, Func<BaseItineraryViewModel, string[]> locationSelector)
		{
			// A single null city entry empties this whole side's list.
			var airportNames = _auxiliaryDataManager.CityNames ?? Array.Empty<ICityLocation>();
			if (airportNames.Any(x => x == null))
			{
				return new List<AirportFilterRowViewModel>();
			}

			// Location ids without a matching city entry are dropped by the inner join.
			var data = itnies
				.SelectMany(itny => locationSelector(itny), (itny, airportId) => new {itny, airportId})
				.Join(airportNames, a => a.airportId, name => name.LocationId, (a, name) => new {a, name});

			// Each airport is priced at its cheapest itinerary. For example, A seen on itineraries
			// at 120 and 90 becomes one row priced 90. The name comes from that cheapest element.
			var rows = data
				.GroupBy(a => a.name.LocationId, a => new { a.a.itny.PassengerPrice, a.name })
				.Select(gr => new { gr, minPr = gr.OrderBy(x => x.PassengerPrice.AmountValue).First() })
				.Select(
					e => new AirportFilterRowViewModel(new FilterRowData<ICityLocation>(e.minPr.PassengerPrice, e.minPr.name)));

			return rows.ToList();
		}

		private string[] GetDepratureAirports(BaseItineraryViewModel itny)
		{
			// For a two-leg trip, the return arrival counts as a departure airport. Trips with no
			// legs or more than two legs add no airports.
			if (itny.Legs.Count == 1)
			{
				return new[] { itny.Legs[0].DepartureLocationId };
			}

			if (itny.Legs.Count == 2)
			{
				return new[] { itny.Legs[0].DepartureLocationId, itny.Legs[1].ArrivalLocationId };
			}

			return new string[0];
		}

		private string[] GetArrivalAirports(BaseItineraryViewModel itny)
		{
			if (itny.Legs.Count == 1)
			{
				return new[] { itny.Legs[0].ArrivalLocationId };
			}

			if (itny.Legs.Count == 2)
			{
				return new[] { itny.Legs[0].ArrivalLocationId, itny.Legs[1].DepartureLocationId };
			}

			return new string[0];
		}

		private bool IsDeprtureRow(FilterRowViewModel filterRow)
		{
			// This match ignores case, while the Join calls elsewhere use default string equality.
			return Airports[0].Any(a => String.Equals(a.LocationId, (filterRow as AirportFilterRowViewModel).LocationId, StringComparison.OrdinalIgnoreCase));
		}

		#endregion


		#region Headers

		private FilterItemGroupHeaderViewModel[] GetHeaders()
		{
			return new[]
			{
				new FilterItemGroupHeaderViewModel{Title = AppStrings.From.ToUpperInvariant()},
				new FilterItemGroupHeaderViewModel{Title = AppStrings.To.ToUpperInvariant()}
			};
		}

		#endregion


		#region CheckedIds

		private void ApplyChecked(List<AirportFilterRowViewModel>[] variants)
		{
			// Anything but the two-list shape is left unchecked.
			if (variants.Length != 2) return;

			ApplyChecked(variants[0], _checkedDepartureIds);
			ApplyChecked(variants[1], _checkedArrivalIds);
		}

		private void ApplyChecked(List<AirportFilterRowViewModel> variants, string[] checkedIds)
		{
			// Checks each row whose LocationId equals a saved id.
			if (checkedIds.Length == 0 || variants.Count == 0) return;

			var data = variants.Join(checkedIds, variant => variant.LocationId, ch => ch, (variant, ch) => variant);

			foreach (var row in data)
			{
                row.IsChecked = true;
			}
		}

		#endregion


		#region Ordering

		List<AirportFilterRowViewModel>[] OrderVariants(List<AirportFilterRowViewModel>[] variants)
		{
			if (variants.Length != 2) return variants;

			variants[0] = OrderVariants(variants[0]);
			variants[1] = OrderVariants(variants[1]);

			return variants;
		}

		List<AirportFilterRowViewModel> OrderVariants(List<AirportFilterRowViewModel> variants)
		{
			// Cheapest first; rows with equal prices, such as two at 90, sort by title.
			return variants.OrderBy(p => p.Price.AmountValue).ThenBy(a => a.RowTitle).ToList();
		}

		#endregion


		#region Joining

		List<AirportFilterRowViewModel>[] JoinVariants(List<AirportFilterRowViewModel>[] variants,
			List<AirportFilterRowViewModel>[] newVariants)
		{
			// JoinVariants throws unless both arrays hold exactly two lists.
			if (variants.Length != newVariants.Length || variants.Length != 2)
			{
				throw new ArgumentException("newVariants");
			}

			return new[]
			{
				LeftOuterJoin(variants[0], newVariants[0]),
				LeftOuterJoin(variants[1], newVariants[1]),
			};
		}

		List<AirportFilterRowViewModel> LeftOuterJoin(List<AirportFilterRowViewModel> initialVariants,
			List<AirportFilterRowViewModel> newVariants)
		{
			// Every initial row survives once per matching new row, combined through MapRows, or
			// once with null when none matches. New-only airports are not added. For example,
			// initial [A,B] and new [B,C] give A with null and B with B; C is dropped.
			var res = initialVariants.
						  GroupJoin(
							   newVariants, initial => initial.LocationId, newRow => newRow.LocationId,
							   (initial, gr) => new {initial, gr}).
						  SelectMany(
							  a => a.gr.DefaultIfEmpty(), (a, g) => MapRows(a.initial, g));

			return res.ToList();
		}

        void ApplyPrices(List<AirportFilterRowViewModel> variants, List<AirportFilterRowViewModel> prices)
		{
			// Only rows that have a matching price row get a new price; the others keep their
			// current one.
			var data = variants.Join(prices, variant => variant.LocationId, priceRow => priceRow.LocationId, (variant, priceRow) => new
			{
                variant,
				priceRow
			});

			foreach (var point in data)
			{
				point.variant.SetPrice(point.priceRow.Price);
			}
		}

		private Core.BL.Data.Models.Search.FullResult.BaseItineraryViewModel[] LightByArrival(Core.BL.Data.Models.Search.FullResult.BaseItineraryViewModel[] itnies)
		{
			// A one-leg trip matches when its only arrival is checked; otherwise the light two-leg
			// match is used.
			if (itnies.FirstOrDefault()?.Legs.Count == 1)
			{
				return itnies.Where(o => _checkedArrivalIds.Contains(o.Legs[0].ArrivalLocationId)).ToArray();
			}

			return itnies.Where(LightFilterByArrival).ToArray();
		}

		private Core.BL.Data.Models.Search.FullResult.BaseItineraryViewModel[] LightByDeparture(Core.BL.Data.Models.Search.FullResult.BaseItineraryViewModel[] itnies)
		{
			if (itnies.FirstOrDefault()?.Legs.Count == 1)
			{
				// A one-leg trip matches when its only departure is checked.
				return itnies.Where(o => _checkedDepartureIds.Contains(o.Legs[0].DepartureLocationId)).ToArray();
			}

			return itnies.Where(LightFilterByDeprature).ToArray();
		}

		#endregion
	}
}
