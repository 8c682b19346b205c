/*
 * Builds the summary entries for an exchange search by pairing each leg of the new search with the
 * leg at the same position in the old booking held in _searchModelOld. An old leg that is not
 * mutable becomes a collapsed entry. A mutable old leg becomes an exchange entry that holds the
 * old leg and is filled from the new one. A new leg with no old counterpart becomes a regular
 * multi-city entry. When IsJohnSilver holds for the new search, round trips take the multi-city
 * path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm.Multicity;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.EventsHub;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm
{
    /// <summary>
    /// Only the three leg builders are overridden, so the base ConvertSearchModelToFlights still
    /// picks which one runs from the new search's trip type.
    /// </summary>
    public sealed class ExchangeItemsFactory : SummaryItemsFactory
    {
        /// <summary>
        /// The booking being exchanged; the builders read it on every enumeration and never change
        /// it.
        /// </summary>
        private readonly SearchModel _searchModelOld;

        public ExchangeItemsFactory(IEventAggregator eventHub, ISearchItemDataFormatter formatter, SearchModel searchModelOld)
            : base(eventHub, formatter)
        {
            _searchModelOld = searchModelOld;
        }

        protected override IEnumerable<FlightSearchItemViewModel> GetOneWayItem(SearchModel searchModel)
        {
            // The old booking, not the new search, decides mutability; an old booking with no legs
            // makes this null and no entries are produced.
            LegSearchModel legSearchModel = _searchModelOld.Flights.Legs.FirstOrDefault();
            if (legSearchModel is null)
            {
                yield break;
            }
            if (!legSearchModel.IsMutable)
            {
                yield return GetCollapsedItem(legSearchModel, 1);
                yield break;
            }
            // The old leg goes to the constructor and the new leg to InitItem; if the new search
            // has no legs, FirstOrDefault passes null to InitItem.
            OneWayExchangeSearchItem item = new OneWayExchangeSearchItem(EventHub, 1, legSearchModel);
            item.InitItem(searchModel.Flights.Legs.FirstOrDefault(), Formatter);
            yield return item;
        }

        protected override IEnumerable<FlightSearchItemViewModel> GetRoundTripItem(SearchModel searchModel)
        {
            // Unlike the base builder, an old booking with no legs gives no entries even when the
            // new search has legs.
            if (_searchModelOld.Flights.Legs.Count is 0)
            {
                return Array.Empty<FlightSearchItemViewModel>();
            }
            if (DisplayRtAsMc(searchModel))
            {
                return GetMultiCityItem(searchModel);
            }
            // Both round-trip legs are passed as whole lists, the old ones to the constructor and
            // the new ones to InitItem, giving a single entry numbered 1.
            RoundTripExchangeFlightSearchItem roundTripExchangeFlightSearchItem = new(EventHub, 1, _searchModelOld.Flights.Legs);
            roundTripExchangeFlightSearchItem.InitItem(searchModel.Flights.Legs, Formatter);
            return new FlightSearchItemViewModel[]{roundTripExchangeFlightSearchItem};
        }
        
        protected override IEnumerable<FlightSearchItemViewModel> GetMultiCityItem(SearchModel searchModel)
        {
            // The count comes from the new search. For example, an old round trip with 2 legs and
            // a new multi-city search with 3 legs gives i=0 paired with old leg 0, i=1 with null,
            // and i=2 with null because the old list ends. The last two become regular entries.
            for (int i = 0; i < searchModel.Flights.Legs.Count; i++)
            {
                LegSearchModel oldLeg = GetOldLegForMcMode(i, searchModel);
                // The immutability check comes first, so a locked old leg is always collapsed
                // whatever the new leg holds.
                if (oldLeg != null && !oldLeg.IsMutable)
                {
                    yield return GetCollapsedItem(oldLeg, i + 1);
                    continue;
                }

                if (oldLeg is null)
                {
                    yield return CraftRegularMcItem(searchModel.Flights.Legs, i);
                    continue;
                }

                yield return CraftMcExchangeItem(searchModel.Flights.Legs, i, oldLeg);
            }
        }

        private FlightSearchItemViewModel GetCollapsedItem(LegSearchModel legSearchModel, int index)
        {
            CollapsedExchangeFlightSearchItem item = new(EventHub, index);
            item.InitItem(legSearchModel, Formatter);
            return item;
        }

        private bool DisplayRtAsMc(SearchModel searchModel)
        {
            return searchModel.IsJohnSilver();
        }

        private MultiCityExchangeSearchItem CraftMcExchangeItem(List<LegSearchModel> legSearchModels, int i, LegSearchModel oldLeg)
        {
            int index = i + 1;
            // Removal is offered only on the last entry. With 3 new legs, only i=2 gives index 3,
            // and then only if the old leg's date, origin and destination are all mutable.
            bool canRemoveLeg = CanRemoveLeg(oldLeg) && legSearchModels.Count == index;
            MultiCityExchangeSearchItem item = new(EventHub, index, oldLeg, canRemoveLeg);
            item.InitItem(legSearchModels[i], Formatter);
            return item;
        }
        
        private MultiCitySearchItem CraftRegularMcItem(List<LegSearchModel> legSearchModels, int i)
        {
            MultiCityExchangeRegularItem item = new(EventHub, i + 1);
            item.InitItem(legSearchModels[i], Formatter);
            return item;
        }

        private bool CanRemoveLeg(LegSearchModel leg)
        {
            return leg is not null && leg.IsDateMutable && leg.IsOriginMutable && leg.IsDestinationMutable;
        }

        private LegSearchModel GetOldLegForMcMode(int legIndex, SearchModel searchModel)
        {
            //no old leg at index 1 when the old trip is RT and the current one is MC
            bool dontTakeLegFromIndex= legIndex is 1 && _searchModelOld.Flights.TripType is TripType.RoundTrip && searchModel.Flights.TripType is TripType.MultiCity;
            // ElementAtOrDefault returns null past the end of the old legs, which sends that
            // position to a regular entry.
            return dontTakeLegFromIndex ? null : _searchModelOld.Flights.Legs.ElementAtOrDefault(legIndex);
        }
    }
}
