/*
 * Turns a SearchModel into summary view-model entries, choosing a builder from the trip type. A
 * null model or an unlisted trip type gives an empty result. The three protected builders are
 * virtual so derived factories can replace them. They are iterators, so entries are only created
 * when the result is enumerated, and each enumeration creates new ones.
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
    public class SummaryItemsFactory : ISummaryItemsFactory
    {
        protected readonly IEventAggregator EventHub;
        protected readonly ISearchItemDataFormatter Formatter;
    

        public SummaryItemsFactory(IEventAggregator eventHub, ISearchItemDataFormatter formatter)
        {
            Formatter = formatter;
            EventHub = eventHub;
        }

        public IEnumerable<FlightSearchItemViewModel> ConvertSearchModelToFlights(SearchModel searchModel)
        {
            if (searchModel == null)
            {
                return Array.Empty<FlightSearchItemViewModel>();
            }
            return searchModel.Flights.TripType switch
            {
                TripType.OneWay => GetOneWayItem(searchModel),
                TripType.RoundTrip => GetRoundTripItem(searchModel),
                TripType.MultiCity => GetMultiCityItem(searchModel),
                _ => Array.Empty<FlightSearchItemViewModel>()
            };
        }

        /// <summary>
        /// Gives one entry numbered 1; a search with no legs passes null to InitItem.
        /// </summary>
        protected virtual IEnumerable<FlightSearchItemViewModel> GetOneWayItem(SearchModel searchModel)
        {
            OneWaySearchItem item = new OneWaySearchItem(EventHub, 1);
            item.InitItem(searchModel.Flights.Legs.FirstOrDefault(), Formatter);
            yield return item;
        }

        /// <summary>
        /// Gives a single entry that receives the whole leg list rather than one entry per leg.
        /// </summary>
        protected virtual IEnumerable<FlightSearchItemViewModel> GetRoundTripItem(SearchModel searchModel)
        {
            RoundTripSearchItem item = new RoundTripSearchItem(EventHub, 1);
            item.InitItem(searchModel.Flights.Legs, Formatter);
            yield return item;
        }

        protected virtual IEnumerable<FlightSearchItemViewModel> GetMultiCityItem(SearchModel searchModel)
        {
            // Gives one entry per leg, numbered from 1; for example, three legs give entries 1, 2
            // and 3, and no legs give none.
            for (int i = 0; i < searchModel.Flights.Legs.Count; i++)
            {
                MultiCitySearchItem item = new MultiCitySearchItem(EventHub, i + 1);
                item.InitItem(searchModel.Flights.Legs[i], Formatter);
                yield return item;
            }
        }
    }
}
