/*
 * Base for itinerary managers. It holds the auxiliary search-result data manager they share and a
 * helper that gathers every location id an itinerary list mentions, returned as the string array
 * that the auxiliary manager's GetCityLocations takes.
 */
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.BL.Data.Managers.SearchResults
{
    public abstract class BaseItineraryManager : BaseManager
    {
        protected readonly IAuxiliarySearchResultDataManager _additionalDataManager;

        public BaseItineraryManager(IAuxiliarySearchResultDataManager auxiliaryDataManager,
            IEventAggregator eventAggregator,
            ILogger logger)
            : base(eventAggregator, logger)
        {
            _additionalDataManager = auxiliaryDataManager;
        }

        /// <summary>
        /// Collects departure, arrival and stop endpoint ids from every leg of every leg list. The
        /// HashSet drops repeats, so two legs sharing a city yield that id once. It returns null
        /// for a null input, and legs without stops add only their own two ids.
        /// </summary>
        protected string[] GetCityNameIds(IList<IList<AirFlightLegHeaderNativeApiModel>> legsDto)
        {
            if (legsDto == null)
            {
                return null;
            }

            HashSet<string> set = new HashSet<string>();
            var allLegs = legsDto.SelectMany(legs => legs, (legs, leg) => leg);
            foreach (var leg in allLegs)
            {
                set.Add(leg.DepartureLocationId);
                set.Add(leg.ArrivalLocationId);

                if (leg.Stops != null)
                {
                    foreach (var stop in leg.Stops)
                    {
                        set.Add(stop.StartStopLocationId);
                        set.Add(stop.EndStopLocationId);
                    }
                }
            }
            return set.ToArray();
        }
    }
}
