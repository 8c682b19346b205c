/*
 * Keeps the airline and city names that search results refer to and fetches only the ones not
 * already held. LoadAirlineNames collects the distinct fare owner ids from a result's itinerary
 * legs, requests the ones missing from AirlineNames and appends the answer. GetCityLocations looks
 * in the in-memory CityNames first, then in the local city repository, and last asks the search
 * service, storing new cities in both the repository and CityNames. Both arrays grow only through
 * Merge, so later calls reuse earlier lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.BL.Data.Managers.SearchResults
{
    public sealed class AuxiliarySearchResultDataManager : BaseManager, IAuxiliarySearchResultDataManager
    {
        private readonly ISearchService _searchService;
        private readonly IRepository<LocationCityEntity> _cityRepository;

        protected override string Caller => "AuxiliarySearchResultDataManager";

        public AirlineNameNativeApiModel[] AirlineNames { get; private set; }

        public ICityLocation[] CityNames { get; private set; }

        public AuxiliarySearchResultDataManager(ISearchService searchService,
            IRepository<LocationCityEntity> cityRepository)
        {
            _searchService = searchService;
            _cityRepository = cityRepository;
        }

        public async Task LoadAirlineNames(AirItinerarySearchResultNativeApiModel result)
        {
            var resultAirlineIds = GetAirlineIds(result);
            // A result with no itineraries leaves AirlineNames untouched.
            if (resultAirlineIds == null)
            {
                return;
            }

            // Only ids not already in AirlineNames are requested. On the first call AirlineNames
            // is null and GetAirlineIds gives an empty set, so every id is asked for.
            var airlineIdsToReceive = resultAirlineIds
                .Except(GetAirlineIds(AirlineNames)).ToArray();

            AirlineNameNativeApiResponse response = null;
            response = await _searchService.GetAirlineNames(airlineIdsToReceive, RequestPriority.UserInitiated)
                .ConfigureAwait(false);
            if (response.AirlineNames != null)
            {
                AirlineNames = Merge(AirlineNames, response.AirlineNames);
            }
        }

        public async Task<ICityLocation[]> GetCityLocations(string[] requestedIds)
        {
            if (requestedIds == null || requestedIds.Length == 0)
            {
                return Array.Empty<LocationCityNameNativeApiModel>();
            }

            // With nothing cached yet, the repository result becomes the whole cache. If it covers
            // every requested id it is returned directly; otherwise the steps below fill the gap.
            if (CityNames == null || CityNames.Length == 0)
            {
                CityNames = _cityRepository.Where(cl => requestedIds.Contains(cl.LocationId)).ToArray();
                if (CityNames.Length == requestedIds.Length)
                {
                    return CityNames;
                }
            }
            else
            {
                // When a cache exists, only the ids missing from it are looked up in the
                // repository, and any that are found are appended.
                var absent = requestedIds.Except(CityNames.Select(el => el.LocationId));
                if (absent.Any())
                {
                    var entities = _cityRepository.Where(cl => absent.Contains(cl.LocationId));
                    if (entities.Any())
                    {
                        CityNames = Merge(CityNames, entities);
                    }
                }
            }

            // Example: for ids {A, B, C} with A and B now cached, the join gives two matches. Only
            // C is sent to the service, and the answer is A and B plus the mapped C.
            var available = GetAvailableLocations(requestedIds);
            if (requestedIds.Length == available.Count())
            {
                return available.ToArray();
            }
            var idsToFetch = requestedIds.Except(available.Select(el => el.LocationId)).ToArray();

            var response = await _searchService.GetCityNames(idsToFetch, RequestPriority.UserInitiated).ConfigureAwait(false);

            // Service models are copied into repository entities so they can be stored and found
            // later by the repository lookups above.
            var newEntities = response.GeoLocations.Select(dto => Map<LocationCityNameNativeApiModel, LocationCityEntity>(dto)).ToArray();
            _cityRepository.Insert(newEntities);

            CityNames = Merge(CityNames, newEntities);
            return Merge(available, newEntities);
        }

        /// <summary>
        /// Only the first argument may be null. The result is a new array with the first
        /// collection's items placed before the second's.
        /// </summary>
        private static T[] Merge<T>(IEnumerable<T> nullableCollection, IEnumerable<T> nonNullCollection)
        {
            if (nullableCollection == null)
            {
                return nonNullCollection.ToArray();
            }
            return nullableCollection.Concat(nonNullCollection).ToArray();
        }

        private IEnumerable<string> GetAirlineIds(AirItinerarySearchResultNativeApiModel result)
        {
            if (result?.Itineraries == null)
            {
                return null;
            }
            return result.Itineraries
                .SelectMany(x => x.Legs)
                .Select(x => x.FareOwnerId)
                .Distinct()
                .ToArray();
        }

        private IEnumerable<string> GetAirlineIds(IEnumerable<AirlineNameNativeApiModel> models)
        {
            if (models == null)
            {
                return Array.Empty<string>();
            }
            return models.Select(m => m.AirlineId);
        }

        private IEnumerable<ICityLocation> GetAvailableLocations(string[] ids)
        {
            // Joins on LocationId to keep the cached cities for the requested ids, and returns
            // null when nothing is cached.
            return CityNames?.Join(ids,
                cm => cm.LocationId,
                id => id,
                (cm, id) => cm);
        }

        /// <summary>
        /// Copies the four shared ICityLocation properties into a new instance of the target type.
        /// </summary>
        private To Map<From, To>(From from)
            where From : ICityLocation
            where To : ICityLocation, new()
        {
            var result = new To();
            result.CityName = from.CityName;
            result.LocationId = from.LocationId;
            result.MetroName = from.MetroName;
            result.TimeOffsetHours = from.TimeOffsetHours;
            return result;
        }
    }
}
