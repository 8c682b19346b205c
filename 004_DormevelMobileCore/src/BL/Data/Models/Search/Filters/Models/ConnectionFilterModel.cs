/*
 * Builds a flight-search filter over connection airports and uses it to filter itineraries.
 * CalculateFilterVariants collects stop location IDs from every leg of each itinerary. It joins
 * them with the city list from the auxiliary data manager and makes one row per location, carrying
 * the lowest passenger price. On the first pass, previously saved checked IDs are restored; later
 * passes merge fresh rows into the existing ones. SaveChecked copies checked IDs into _checkedIds,
 * which Predicate matches against, and ResetVariants clears the rows so the next calculation
 * rebuilds them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchResult.Filters;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.Models
{
    public sealed class ConnectionFilterModel : AirSearchFilterModel
    {
        // Поля
        private readonly IAuxiliarySearchResultDataManager _auxiliaryDataManager;
        /// <summary>
        /// Location IDs of checked rows as of the last SaveChecked or ResetChecked. Predicate reads
        /// this array, not the rows' live IsChecked, so toggling a row changes filtering only after
        /// a save.
        /// </summary>
        private string[] _checkedIds;

        // Внутренние свойства
        internal override Boolean ShouldProcessOnFilterChange => false;

        // Свойства 
        public ConnectionFilterRowViewModel[] Connections { get; private set; }

        public override AirSearchFilterType FilterType => AirSearchFilterType.Connection;
        /// <summary>
        /// default for int is 0, so an empty array also counts as having no variants.
        /// </summary>
        public override Boolean NoVariants => Connections == null || Connections.Length == default;
        public override Boolean IsFilterActive
        {
            get
            {
                if (Connections != null)
                    return Connections.Any(c => c.IsChecked);

                return false;
            }
        }


        // Конструкторы
        public ConnectionFilterModel(IAuxiliarySearchResultDataManager auxiliaryDataManager, IEventAggregator eventAggregator) : base(eventAggregator)
        {
            _auxiliaryDataManager = auxiliaryDataManager;
            _checkedIds = new String[default];
        }


        // Методы
        public override String GetAppliedFilterDescription()
        {
            if (NoVariants)
                return AppStrings.Filter_Connections_NoVariantsDescription;

            // Joins the LocationId values of checked rows. With nothing checked the result is an
            // empty string, which falls through to the not-selected text.
            String connectionsDesc = String.Join(_joinSeparator, Connections.Where(x => x.IsChecked).Select(cn => cn.LocationId));

            if (String.IsNullOrEmpty(connectionsDesc))
                return AppStrings.SearchResultsFilter_NotSelected_Connections;

            return connectionsDesc;
        }

        internal override void CalculateFilterVariants(IEnumerable<BaseItineraryViewModel> itnies)
        {
            ConnectionFilterRowViewModel[] relevant = GetFilterVariantsByStops(itnies);

            // On the first calculation, or after ResetVariants, saved IDs are re-applied to fresh
            // rows and saved again, so IDs whose location no longer appears are dropped. Otherwise
            // existing rows are merged with the new ones; locations found only in the new set are
            // not added.
            if (Connections == null)
            {
                ApplyChecked(relevant);
                Connections = OrderVariants(relevant);
                SaveChecked();
            }
            else
                Connections = OrderVariants(LeftOuterJoin(Connections, relevant));

            base.CalculateFilterVariants(itnies);
        }
        internal override void ResetChecked()
        {
            // Saved IDs are cleared before the null check, so Predicate matches nothing afterwards
            // even when there are no rows.
            _checkedIds = new String[default];
            if (Connections == null)
                return;

            foreach (ConnectionFilterRowViewModel c in Connections)
                c.IsChecked = false;
        }
        internal override void SaveChecked()
        {
            // Connections must be non-null here, because Where on a null array throws.
            _checkedIds = Connections.Where(x => x.IsChecked).Select(x => x.LocationId).ToArray();
        }
        internal override void ResetVariants()
        {
            Connections = null;
        }
        internal override void FilterChanged(BaseItineraryViewModel[] itnies, FilterRowViewModel filterRow)
        {
            base.FilterChanged(itnies, filterRow);
        }
        internal override void PublishPrepared()
        {
            EventHub.Publish(new FiltersListPrepared<ConnectionFilterModel>(this));
        }

        protected override Boolean Predicate(BaseItineraryViewModel model)
        {
            IEnumerable<String> stopIds = model.Legs
                .SelectMany(x => x.Stops)
                .Select(ExtractStopId)
                .SelectMany(x => x);

            // An itinerary passes on its first stop ID found among the saved IDs. With no saved
            // IDs, no itinerary passes.
            foreach (String x in stopIds)
                if (_checkedIds.Contains(x))
                    return true;

            return false;
        }
        protected override void PostProcessVariants()
        {

        }


        // Внутренние методы
        private static String[] ExtractStopId(StopViewModel stop)
        {
            // An airport change contributes both the arrival and the departure airport, so a
            // connection can match on either one. Otherwise only the start location counts.
            if (stop.LayoverType.HasFlag(LayoverTypeNativeApiModel.AirportChangeRequired))
                return new[] { stop.StartLocationId, stop.EndLocationId };

            return new[] { stop.StartLocationId };
        }

        private ConnectionFilterRowViewModel[] GetFilterVariantsByStops(IEnumerable<BaseItineraryViewModel> itnies)
        {
            // A null city list is treated as empty, and the join below then yields no rows.
            ICityLocation[] locations = _auxiliaryDataManager.CityNames ?? Array.Empty<ICityLocation>();

            if (locations.Any(x => x == null))
                return Array.Empty<ConnectionFilterRowViewModel>();

            if (locations.Any(x => x == null))
                return Array.Empty<ConnectionFilterRowViewModel>();

            IEnumerable<ConnectionFilterRowViewModel> rows = itnies
                .SelectMany(itny => itny.Legs, (itny, leg) => new { itny, leg })
                .SelectMany(a => a.leg.Stops, (a, stop) => new { a, stop })
                .SelectMany(a => ExtractStopId(a.stop), (a, stopId) => new { a, stopId })
                .Join(locations, a => a.stopId, name => name.LocationId, (a, name) => new { a, name })
                .GroupBy(x => x.name.LocationId, x => new { x.a.a.a.itny.PassengerPrice, x.name })
                .Select(gr => new { gr, minPr = gr.OrderBy(x => x.PassengerPrice.AmountValue).First() })
                .Select(a => new ConnectionFilterRowViewModel(new FilterRowData<ICityLocation>(a.minPr.PassengerPrice, a.minPr.name)));

            return rows.ToArray();
        }
        private void ApplyChecked(ConnectionFilterRowViewModel[] newVariants)
        {
            if (_checkedIds.Length == 0 || newVariants.Length == 0)
                return;

            // Each new row whose LocationId is among the saved IDs is marked checked. Saved IDs
            // with no matching row are ignored.
            var relevant = newVariants.Join(_checkedIds, variant => variant.LocationId, ch => ch, (variant, ch) => variant);

            foreach (ConnectionFilterRowViewModel a in relevant)
                a.IsChecked = true;
        }
        private ConnectionFilterRowViewModel[] OrderVariants(ConnectionFilterRowViewModel[] variants)
        {
            // Rows are ordered by RowTitle using the default string comparer.
            return variants.OrderBy(a => a.RowTitle).ToArray();
        }
        private ConnectionFilterRowViewModel[] LeftOuterJoin(ConnectionFilterRowViewModel[] initialVariants, ConnectionFilterRowViewModel[] newVariants)
        {
            // Each existing row is paired with the new rows that share its LocationId.
            // DefaultIfEmpty passes null to MapRows when the location has no new row. Because the
            // new rows are grouped per location, each existing row yields exactly one result.
            var joined = initialVariants
                .GroupJoin(newVariants,
                initial => initial.LocationId,
                newRow => newRow.LocationId,
                (initial, gr) => new { initial, gr })
                .SelectMany(
                a => a.gr.DefaultIfEmpty(), (a, g) => MapRows(a.initial, g));

            return joined.ToArray();
        }
    }
}
