/*
 * Builds the airline filter for air search results. Each airline that owns the fare on some leg
 * becomes a row, priced at the cheapest itinerary carrying it. An itinerary passes when any leg's
 * fare owner is among the saved checked carrier ids. CalculateFilterVariants builds the rows on
 * the first pass, restoring saved checks and then snapshotting them; later passes left-join the
 * existing rows with freshly computed ones. Predicate reads only _checkedIds, so a checkbox change
 * affects filtering only once SaveChecked has run. ResetVariants drops the rows, while
 * ResetChecked clears both the ids and the row checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchResult.Filters;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.Models
{
    /// <summary>
    ///     Filter Airline
    /// </summary>
    public sealed class AirlineFilterModel : AirSearchFilterModel
    {
        // indicates if filter should be processes in OnFilterChanged event
        internal override bool ShouldProcessOnFilterChange => false;

        public AirlineFilterRowViewModel[] Airlines { get; private set; }

        private readonly IAuxiliarySearchResultDataManager _auxiliaryDataManager;

        /// <summary>
        /// Snapshot of the checked carrier ids. Predicate filters against it, and ApplyChecked
        /// restores it onto rows rebuilt after ResetVariants; it starts empty, so nothing is
        /// checked initially.
        /// </summary>
        private string[] _checkedIds;

        public AirlineFilterModel(IAuxiliarySearchResultDataManager auxiliaryDataManager, IEventAggregator eventAggregator) : base(eventAggregator)
        {
            _auxiliaryDataManager = auxiliaryDataManager;
            _checkedIds = new string[0];
        }

        public override AirSearchFilterType FilterType => AirSearchFilterType.Airline;

        /// <summary>
        /// Rows not yet calculated count as inactive.
        /// </summary>
        public override bool IsFilterActive 
            => Airlines?.Any(a => a.IsChecked) ?? false;

        public override bool NoVariants => false;

        public override string GetAppliedFilterDescription()
        {
            if (Airlines == null || Airlines.Length == 0)
            {
                return AppStrings.SearchResultsFilter_NotSelected_Airlines;
            }

            // When rows exist but none is checked, the join yields an empty string and the
            // not-selected text is returned below.
            var appliedFlt = string.Join(_joinSeparator,
                Airlines.Where(x => x.IsChecked).Select(x => x.RowTitle));

            if (string.IsNullOrEmpty(appliedFlt))
            {
                return AppStrings.SearchResultsFilter_NotSelected_Airlines;
            }

            return appliedFlt;
        }

        /// <summary>
        ///     Calculate filter variants for filter
        ///     and publish event to tell subscribed views to be refreshed
        /// </summary>
        /// <param name="itnies">Set of itineraries for which calculation will be done</param>
        internal override void CalculateFilterVariants(IEnumerable<BaseItineraryViewModel> itnies)
        {
            var newVariants = CalculateVariants(itnies);

            // Rows are null on the first pass after construction or after ResetVariants.
            if (Airlines == null)
            {
                ApplyChecked(newVariants);
                // for the first time variants calculated in the entire collection
                Airlines = OrderVariants(newVariants);
                SaveChecked();
            }
            else
            {
                // Every existing row is kept and paired by carrier id with its new variant, or
                // with null when the airline is absent from this pass. Airlines that appear only
                // in the new set are not added, then the rows are re-sorted by price.
                Airlines = OrderVariants(LeftOuterJoin(Airlines, newVariants));
            }

            // processing filtered collection
            base.CalculateFilterVariants(itnies);
        }

        internal override void FilterChanged(BaseItineraryViewModel[] itnies, FilterRowViewModel filterRow)
        {
            base.FilterChanged(itnies, filterRow);
        }

        internal override void ResetChecked()
        {
            _checkedIds = new string[0];

            if (Airlines == null)
            {
                return;
            }

            foreach (var airline in Airlines)
            {
                airline.IsChecked = false;
            }
        }

        internal override void ResetVariants()
        {
            Airlines = null;
        }

        internal override void SaveChecked()
        {
            // Requires Airlines to be set, since Where on a null array throws.
            _checkedIds = Airlines.Where(x => x.IsChecked).Select(x => x.CarrierId).ToArray();
        }

        internal override void PublishPrepared()
        {
            EventHub.Publish(new FiltersListPrepared<AirlineFilterModel>(this));
        }

        /// <summary>
        ///     Check if itinerary will pass current filter selection (at least one leg should have a checked airline to pass)
        /// </summary>
        protected override bool Predicate(BaseItineraryViewModel model)
        {
            // Example: with legs owned by A and B and checked ids {B}, the itinerary passes; with
            // no checked ids, none passes.
            var airlineIds = model.Legs.Select(x => x.FareOwnerId);

            foreach (var airlineId in airlineIds)
            {
                if (_checkedIds.Contains(airlineId))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        ///     Disable filter row if nothing to choose
        /// </summary>
        protected override void PostProcessVariants()
        {
            // A single row leaves nothing to choose, so it is disabled; Airlines must already be
            // calculated here.
            if (Airlines.Length == 1)
            {
                Airlines[0].IsActive = false;
            }
        }

        private AirlineFilterRowViewModel[] CalculateVariants(IEnumerable<BaseItineraryViewModel> itnies)
        {
            // Missing airline names are treated as an empty list, which produces no rows.
            var allAirlines = _auxiliaryDataManager.AirlineNames ?? Array.Empty<AirlineNameNativeApiModel>();

            // use hard check on processed entities (should never be null!)
            if (allAirlines.Any(x => x == null))
            {
                return Array.Empty<AirlineFilterRowViewModel>();
            }

            // Each leg is joined to its airline name by fare owner id, and legs whose owner has no
            // name entry drop out. Pairs are grouped by airline, and the cheapest itinerary by
            // PassengerPrice.AmountValue supplies the row's price. Example: airline X on
            // itineraries costing 300 and 250 gives one X row priced 250.
            var variants = from itny in itnies
                           from leg in itny.Legs
                           join name in allAirlines
                               on leg.FareOwnerId equals name.AirlineId
                           select new
                           {
                               itny,
                               name
                           }
                into lg
                           group lg by lg.name.AirlineId
                into gr
                           select new
                           {
                               gr,
                               minPr = gr.OrderBy(x => x.itny.PassengerPrice.AmountValue).First()
                           }
                into g
                           select new AirlineFilterRowViewModel(
                               new FilterRowData<AirlineNameNativeApiModel>(g.minPr.itny.PassengerPrice, g.minPr.name));

            return variants.ToArray();
        }

        private void ApplyChecked(AirlineFilterRowViewModel[] newVariants)
        {
            if (_checkedIds.Length == 0 || newVariants.Length == 0) return;

            // Matches rows whose CarrierId is among the saved ids, so checks survive the rows
            // being rebuilt.
            var chekedVariants = from variant in newVariants
                                 join ch in _checkedIds on variant.CarrierId equals ch
                                 select variant;

            foreach (var chekedVariant in chekedVariants)
            {
                chekedVariant.IsChecked = true;
            }
        }

        private AirlineFilterRowViewModel[] LeftOuterJoin(
            AirlineFilterRowViewModel[] initialVariants,
            AirlineFilterRowViewModel[] newVariants)
        {
            var joined = from initial in initialVariants
                         join newRow in
                                newVariants
                             on initial.CarrierId equals newRow.CarrierId into gr
                         select new
                         {
                             initial,
                             gr
                         }
                         into a
                         from g in a.gr.DefaultIfEmpty()
                         select MapRows(a.initial, g);

            return joined.ToArray();
        }

        private AirlineFilterRowViewModel[] OrderVariants(AirlineFilterRowViewModel[] variants)
        {
            // Ascending by price; OrderBy is stable, so rows with equal prices keep their input
            // order.
            return variants.OrderBy(a => a.Price.AmountValue).ToArray();
        }
    }
}
