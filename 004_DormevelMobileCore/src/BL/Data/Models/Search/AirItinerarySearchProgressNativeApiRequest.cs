/*
 * Base request holding a cache key and a result type, which the leg-details request extends.
 */
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public class AirItinerarySearchProgressNativeApiRequest
    {
        public string CacheKey;
        public SearchResultsType SearchResultsType;
    }
}
