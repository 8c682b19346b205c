/*
 * Compares an old and a new version of an order, or of a shared trip, sector by sector. Sectors
 * are paired by their position. Both FindDifference overloads extract the sector arrays and
 * delegate to FindDiferencesInSectors. That method builds a dictionary keyed by sector id. Each
 * entry holds one SectorVariance per runtime property of the sector view model, carrying the old
 * and new values whether or not they differ. GetVarianceByName then picks out the entry for one
 * property name from such a list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.SharedTrip;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.BL.Comparers
{
    public class OrderChangesComparer
    {
        private ILogger _log;

        public OrderChangesComparer(ILogger log)
        {
            _log = log;
        }

        public Dictionary<string,List<SectorVariance>> FindDifference(OrderViewModel oldOrder, OrderViewModel newOrder)
        {
            _log.Debug($"{nameof(OrderChangesComparer)}.{nameof(FindDifference)}({oldOrder}, {newOrder})", "Started");
            var oldSectors = oldOrder.ExtractSectorsFromBest().ToArray();
            var newSectors = newOrder.ExtractSectorsFromBest().ToArray();
            // The new order's OrderId is passed as both the order id and the variance Id.
            return FindDiferencesInSectors(oldSectors, newSectors, newOrder.OrderId, newOrder.OrderId);
        }

        public Dictionary<string, List<SectorVariance>> FindDifference(SharedTripViewModel oldOrder, SharedTripViewModel newOrder)
        {
            // A shared trip without an Order contributes its single Sector as a one-element array.
            var oldSectors = oldOrder.Order != null  ? oldOrder.Order.ExtractSectorsFromBest().ToArray() : new[] { oldOrder.Sector };
            var newSectors = newOrder.Order != null  ? newOrder.Order.ExtractSectorsFromBest().ToArray() : new[] { newOrder.Sector };
            // Without an Order the order id is empty and the shared trip's Key becomes the
            // variance Id.
            return FindDiferencesInSectors(oldSectors, newSectors, newOrder.Order?.OrderId ?? string.Empty, newOrder.Key);
        }

        private Dictionary<string, List<SectorVariance>> FindDiferencesInSectors(OrderAirItinerarySectorViewModel[] oldSectors, OrderAirItinerarySectorViewModel[] newSectors, string orderId, string idOrKey)
        {
            var sectorChanges = new Dictionary<string, List<SectorVariance>>();

            // Pairing is by index, so unequal counts cannot be matched: 2 old and 3 new sectors
            // give an empty dictionary.
            if (oldSectors.Count() != newSectors.Count())
            {
                _log.Error($"{nameof(OrderChangesComparer)}.{nameof(FindDifference)}({{0}}, {{1}})", "Sectors count is not same, cant do a compare");
                return sectorChanges;
            }

            // Every property yields a variance, so each sector gets one entry per property even
            // when old and new values are equal.
            var properties = typeof(OrderAirItinerarySectorViewModel).GetRuntimeProperties().ToArray();
            
            for (int i = 0; i < oldSectors.Length; i++)
            {
                var oldSector = oldSectors[i];
                var newSector = newSectors[i];
                // The dictionary key comes from the old sector; the new sector is assumed to sit
                // at the same index.
                var sectorId = oldSector.SectorId;

                var singleSectorChanges = new List<SectorVariance>();

                foreach (var property in properties)
                {
                    // Sector identity (virtual id, flight number) comes from the old sector, while
                    // arrival date and the last-sector and airport-change flags come from the new
                    // one. Null property values become string.Empty, so OldValue and NewValue are
                    // not null.
                    var variance = new SectorVariance()
                    {
                        Id = idOrKey,
                        PropertyName = property.Name,
                        OrderId = orderId,
                        SectorId = sectorId,
                        SectorVirtualId = oldSector.SectorVirtualId,
                        FlightNumber = oldSector.FlightNumber,
                        ArrivalDate =  newSector.ArrivalDateBest,
                        IsLastSector = !newSector.IsNotLastSector,
                        IsAirportChangeRequired = newSector.IsAirportChangeRequired,
                        OldValue = property.GetValue(oldSector, null) ?? string.Empty,
                        NewValue = property.GetValue(newSector, null) ?? string.Empty
                    };
                    
                    singleSectorChanges.Add(variance);
                }
                
                // Sectors sharing a SectorId are merged into one list: two sectors with id "A" and
                // 10 properties give 20 variances under "A".
                if(sectorChanges.ContainsKey(sectorId))
                    sectorChanges[sectorId].AddRange(singleSectorChanges);
                else
                    sectorChanges.Add(sectorId, singleSectorChanges);
            }

            return sectorChanges;
        }
    }

    /// <summary>
    /// One property's old and new values, together with the order and sector context they belong
    /// to.
    /// </summary>
    public class SectorVariance : Variance
    {
        public string Id;
        public string OrderId;
        public System.DateTime ArrivalDate;
        public string SectorId;
        public string SectorVirtualId;
        public string FlightNumber;
        public bool IsLastSector;
        public bool IsAirportChangeRequired;
    }
    
    public static class SectorVarianceExtensions
    {
        /// <summary>
        /// Linear scan returning the first variance with an exactly matching PropertyName, or null
        /// when none matches; in merged lists a later duplicate is never returned.
        /// </summary>
        public static SectorVariance GetVarianceByName (this IEnumerable<SectorVariance> sectorChanges, string name)
        {
            foreach (var s in sectorChanges)
            {
                if (s.PropertyName == name)
                    return s;
            }

            return null;
        }
    }

    public class Variance
    {
        public string PropertyName;
        public object OldValue;
        public object NewValue;
    }
}
