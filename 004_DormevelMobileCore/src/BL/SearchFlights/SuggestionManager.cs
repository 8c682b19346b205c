/*
 * Builds the content of the location suggestion panel for the origin and destination fields of
 * flight search, and records which locations the user picked. Each GetSearchSuggestions call
 * cancels the previous one through a shared CancellationTokenSource and waits briefly to let
 * typing settle. It then branches on term length. Terms under two characters get past searches,
 * plus recent locations when the term is empty, from local repositories. Longer terms get location
 * suggestions from a local cache keyed by term or, failing that, from the search service, whose
 * tree result is cached and flattened. Cancellation surfaces as a DormevelException thrown at
 * check points.
 */
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.CommonComponents.ListItems;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.BL.SearchFlights
{
    public sealed class SuggestionManager : BaseManager, ISuggestionManager
    {
        /// <summary>
        /// Shared zero-length array used instead of null, so callers can read Length without null
        /// checks.
        /// </summary>
        private static readonly ISearchSuggestion[] EmptySuggestions = Array.Empty<ISearchSuggestion>();

        /// <summary>
        /// Max depth of suggestions from API - Country-Region-City-Airport
        /// </summary>
        const int MaxLocationChildDepth = 3;

        protected override string Caller => nameof(SuggestionManager);

        readonly IRecentLocationRepository _recentLocationRepository;
        readonly IAirPastSearchRepository _pastSearchRepository;
        readonly IRepository<LocationSuggestionEntity> _locationSuggestionRepository;
        readonly ISearchService _searchService;
        readonly IConnectionCheckUtil _connectionHelper;

        /// <summary>
        /// Debounce delays in milliseconds, used before a short (under two characters) or longer
        /// term is searched; SetZeroWaitTime sets both to zero.
        /// </summary>
        private int _shortTermWaitMs = 200;
        private int _longTermWaitMs = 300;

        /// <summary>
        /// Replaced on every GetSearchSuggestions call after the previous instance is cancelled, so
        /// an earlier request still running fails at its next ThrowIfCanceled check.
        /// </summary>
        CancellationTokenSource _tokenSource = new CancellationTokenSource();

        public SuggestionManager(IRecentLocationRepository recentLocationRepository,
            IAirPastSearchRepository pastSearchRepository,
            IRepository<LocationSuggestionEntity> locationSuggestionRepository,
            ISearchService searchService,
            IConnectionCheckUtil connectionHelper,
            IEventAggregator eventAggregator,
            ILogger logger) : base(eventAggregator, logger)
        {
            _recentLocationRepository = recentLocationRepository;
            _pastSearchRepository = pastSearchRepository;
            _locationSuggestionRepository = locationSuggestionRepository;
            _searchService = searchService;
            _connectionHelper = connectionHelper;
        }

        /// <summary>
        /// Passes false because the opposite key of an origin field belongs to the destination,
        /// which selects the destination-based past-search query.
        /// </summary>
        public Task<LocationSearchResult> GetOriginSuggestions(SuggestionArguments args)
        {
            return GetSearchSuggestions(args, false);
        }

        /// <summary>
        /// Passes true because the opposite key here is the origin, so past searches are looked up
        /// by origin location.
        /// </summary>
        public Task<LocationSearchResult> GetDestinationSuggestions(SuggestionArguments args)
        {
            return GetSearchSuggestions(args, true);
        }

        /// <summary>
        /// Only GeoLocationModel suggestions are recorded and anything else is ignored. The
        /// repository work runs on a thread-pool thread, and any exception is logged, not rethrown
        /// to the caller.
        /// </summary>
        public async Task LocationSuggestionSelected(ISearchSuggestion searchSuggestion)
        {
            if (searchSuggestion is GeoLocationModel location)
            {
                await Task.Run(() =>
                {
                    try
                    {
                        var recentLocationEntity = _recentLocationRepository.GetEntity(location.LocationKey);
                        if (recentLocationEntity == null)
                        {
                            // A location seen for the first time is stored with its serialized
                            // model. The table is then trimmed by DeleteUntilLimit(3), and
                            // GetRecentLocations reads it back through GetTopRecentLocations(3).
                            _recentLocationRepository.Insert(new RecentLocationEntity
                            {
                                LocationKey = location.LocationKey,
                                Location = BaseEntity.Serialize(location),
                                DatePostedUtc = DateTime.UtcNow
                            });

                            _recentLocationRepository.DeleteUntilLimit(3);
                        }
                        else
                        {
                            // A repeat selection only refreshes its timestamp instead of adding a
                            // duplicate row.
                            _recentLocationRepository.UpdateDatePosted(location.LocationKey, DateTime.UtcNow);
                        }
                    }
                    catch (Exception exc)
                    {
                        Logger.Error(Caller, exc.Message, exc);
                    }
                });
            }
        }

        /// <summary>
        /// Main entry point to retreive content of suggestion panel.
        /// Could be different suggestions for origin and destination airport. 
        /// </summary>
        private async Task<LocationSearchResult> GetSearchSuggestions(SuggestionArguments args, bool isOriginLocationKey)
        {
            // Null or empty terms become string.Empty and all others are trimmed; this writes back
            // into the caller's args object.
            args.SearchTerm = string.IsNullOrEmpty(args.SearchTerm) ? string.Empty : args.SearchTerm.Trim();

            // Cancel, dispose and replace happen in this order so that a request still in flight
            // sees cancellation on its old token while this call gets a fresh one.
            _tokenSource.Cancel();
            _tokenSource.Dispose();
            _tokenSource = new CancellationTokenSource();
            _tokenSource.CancelAfter(TimeSpan.FromSeconds(10)); // to resolve possible deadlocks

            var token = _tokenSource.Token;
            // Example: "L" has length 1, so it waits 200 ms and takes the short path, while "Lo"
            // waits 300 ms and takes the long path. The delay itself is not tied to the token, so
            // cancellation is noticed only at the later checks.
            var shortSearchTerm = args.SearchTerm.Length < 2;
            await Task.Delay(shortSearchTerm ? _shortTermWaitMs : _longTermWaitMs).ConfigureAwait(false); // wait a bit searching (for intermediate typing)

            if (shortSearchTerm)
            {
                return await GetSuggestionsForShortSearchTerm(args, isOriginLocationKey, token);
            }
            return await GetSuggestionsForLongSearchTerm(args, isOriginLocationKey, token);
        }

        /// <summary>
        /// Retreives suggestions for 2-or-more search term (pre-start of search).
        /// </summary>
        private async Task<LocationSearchResult> GetSuggestionsForLongSearchTerm(SuggestionArguments args, bool isOriginLocationKey, CancellationToken token)
        {
            // A null or empty list here means neither the cache nor the service yielded any
            // location.
            var apiSuggestions = await GetLocationSuggestions(token, args.SearchTerm).ConfigureAwait(false);

            var result = new LocationSearchResult
            {
                HasPastSearches = false,
            };

            if (apiSuggestions == null || apiSuggestions.Count == 0) // no suggestions found
            {
                // With no matches, the panel falls back to past searches, except for multi-city
                // trips and date changes, where it shows nothing; IsNoMatchingSuggestions is set
                // either way.
                if (args.TripType != TripType.MultiCity && args.FlowType != FlowType.ChangeDates)
                {
                    // se we'll show at least past searches again
                    var pastSearchesSuggestions = await RetreivePastSearchesSuggestions(token, args.OppositeLocationKey, isOriginLocationKey)
                                                                                .ConfigureAwait(false);
                    result.PastSearches = pastSearchesSuggestions?.ToArray() ?? EmptySuggestions;
                    result.HasPastSearches = result.PastSearches.Length != 0;
                }
                else
                {
                    result.HasPastSearches = false;
                    result.PastSearches = EmptySuggestions;
                }
                result.Locations = EmptySuggestions;
                result.IsNoMatchingSuggestions = true;
            }
            else // suggestions found
            {
                result.Locations = apiSuggestions.ToArray();
                result.PastSearches = EmptySuggestions; // do not show past searches when we have suggestions
            }

            // If a newer request started while this one was loading, its token is cancelled and
            // this result is dropped by the thrown exception instead of being returned.
            ThrowIfCanceled(token);

            return result;
        }

        /// <summary>
        /// Gets recent locations (if search term is empty and suitable for recipient location)
        /// </summary>
        private ISearchSuggestion[] GetRecentLocations(string searchTerm, string locationKey)
        {
            // Recent locations are shown only for an empty term, so a one-character term gets none
            // even though it takes the short path.
            if (!string.IsNullOrEmpty(searchTerm)) // not empty search term - no need for locations
            {
                return EmptySuggestions;
            }

            var recentLocations = _recentLocationRepository.GetTopRecentLocations(3);

            if (recentLocations == null || recentLocations.Count == 0)
            {
                return EmptySuggestions;
            }

            // Drops the entry equal to the opposite field's key, compared case-insensitively, so
            // from three stored entries either three or two are returned.
            var geoLocations = recentLocations
                .Where(x => !string.Equals(x.LocationKey, locationKey, StringComparison.OrdinalIgnoreCase))
                .Select(x => BaseEntity.Deserialize<GeoLocationModel>(x.Location)).ToArray();

            // Depth is forced to 1 so recent entries have the same depth as the first level of a
            // flattened API tree.
            foreach (var geoLocation in geoLocations)
            {
                geoLocation.Depth = 1;
            }

            return geoLocations;
        }

        /// <summary>
        /// Method to resolve suggestions while search term is short (generally - empty)
        /// </summary>
        private async Task<LocationSearchResult> GetSuggestionsForShortSearchTerm(SuggestionArguments args, bool isOriginLocationKey,
            CancellationToken token)
        {
            var recentLocations = GetRecentLocations(args.SearchTerm, args.OppositeLocationKey);

            // Multi-city trips and date-change flows get only recent locations, and
            // HasPastSearches is left at its default of false.
            if (args.TripType == TripType.MultiCity || args.FlowType == FlowType.ChangeDates)
            {
                return new LocationSearchResult
                {
                    PastSearches = EmptySuggestions,
                    Locations = recentLocations,
                    HasRecentLocations = recentLocations.Length != 0
                };
            }

            var pastSearchesSuggestions = await RetreivePastSearchesSuggestions(token, args.OppositeLocationKey, isOriginLocationKey)
                                            .ConfigureAwait(false);

            var result = new LocationSearchResult
            {
                PastSearches = pastSearchesSuggestions?.ToArray() ?? EmptySuggestions,
                Locations = recentLocations,
                HasRecentLocations = recentLocations.Length != 0
            };
            result.HasPastSearches = result.PastSearches.Length != 0;
            return result;
        }

        /// <summary>
        /// Retrieve past searches from DB
        /// </summary>
        private Task<List<ISearchSuggestion>> RetreivePastSearchesSuggestions(CancellationToken token, string locationKey, bool isOrigingKey)
        {
            // Runs the repository query on a thread-pool thread and checks cancellation only
            // before it starts.
            return Task.Run(() =>
            {
                ThrowIfCanceled(token);

                if (isOrigingKey)
                {
                    // needed origin location searches - show by the current destination location
                    return _pastSearchRepository
                        .GetSuggestionsByOriginLocation(locationKey, 100, true)
                        .Select(p => (ISearchSuggestion)p)
                        .ToList();
                }

                // needed destination location searches - show by the current origin location
                return _pastSearchRepository
                    .GetSuggestionsByDestination(locationKey, 100, true)
                    .Select(p => (ISearchSuggestion)p)
                    .ToList();
            });
        }

        /// <summary>
        /// Retreive location suggestions from DB or API
        /// </summary>
        private Task<List<ISearchSuggestion>> GetLocationSuggestions(CancellationToken token, string searchTerm)
        {
            // The lambda returns a Task, so Task.Run unwraps it and the caller awaits the inner
            // list directly; cached results are wrapped with Task.FromResult to fit that shape.
            return Task.Run(() =>
            {
                ThrowIfCanceled(token);

                var cachedSuggestions = GetCachedSuggestions(searchTerm);
                // A cache entry that expands to nothing is treated like a miss, and the service is
                // queried instead.
                if (cachedSuggestions != null && cachedSuggestions.Count > 0)
                {
                    return Task.FromResult(cachedSuggestions);
                }

                return GetApiSuggestions(token, searchTerm);
            });
        }

        /// <summary>
        /// Retreive location suggestions from DB
        /// </summary>
        private List<ISearchSuggestion> GetCachedSuggestions(string searchTerm)
        {
            // Terms match case-insensitively, so "lon" and "LON" share one cache entry;
            // SaveApiSuggestions uses the same comparison when writing.
            var savedSearch = _locationSuggestionRepository.FirstOrDefault(s => s.Term.Equals(searchTerm, StringComparison.OrdinalIgnoreCase));
            if (savedSearch != null)
            {
                var suggestions = BaseEntity.Deserialize<GeoLocationSearchNode[]>(savedSearch.Suggestions);
                return ExpandSearchNode(suggestions, searchTerm);
            }
            return null;
        }

        /// <summary>
        /// Retreive location suggestions from API
        /// </summary>
        private async Task<List<ISearchSuggestion>> GetApiSuggestions(CancellationToken token, string searchTerm)
        {
            ThrowIfCanceled(token);

            // if there no internet connection
            var isApiReachable = await _connectionHelper.CheckIsApiReachableWithAlarm(LoaderOption.WithoutLoader);
            // An unreachable API becomes a DormevelException, which propagates out through
            // GetLocationSuggestions to the caller of the suggestion request.
            if (!isApiReachable)
            {
                throw new DormevelException(AppStrings.Error_App_Api_IsNotReachable);
            }

            var suggestions = await _searchService.GetLocationsSuggestions(searchTerm, RequestPriority.UserInitiated)
                                                                                    .ConfigureAwait(false);
            if (suggestions != null && suggestions.Length > 0)
            {
                // Only non-empty results are cached. The returned save task is not awaited, so the
                // flattened list is returned while the write continues in the background.
                SaveApiSuggestions(suggestions, searchTerm);
            }
            return ExpandSearchNode(suggestions, searchTerm);
        }

        /// <summary>
        /// Parse a tree of suggestions and creates a flatten list over it
        /// </summary>
        private List<ISearchSuggestion> ExpandSearchNode(GeoLocationSearchNode[] nodes, string searchTerm, int depth = 0, List<ISearchSuggestion> locations = null)
        {
            // Example trace: the first call has depth 0 and tags root nodes Depth 1, their
            // children 2, then 3 and 4. A call entering with depth 4 exceeds MaxLocationChildDepth
            // and stops, so at most four levels are flattened.
            if (depth > MaxLocationChildDepth)
            {
                return null;
            }

            // Null at the top level means no suggestions. In recursive calls the return value is
            // ignored, since results go into the shared locations list.
            if (nodes == null || nodes.Length == 0)
            {
                return null;
            }

            depth++;

            locations = locations ?? new List<ISearchSuggestion>();

            // Pre-order walk: each location is added before its children, and a node without a
            // location still has its children expanded.
            foreach (var node in nodes)
            {
                if (node.Location != null)
                {
                    // These writes change the node objects themselves, so the nodes carry the term
                    // and depth they were last expanded with.
                    node.Location.SearchTerm = searchTerm;
                    node.Location.Depth = depth;
                    locations.Add(node.Location);
                }

                ExpandSearchNode(node.Children, searchTerm, depth, locations);
            }

            return locations;
        }

        /// <summary>
        /// Save suggetions got from API to DB to use later
        /// </summary>
        private Task SaveApiSuggestions(GeoLocationSearchNode[] nodes, string searchTerm)
        {
            return Task.Run(() =>
            {
                try
                {
                    // Updates the existing row for the term instead of inserting a second one.
                    // Failures are logged and swallowed, leaving the already returned suggestions
                    // unaffected.
                    var savedSearch = _locationSuggestionRepository.FirstOrDefault(ls => ls.Term.Equals(searchTerm, StringComparison.OrdinalIgnoreCase));
                    if(savedSearch == null)
                    {
                        _locationSuggestionRepository.Insert(new LocationSuggestionEntity
                        {
                            Term = searchTerm,
                            DatePostedUtc = DateTime.UtcNow,
                            Suggestions = BaseEntity.Serialize(nodes)
                        });
                    }
                    else
                    {
                        savedSearch.Suggestions = BaseEntity.Serialize(nodes);
                        savedSearch.DatePostedUtc = DateTime.UtcNow;
                        _locationSuggestionRepository.Update(savedSearch);
                    }
                }
                catch (Exception exc)
                {
                    Logger.Error(Caller, exc.Message, exc);
                }
            });
        }

        /// <summary>
        /// Check if the search has been canceled
        /// </summary>
        private void ThrowIfCanceled(CancellationToken token)
        {
            if (token.IsCancellationRequested)
            {
                // Cancellation is reported as a DormevelException with a fixed message, not as
                // OperationCanceledException, so code that catches only the latter will not see
                // it.
                throw new DormevelException("Previous request was canceled by new one");
            }
        }

        /// <summary>
        /// Removes the debounce delay so GetSearchSuggestions proceeds immediately; it affects
        /// every later call on this instance.
        /// </summary>
        internal void SetZeroWaitTime()
        {
            _shortTermWaitMs = 0;
            _longTermWaitMs = 0;
        }
    }
}
