/*
 * Value type pairing a cache key with a cached light search response; as a struct, it is copied on
 * assignment.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;

namespace Dormevel.Mobile.Core.BL.Data.Managers.SearchResults
{
    internal struct AirSearchStartedToken
    {
        public string CacheKey { get; set; }
        public AirItineraryCachedSearchNativeApiResponse CachedLightSearchResult { get; set; }
    }
}
