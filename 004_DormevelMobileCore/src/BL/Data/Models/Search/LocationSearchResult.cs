
/*
 * Result of a location search: suggestion arrays for locations and past searches, with flags for
 * recent and past entries and for finding no match.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public sealed class LocationSearchResult
	{
		public ISearchSuggestion[] Locations { get; set; }

		public bool HasRecentLocations { get; set; }

		public ISearchSuggestion[] PastSearches { get; set; }

		public bool HasPastSearches { get; set; }

		public bool IsNoMatchingSuggestions { get; set; }

		public override string ToString()
		{
			return $"IsNoMatchingSuggestions: {IsNoMatchingSuggestions}, Locations: {Locations?.Length}, PastSearches: {PastSearches?.Length}, HasPastSearches: {HasPastSearches}, HasRecentLocations: {HasRecentLocations}";
		}
    }
}
