/*
 * Tracks alternative-date state for flight search results: it finds the alternative-date
 * itinerary, builds the change-dates button, loads extra trips for nearby dates in the background,
 * and builds a price calendar of seven-day weeks around each leg's target date, reporting results
 * through EventHub. Trip loading and calendar pricing share `_loadingTask`, so a calendar request
 * awaits a load already in flight instead of starting a second one. Priced weeks go into
 * CachedWeeks under a key of the dates chosen for earlier legs, and GetWeek reads that cache once
 * `_calendarPricesCalculated` is set. SetSearchResultsType should run before loading, because
 * `_resultsType` chooses between per-leg and package results. ResetAll clears all per-search state
 * except the results type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchFlights;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.AlternativeDates;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Multiculture;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Mappers;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Utilities.Extensions;
using Dormevel.Mobile.Core.BL.Data.Enums;

namespace Dormevel.Mobile.Core.BL.Data.Managers.SearchResults
{
    public sealed class AlternativeDatesManager : BaseManager, IAlternativeDatesManager
    {
        /// <summary>
        /// Set by DefineAlternativeItnyState when newly chosen dates differ from TargetDates; while
        /// true, DefineAlternativeDatesSwitcher shows the plain selected-dates button.
        /// </summary>
        private bool _nonFlexTargetDatesChanged;
        /// <summary>
        /// Trip load started by LoadAlternativeDatesIfNeeded; CalculateCalendarPrices awaits it if
        /// present and nulls it afterwards, and a failed load also nulls it so the calendar starts
        /// a fresh load.
        /// </summary>
        private Task _loadingTask;
        /// <summary>
        /// Three days either side of the target, so each generated week has 7 days.
        /// </summary>
        private const int DefaultDaysOffset = 3;
        /// <summary>
        /// Relative band used by DefinePriceType: days within 5% of the week's cheapest price count
        /// as Min, days within 5% of the most expensive as Max.
        /// </summary>
        private static readonly decimal DefaultPriceOffset = 0.05m;
        /// <summary>
        /// Makes GetAltItny search only once per search; a null result is remembered as well.
        /// </summary>
        private bool _altItnyRetrievedOnce;
        private BaseItineraryViewModel _alternativeItny;
        /// <summary>
        /// Built once and reused by GetAlertingDatesButton until ResetAll.
        /// </summary>
        private ChangeAlternativeDatesButtonViewModel _cachedAlertingButton;
        private SearchDates _targetDates;
        private SearchDates _selectedDates;
        private AlternativeDatesWeekCache _cachedWeeks;
        /// <summary>
        /// Once true, GetWeek returns cached priced weeks instead of generating blank ones.
        /// </summary>
        private bool _calendarPricesCalculated;
        /// <summary>
        /// Set after a successful trip load so ShouldLoadAlternativeDates stops further loads.
        /// </summary>
        private bool _altDatesTripsLoaded;
        private SearchResultsType _resultsType;

        private readonly ISearchWizard _searchWizard;
        private readonly ISearchService _searchService;
        private readonly ISearchResultsFiltersManager _filtersManager;

        protected override string Caller => "AlternativeDatesManager";

        /// <summary>
        /// Lazily read from the search wizard; ResetAll nulls it so the next access reads the
        /// wizard again.
        /// </summary>
        public SearchDates TargetDates => _targetDates ?? (_targetDates = GetDatesFromSearchWizard());

        private AlternativeDatesWeekCache CachedWeeks => _cachedWeeks ?? (_cachedWeeks = new AlternativeDatesWeekCache());

        private SearchModel SearchModel => _searchWizard.GetSearchModel();

        public AlternativeDatesManager(ISearchResultsFiltersManager filtersManager,
            ISearchWizard searchWizard, ISearchService searchService, IEventAggregator eventAggregator,
            ILogger logger)
            : base(eventAggregator, logger)
        {
            _filtersManager = filtersManager;
            _searchWizard = searchWizard;
            _searchService = searchService;
        }

        /// <summary>
        /// Returns the manager to a fresh-search state; `_resultsType` is kept.
        /// </summary>
        public void ResetAll()
        {
            _nonFlexTargetDatesChanged = false;
            _loadingTask = null;
            _altItnyRetrievedOnce = false;
            _alternativeItny = null;
            _cachedAlertingButton = null;
            _targetDates = null;
            _selectedDates = null;
            _calendarPricesCalculated = false;
            _altDatesTripsLoaded = false;
            CachedWeeks.Clear();
        }

        public void SetSearchResultsType(SearchResultsType resultsType) => _resultsType = resultsType;

        /// <summary>
        /// A flexible search with itineraries and preselected dates starts from the server's
        /// preselected dates; any other case uses the wizard's leg dates. The result is also stored
        /// as the current selection.
        /// </summary>
        public SearchDates InitSearchDates(AirItinerarySearchProgressNativeApiResponse result)
        {
            if (IsEmptyDatesOrNonFlexibleSearch(result))
            {
                _selectedDates = GetDatesFromSearchWizard();
            }
            else
            {
                _selectedDates = new SearchDates
                {
                    TripType = SearchModel.Flights.TripType,
                    DepartureDates = result.PreselectedDates.ToArray()
                };
            }

            return _selectedDates;
        }

        /// <summary>
        /// Either sets a header button on the result view model or inserts the alternative package
        /// itinerary as the first row; does nothing without the view model, the itineraries or the
        /// date-filtered list.
        /// </summary>
        public void DefineAlternativeDatesSwitcher<T>(SearchResultModel<T> resultViewModel, FullResultModel<T> fullResult)
            where T : BaseItineraryViewModel
        {
            if (resultViewModel == null)
                return;
            if (fullResult?.Itineraries == null || fullResult.FilteredByDate == null)
                return;

            // Differing counts mean the date filter removed some itineraries.
            bool filteredNonAlertingDates =
                fullResult.Itineraries.Count != fullResult.FilteredByDate.Count;
            // `&&` binds tighter than `||`: the plain button is used when the user moved off the
            // target dates, or when a flexible search hid some dates.
            if (_nonFlexTargetDatesChanged || SearchModel.IsFlexibleSearch() && filteredNonAlertingDates)
            {
                resultViewModel.ChangeDatesButton = GetNonAlertingDatesButton();
                return;
            }

            var altItny = GetAltItny(fullResult);
            if (altItny == null)
                return;

            // A package alternative shows its own button and is placed first in the list; any
            // other itinerary type gets a header button carrying the saving.
            switch (altItny)
            {
                case PackageItineraryViewModel package:
                    package.IsAlternativeDatesButtonVisible = true;
                    resultViewModel.ItineraryViewModels.Insert(0, altItny);
                    break;
                default:
                    resultViewModel.ChangeDatesButton = GetAlertingDatesButton(fullResult, altItny);
                    break;
            }
        }

        /// <summary>
        /// Memoizes the first itinerary flagged IsAlternativeDate. The cached value is cast to T on
        /// each call, so it comes back null when the cached itinerary is not of the requested type.
        /// </summary>
        private T GetAltItny<T>(FullResultModel<T> fullResult) where T : BaseItineraryViewModel
        {
            if (_altItnyRetrievedOnce)
                return _alternativeItny as T;

            _alternativeItny = fullResult.Itineraries.FirstOrDefault(itn => itn.IsAlternativeDate);
            _altItnyRetrievedOnce = true;
            return _alternativeItny as T;
        }

        private ChangeAlternativeDatesButtonViewModel GetNonAlertingDatesButton()
        {
            var nonAlertingDatesBtn = new ChangeAlternativeDatesButtonViewModel();
            nonAlertingDatesBtn.SetSelectedDatesState();
            return nonAlertingDatesBtn;
        }

        /// <summary>
        /// Saving is the cheapest non-alternative price minus the alternative's price. Example:
        /// cheapest 320 and alternative 290 give a button showing 30 in the alternative's currency;
        /// an alternative at 340 gives -20, so the plain button is cached instead.
        /// </summary>
        private ChangeAlternativeDatesButtonViewModel GetAlertingDatesButton<T>(FullResultModel<T> fullResult,
            T altItny) where T : BaseItineraryViewModel
        {
            if (_cachedAlertingButton != null)
                return _cachedAlertingButton;

            var minPrice = fullResult.Itineraries
                .Where(itn => !itn.IsAlternativeDate)
                .Min(itn => itn.PassengerPrice.AmountValue);
            var savePrice = minPrice - altItny.PassengerPrice.AmountValue;
            if (savePrice > decimal.Zero)
            {
                _cachedAlertingButton = new ChangeAlternativeDatesButtonViewModel();
                _cachedAlertingButton.SetSavePrice(new AmountModel
                {
                    AmountValue = savePrice,
                    Currency = altItny.PassengerPrice.Currency
                });
            }
            else
            {
                _cachedAlertingButton = GetNonAlertingDatesButton();
            }

            return _cachedAlertingButton;
        }

        /// <summary>
        /// Drops only calendar prices and cached weeks; selected dates, target dates and the
        /// alternative itinerary stay, so the next GetCalendar prices everything again.
        /// </summary>
        public void ClearCache()
        {
            _calendarPricesCalculated = false;
            CachedWeeks.Clear();
        }

        /// <summary>
        /// The state is compared against TargetDates before the clone is stored as the new
        /// selection.
        /// </summary>
        public void SetSearchDates(SearchDates newDates)
        {
            DefineAlternativeItnyState(newDates);
            _selectedDates = newDates.Clone();
        }

        /// <summary>
        /// Dates come from the argument, then the stored selection, then TargetDates, and are
        /// cloned so later jumps do not change the caller's object. Any failure is logged and
        /// published as a finished calendar carrying the error.
        /// </summary>
        public async Task GetCalendar(SearchResultHolder resultHolder, SearchDates selectedDates)
        {
            var calendar = new AlternativeDatesCalendar();
            try
            {
                calendar.SelectedDates = (selectedDates ?? _selectedDates ?? TargetDates).Clone();
                calendar.Weeks = new List<List<AlternativeDateViewModel>>();
                for (int legIndex = 0; legIndex < calendar.SelectedDates.DepartureDates.Length; legIndex++)
                {
                    calendar.Weeks.Add(GetWeek(calendar.SelectedDates, legIndex));
                }

                await CalculateCalendarPrices(resultHolder, calendar);
            }
            catch (Exception ex)
            {
                Logger.Error("GetCalendar", ex.Message, ex);
                PublishCalendarLoadingError(calendar, ex);
            }
        }

        /// <summary>
        /// Runs the trip load on the thread pool and stores the task so a concurrent calendar
        /// request can await it; errors are logged and not rethrown.
        /// </summary>
        public async Task LoadAlternativeDatesIfNeeded(SearchResultHolder resultHolder)
        {
            if (!ShouldLoadAlternativeDates(resultHolder))
                return;

            await Task.Run(async () =>
            {
                try
                {
                    _loadingTask = LoadAlternativeDatesTrips(resultHolder);
                    await _loadingTask.ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    Logger.Error(Caller, ex.Message, ex);
                    _loadingTask = null;
                }
            });
        }

        /// <summary>
        /// Loading happens only once, only for non-flexible searches, and only when the current
        /// results (per-leg or package, per `_resultsType`) contain an alternative-date itinerary.
        /// </summary>
        private bool ShouldLoadAlternativeDates(SearchResultHolder resultHolder)
        {
            if (_altDatesTripsLoaded || SearchModel.IsFlexibleSearch())
                return false;

            if (_resultsType == SearchResultsType.PerLeg)
            {
                return resultHolder.PerLeg.Itineraries.Any(itn => itn.IsAlternativeDate);
            }

            return resultHolder.Package.Itineraries.Any(itn => itn.IsAlternativeDate);
        }

        /// <summary>
        /// The cached alternative itinerary keeps its flag only while the chosen dates equal
        /// TargetDates; InitProperties is then called on it so it refreshes with the new flag.
        /// </summary>
        private void DefineAlternativeItnyState(SearchDates newDates)
        {
            _nonFlexTargetDatesChanged = !TargetDates.Equals(newDates);
            if (_alternativeItny != null)
            {
                _alternativeItny.IsAlternativeDate = !_nonFlexTargetDatesChanged;
                _alternativeItny.InitProperties();
            }
        }

        /// <summary>
        /// With prices cached, the calendar is finished synchronously. Otherwise a not-finished
        /// event is published first, then loading and pricing run on the thread pool and a finished
        /// event follows.
        /// </summary>
        private Task CalculateCalendarPrices(SearchResultHolder resultHolder, AlternativeDatesCalendar calendar)
        {
            if (_calendarPricesCalculated)
            {
                UpdateWeeksAndJumpToCheapestIfDisabled(calendar);
                EventHub.Publish(new AlternativeDatesCalendarDataPrepared(calendar) {LoadingFinished = true});
                return Task.CompletedTask;
            }
            
            EventHub.Publish(new AlternativeDatesCalendarDataPrepared(calendar) {LoadingFinished = false});

            return Task.Run(async () =>
            {
                try
                {
                    if (ShouldLoadAlternativeDates(resultHolder))
                    {
                        // Reuses the in-flight load if one exists, so the search service is not
                        // called twice.
                        await (_loadingTask ?? LoadAlternativeDatesTrips(resultHolder)).ConfigureAwait(false);
                    }

                    _loadingTask = null;
                    // Prices are taken from filtered itineraries, so the calendar follows the
                    // active filters.
                    var itnies = _filtersManager.FilterCollection(resultHolder.GetBaseItineraries());
                    // Only the first leg's week is passed; for multi-leg trips the recursion
                    // prices and caches the weeks of later legs.
                    CalculateCalendarPrices(itnies, calendar.Weeks[0]);
                    _calendarPricesCalculated = true;
                    // Rebuilt after the flag is set so GetWeek now returns cached priced weeks
                    // keyed by the selected earlier-leg dates.
                    calendar.Weeks = new List<List<AlternativeDateViewModel>>();
                    for (int legIndex = 0; legIndex < calendar.SelectedDates.DepartureDates.Length; legIndex++)
                    {
                        calendar.Weeks.Add(GetWeek(calendar.SelectedDates, legIndex));
                    }

                    UpdateWeeksAndJumpToCheapestIfDisabled(calendar);
                    EventHub.Publish(new AlternativeDatesCalendarDataPrepared(calendar) {LoadingFinished = true});
                }
                catch (Exception ex)
                {
                    Logger.Error("CalculateCalendarPrices", ex.Message, ex);
                    PublishCalendarLoadingError(calendar, ex);
                }
            });
        }

        private void PublishCalendarLoadingError(AlternativeDatesCalendar calendar, Exception ex)
        {
            EventHub.Publish(new AlternativeDatesCalendarDataPrepared(calendar)
                {LoadingFinished = true, Error = ex});
        }

        /// <summary>
        /// Requires a connection and a non-empty cache key from the search results manager,
        /// otherwise throws. Fetches alternative trips at background priority, maps them by results
        /// type, drops the duplicate alternative itinerary, adds them to the holder, then marks
        /// loading done and publishes AlternativeDatesLoaded.
        /// </summary>
        private async Task LoadAlternativeDatesTrips(SearchResultHolder resultHolder)
        {
            if (!ThirdPartyHelper.CheckConnection())
            {
                throw new NetworkException();
            }

            string cacheKey = App.IoCContainer.Resolve<ISearchResultsManager>().CacheKey;
            if (string.IsNullOrEmpty(cacheKey))
            {
                throw new ArgumentException("cacheKey");
            }

            var altDates = await _searchService
                .GetAirItineraryAlternativeDatesSearch(cacheKey, _resultsType, RequestPriority.Background)
                .ConfigureAwait(false);

            if (_resultsType == SearchResultsType.PerLeg)
            {
                resultHolder.Add(RemoveAltItnyDuplicate(
                    FullResultsMapper.MapTripData<PerLegItineraryViewModel>(altDates.Result, SearchModel),
                    resultHolder.PerLeg));
            }
            else
            {
                resultHolder.Add(RemoveAltItnyDuplicate(
                    FullResultsMapper.MapTripData<PackageItineraryViewModel>(altDates.Result, SearchModel),
                    resultHolder.Package));
            }

            _altDatesTripsLoaded = true;
            EventHub.Publish(new AlternativeDatesLoaded(altDates.Result));
        }

        /// <summary>
        /// Clears IsAlternativeDate on the new trips so none is taken as the alternative itinerary,
        /// then removes the trip whose Id matches the cached alternative itinerary
        /// (case-insensitive) so it is not listed twice.
        /// </summary>
        private List<T> RemoveAltItnyDuplicate<T>(List<T> altDatesItnies, FullResultModel<T> result)
            where T : BaseItineraryViewModel
        {
            if (altDatesItnies == null)
                return null;
            altDatesItnies.ForEach(itn => itn.IsAlternativeDate = false);

            // This call may be the first GetAltItny call, which sets `_alternativeItny` from the
            // current results.
            if (GetAltItny(result) == null)
                return altDatesItnies;

            var duplicate = altDatesItnies
                .FirstOrDefault(alt => alt.Id.Equals(_alternativeItny.Id, StringComparison.OrdinalIgnoreCase));
            if (duplicate != null)
            {
                altDatesItnies.Remove(duplicate);
            }

            return altDatesItnies;
        }

        /// <summary>
        /// The cache key is the selected dates of the legs before legIndex: leg 0 uses an empty
        /// array, leg 1 uses [leg 0 date]. Before prices exist, a blank week around the leg's
        /// target date is generated.
        /// </summary>
        private List<AlternativeDateViewModel> GetWeek(SearchDates selectedDates, int legIndex)
        {
            return _calendarPricesCalculated
                ? CachedWeeks.GetWeek(selectedDates.DepartureDates.SubArray(0, legIndex))
                : GenerateWeek(TargetDates.DepartureDates[legIndex], DefaultDaysOffset);
        }

        /// <summary>
        /// For each leg after the first, a selected day with no price (null or zero) is moved to
        /// the cheapest day marked Intermediate in that leg's week. Once a date moves, later legs'
        /// weeks are fetched again because their cache key includes earlier dates.
        /// </summary>
        private void UpdateWeeksAndJumpToCheapestIfDisabled(AlternativeDatesCalendar calendar)
        {
            if (!_calendarPricesCalculated)
            {
                return;
            }
            
            // One-way trips have no later legs to adjust.
            if (calendar.SelectedDates.TripType == TripType.OneWay)
                return;

            var hasChanges = false;
            // Starts at leg 1 because the first leg's week does not depend on other selected
            // dates.
            for (int i = 1; i < calendar.SelectedDates.DepartureDates.Length; i++)
            {
                if (hasChanges)
                {
                    calendar.Weeks[i] = GetWeek(calendar.SelectedDates, i);
                }

                var currentDepAlt = calendar.Weeks[i].FirstOrDefault(d =>
                    d.Date == calendar.SelectedDates.DepartureDates[i]);
                if (currentDepAlt != null &&
                    (currentDepAlt.Price == null || currentDepAlt.Price.AmountValue == decimal.Zero))
                {
                    var cheapestAlt = calendar.Weeks[i]
                        .Where(r =>
                            r.PriceKind == PriceKind.Intermediate &&
                            r.Price != null &&
                            r.Price.AmountValue > decimal.Zero)
                        .OrderBy(f => f.Price.AmountValue)
                        .FirstOrDefault();
                    if (cheapestAlt != null)
                    {
                        calendar.SelectedDates.DepartureDates[i] = cheapestAlt.Date;
                        hasChanges = true;
                    }
                }
            }
        }

        private void CalculateCalendarPrices(BaseItineraryViewModel[] itnies,
            List<AlternativeDateViewModel> firstWeek)
        {
            // Currency comes from the first itinerary and is null when there are none.
            string currency = itnies.FirstOrDefault()?.PassengerPrice.Currency;

            // The empty array is both the cache key of the first week and the starting prefix for
            // the recursion.
            var dependentDates = new DateTime[0];

            if (TargetDates.DepartureDates.Length == 1)
            {
                CalculateOneWay(itnies, firstWeek, currency);
            }
            else
            {
                foreach (var day in firstWeek)
                {
                    CalculateAndCacheWeek(day, dependentDates, 1, itnies, currency);
                }
            }

            CachedWeeks.Add(firstWeek, dependentDates);

            DefinePriceType(firstWeek, DefaultPriceOffset);
        }

        /// <summary>
        /// Each day's price is the lowest passenger price among itineraries whose first leg departs
        /// that day, or zero when none do.
        /// </summary>
        private void CalculateOneWay(BaseItineraryViewModel[] itnies, List<AlternativeDateViewModel> week,
            string currency)
        {
            foreach (var day in week)
            {
                day.Price = new PriceModel {Currency = currency};
                day.Price.AmountValue = itnies
                    .Where(itn => itn.LegsData[0].DepartureDateTime.Date == day.Date)
                    .DefaultIfEmpty()
                    .Min(amnt => amnt == null ? decimal.Zero : amnt.PassengerPrice.AmountValue);
            }
        }

        /// <summary>
        /// Recursive: dependentDates holds the chosen days of legs 0..legIndex-1, ending with
        /// dependentDay. It builds the week of leg legIndex, prices its days directly only at the
        /// last leg and otherwise through deeper recursion, then gives dependentDay the lowest
        /// positive price in the week. Example, round trip: for first-leg day D, each return day R
        /// is priced as the cheapest itinerary flying on D and R, and D takes the cheapest of
        /// those.
        /// </summary>
        private void CalculateAndCacheWeek(AlternativeDateViewModel dependentDay,
            DateTime[] prevDependentDates, int legIndex, BaseItineraryViewModel[] itnies, string currency)
        {
            // Stops the recursion past the last leg.
            if (TargetDates.DepartureDates.Length <= legIndex)
                return;

            // create new array of dependent dates from the previous
            int newArrLength = prevDependentDates.Length + 1;
            var dependentDates = new DateTime[newArrLength];
            Array.Copy(prevDependentDates, dependentDates, prevDependentDates.Length);
            dependentDates[newArrLength - 1] = dependentDay.Date;

            var week = GenerateWeek(TargetDates.DepartureDates[legIndex], DefaultDaysOffset);
            var dateOfLegs = new DateTime[dependentDates.Length + 1];
            Array.Copy(dependentDates, dateOfLegs, dependentDates.Length);
            foreach (var day in week)
            {
                dateOfLegs[dateOfLegs.Length - 1] = day.Date;
                // Prices are set directly only when every leg has a date.
                if (dateOfLegs.Length == TargetDates.DepartureDates.Length)
                {
                    day.Price = new PriceModel {Currency = currency};
                    day.Price.AmountValue = itnies
                        .Where(itn => ResultsFiltering.AllLegsDateEqual(itn.LegsData, dateOfLegs))
                        .DefaultIfEmpty()
                        .Min(amnt => amnt == null ? decimal.Zero : amnt.PassengerPrice.AmountValue);
                }

                CalculateAndCacheWeek(day, dependentDates, legIndex + 1, itnies, currency);
            }

            // Price kinds are relative to this week alone.
            DefinePriceType(week, DefaultPriceOffset);

            dependentDay.Price = new PriceModel {Currency = currency};
            dependentDay.Price.AmountValue = week
                .Where(d => d.Price.AmountValue > 0)
                .DefaultIfEmpty()
                .Min(amnt => amnt == null ? decimal.Zero : amnt.Price.AmountValue);
            // Weeks with no priced day are not cached.
            if (dependentDay.Price.AmountValue != decimal.Zero)
            {
                CachedWeeks.Add(week, dependentDates);
            }
        }
        
        /// <summary>
        /// Days at or below min plus 5% become Min, then days at or above max minus 5% become Max,
        /// the rest Intermediate. Example: min 200, max 300 give bounds 210 and 285, so 205 is Min,
        /// 290 is Max and 250 is Intermediate; when all prices equal 200 the bounds are 210 and
        /// 190, and every day is Min.
        /// </summary>
        private static void DefinePriceType(List<AlternativeDateViewModel> days, decimal priceDiff)
        {
            // Note: if all prices are equal min equal to max
            var minMax = days
                .Where(d => d.Price != null && d.Price.AmountValue > decimal.Zero)
                .Select(s => s.Price.AmountValue)
                .MinMax(decimal.MinValue, decimal.MaxValue);
            // Returns early, leaving kinds unset, when MinMax yields null.
            if (minMax == null)
                return;
            
            // - if price less or equal than cheapest
            var lowerPriceRange = minMax.Item1 + minMax.Item1 * priceDiff;
            // - if price greater or equal than most expensive
            var upperPriceRange = minMax.Item2 - minMax.Item2 * priceDiff;
            foreach (var day in days)
            {
                if (day.Price.AmountValue <= lowerPriceRange)
                {
                    day.PriceKind = PriceKind.Min;
                    continue;
                }
                
                if (day.Price.AmountValue >= upperPriceRange)
                {
                    day.PriceKind = PriceKind.Max;
                    continue;
                }

                day.PriceKind = PriceKind.Intermediate;
            }
        }

        /// <summary>
        /// With offset 3 this returns 7 unpriced days, target minus 3 through target plus 3, in
        /// ascending order.
        /// </summary>
        private List<AlternativeDateViewModel> GenerateWeek(DateTime targetDate, int offset)
        {
            var models = new List<AlternativeDateViewModel>(offset * 2 + 1);
            for (int dayOffset = -offset; dayOffset <= offset; dayOffset++)
            {
                models.Add(new AlternativeDateViewModel
                {
                    Date = targetDate.AddDays(dayOffset)
                });
            }

            return models;
        }

        /// <summary>
        /// True when there are no itineraries, the search is not flexible, or the server sent no
        /// preselected dates.
        /// </summary>
        private bool IsEmptyDatesOrNonFlexibleSearch(AirItinerarySearchProgressNativeApiResponse result)
        {
            return result.Result?.Itineraries == null ||
                   result.Result.Itineraries.Length == 0 ||
                   !SearchModel.IsFlexibleSearch() ||
                   result.PreselectedDates == null ||
                   result.PreselectedDates.Count == 0;
        }

        /// <summary>
        /// Builds a new SearchDates with one departure date per wizard leg, in leg order.
        /// </summary>
        private SearchDates GetDatesFromSearchWizard()
        {
            return new SearchDates
            {
                TripType = SearchModel.Flights.TripType,
                DepartureDates = SearchModel.Flights.Legs.Select(l => l.DepartureDate).ToArray()
            };
        }
    }
}
