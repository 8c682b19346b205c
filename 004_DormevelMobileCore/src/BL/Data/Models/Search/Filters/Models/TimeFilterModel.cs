/*
 * Narrows air-search results by the time of day at which each leg takes off or lands. Rows are
 * kept per leg (up to two), then per lift type (takeoff, landing), then one per day-time bucket.
 * The fixed row set is built at construction and later merged with the buckets found in the
 * current itineraries, each carrying the lowest passenger price seen. Within one leg/lift group,
 * checked rows are alternatives, and every group with a checked row must be satisfied for an
 * itinerary to pass. A snapshot of checked rows lets a selection survive recalculation: rows are
 * rebuilt from all itineraries, the snapshot is re-checked, then each checked row is replayed so
 * the other groups shrink to what is still reachable.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters.Common;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchResult.Filters;
using Dormevel.Mobile.Core.BL.EventsHub;
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.Resources;
using System.Text;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.Models
{
    public sealed class TimeFilterModel : AirSearchFilterModel
    {
        readonly ISearchWizard _searchWizard;
        /// <summary>
        /// The order of these two arrays sets the layout: Groups[i] of a leg holds the rows for
        /// _planeLiftTypes[i], and each static group lists its rows in _dayTimeTypes order.
        /// </summary>
        private PlaneLiftType[] _planeLiftTypes;
        private DayTimeType[] _dayTimeTypes;


        /// <summary>
        /// Only the first two legs get a wrapper, so 0 gives no rows and any value above 2 still
        /// yields two.
        /// </summary>
        readonly int _legsCount;
        /// <summary>
        /// One wrapper per leg, where the list index is the leg index stored in that leg's rows and
        /// used by the loops below.
        /// </summary>
        public List<GroupsWrapper<TimeFilterRowViewModel, FilterItemGroupHeaderViewModel>> TimeWrappers { get; private set; }
        public override AirSearchFilterType FilterType => AirSearchFilterType.Time;

        /// <summary>
        /// Snapshot taken by SaveChecked. Rows are later matched to it by leg, lift type and day
        /// time rather than by reference, so the match still works after the groups are rebuilt.
        /// </summary>
        TimeFilterRowViewModel[] _checkedTimes;


        /// <summary>
        /// True as soon as any row of any leg is checked, whether or not that row is active.
        /// </summary>
        public override bool IsFilterActive
        {
            get
            {
                return TimeWrappers
                    .SelectMany(x => x.Groups)
                    .SelectMany(x => x)
                    .Any(x => x.IsChecked);
            }
        }

        public override bool NoVariants => false;

        /// <summary>
        /// InitStaticData reads _legsCount and _searchWizard, so both must be assigned before it
        /// runs.
        /// </summary>
        public TimeFilterModel(int legsCount, ISearchWizard searchWizard, IEventAggregator eventAggregator) : base(eventAggregator)
        {
            _searchWizard = searchWizard;
            _legsCount = legsCount;
            _checkedTimes = new TimeFilterRowViewModel[0];
            InitStaticData();

        }

        /// <summary>
        /// Builds the text for each leg from its non-empty group descriptions and joins the legs
        /// with the shared separator. When nothing is checked, it falls back to the not-selected
        /// string.
        /// </summary>
        public override string GetAppliedFilterDescription()
        {
            var sb = new StringBuilder();
            for (int i = 0; i < TimeWrappers.Count; i++)
            {
                var wrapper = TimeWrappers[i];
                var sbGroup = new StringBuilder();
                foreach (var group in wrapper.Groups)
                {

                    var groupDescription = GetGroupDescription(group);
                    // A separator goes only between two non-empty descriptions, so a group with
                    // nothing checked leaves no stray separator.
                    if (sbGroup.Length > 0 && !string.IsNullOrEmpty(groupDescription))
                    {
                        sbGroup.Append(_joinSeparator);
                    }
                    sbGroup.Append(groupDescription);
                }

                if (sbGroup.Length > 0)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(_joinSeparator);
                    }

                    // The leg title is prefixed only when there are two legs, so a single-leg
                    // search shows just the lift-type descriptions.
                    if(TimeWrappers.Count > 1)
                    {
                        sb.Append(wrapper.Title);
                        sb.Append(" ");                        
                    }
                    sb.Append(sbGroup);
                }
            }

            var result = sb.ToString();
            if (string.IsNullOrEmpty(result))
            {
                result = AppStrings.SearchResultsFilter_NotSelected_Times;
            }
            return result;
        }


        #region FilterModelBase
        /// <summary>
        /// Order matters: variants are first recomputed from all itineraries for every group, then
        /// the saved selection is re-checked and replayed over the new rows, and only then does the
        /// base class run.
        /// </summary>
        internal override void CalculateFilterVariants(IEnumerable<BaseItineraryViewModel> itnies)
        {
            UpdateVaraints(itnies);
            ApplyChecked(itnies.ToArray());
            base.CalculateFilterVariants(itnies);
        }

        /// <summary>
        /// Clears the snapshot as well as the rows, so a later ApplyChecked has nothing to restore.
        /// </summary>
        internal override void ResetChecked()
        {
            _checkedTimes = new TimeFilterRowViewModel[0];
            if (TimeWrappers == null)
            {
                return;
            }
            var flatRows = TimeWrappers
                .SelectMany(leg => leg.Groups)
                .SelectMany(x => x);

            foreach (var row in flatRows)
            {
                row.IsChecked = false;                
            }
        }

        /// <summary>
        /// Runs after the user changes the selection. ApplyChecked also calls it after it re-checks
        /// rows.
        /// </summary>
        internal override void SaveChecked()
        {
            _checkedTimes = TimeWrappers
                .SelectMany(x => x.Groups)
                .SelectMany(x => x)
                .Where(t => t.IsChecked)
                .ToArray();
        }

        /// <summary>
        /// Replaces every row with a freshly built static row whose price data is null.
        /// </summary>
        internal override void ResetVariants()
        {
            TimeWrappers = GetStaticVariants();
        }

        /// <summary>
        /// A null row means a full recalculation. Otherwise, the itineraries that pass the current
        /// selection recompute every group except the changed row's own group, so that group keeps
        /// offering its alternatives.
        /// </summary>
        internal override void FilterChanged(BaseItineraryViewModel[] itnies, FilterRowViewModel filterRow)
        {
            if (filterRow == null)
            {
                CalculateFilterVariants(itnies);
                return;
            }
            if (filterRow is TimeFilterRowViewModel timeRow)
            {
                if (!timeRow.IsChecked)
                {
                    var anyApplied = TimeWrappers
                        .SelectMany(x => x.Groups)
                        .SelectMany(x => x)
                        .Any(t => t.IsChecked && t.Data.LiftType == timeRow.Data.LiftType && t.Data.LegIndex == timeRow.Data.LegIndex);
                    // If the unchecked row was the last checked one in its leg/lift group,
                    // narrowing cannot simply continue. Everything is recomputed from all
                    // itineraries, each saved checked row is replayed, and the base hook is
                    // skipped for this call.
                    if (!anyApplied)
                    {
                        // saved department filter original
                        // two fast click unchk-> ....->unchk-> IsCheck == false ( but not saved change to collection )
                        CalculateFilterVariants(itnies);
                        foreach (var chkd in _checkedTimes)
                        {
                            FilterChanged(itnies, chkd);
                        }
                        return;
                    }
                }

                // Predicate applies every group that has a checked active row, including the
                // changed row's own group.
                var filtered = itnies.Where(Predicate);

                UpdateVaraints(filtered, timeRow);
            }

            base.FilterChanged(itnies, filterRow);
        }

        internal override void PublishPrepared()
        {
            EventHub.Publish(new FiltersListPrepared<TimeFilterModel>(this));
        }

        protected override bool Predicate(BaseItineraryViewModel model)
        {
            return InternalPredicate(model);
        }

        protected override void PostProcessVariants()
        {            
        }
        #endregion



        /// <summary>
        /// With no row, every leg/lift group is rebuilt. With a row, its own group (same leg index
        /// and lift type) is left unchanged. Each rebuilt group keeps all of its static buckets
        /// through LeftOuterJoin.
        /// </summary>
        private void UpdateVaraints(IEnumerable<BaseItineraryViewModel> itnies, TimeFilterRowViewModel row = null)
        {
            for (var legIndex = 0; legIndex < TimeWrappers.Count; legIndex++)
            {
                // Go by PlaneLiftTypes
                for (var planeLiftIndex = 0; planeLiftIndex < _planeLiftTypes.Length; planeLiftIndex++)
                {
                    if (row == null || row.Data.LegIndex != legIndex || row.Data.LiftType != _planeLiftTypes[planeLiftIndex])
                    {

                        var variants = GetVariants(itnies, legIndex, _planeLiftTypes[planeLiftIndex]);
                        TimeWrappers[legIndex].Groups[planeLiftIndex] = LeftOuterJoin(TimeWrappers[legIndex].Groups[planeLiftIndex], variants);
                    }
                }
            }
        }

        /// <summary>
        /// Only Predicate calls this, with row null, so every group is tested. Example: Morning and
        /// Evening checked for leg 0 takeoff and Night for leg 1 landing means leg 0 must depart in
        /// the morning or evening and leg 1 must land at night.
        /// </summary>
        private bool InternalPredicate(BaseItineraryViewModel model, TimeFilterRowViewModel row = null)
        {
            for (int legIndex = 0; legIndex < TimeWrappers.Count; legIndex++)
            {
                for (int planeLiftIndex = 0; planeLiftIndex < _planeLiftTypes.Length; planeLiftIndex++)
                {
                    if (row == null || row.Data.LegIndex == legIndex || row.Data.LiftType == _planeLiftTypes[planeLiftIndex])
                    {
                        // Проверяем по активным фильтрам
                        var activeTimeFilters = TimeWrappers[legIndex].Groups[planeLiftIndex].Where(t => t.IsChecked && t.IsActive);
                        // A group with no checked active row puts no condition on the itinerary.
                        if (activeTimeFilters.Any())
                        {
                            // Если есть активные фильтра,то условие должно соответствовать одному из них
                            var anyApplied = activeTimeFilters.Any(t => t.Data.DayTime == GetLegTime(model.Legs[t.Data.LegIndex], t.Data.LiftType).GetDayTimeByLegTime());
                            if (!anyApplied) return false;
                        }                       
                    }

                }
            }

            return true;
        }

        /// <summary>
        /// Must run before GetStaticVariants, which reads both arrays. Two lift types times six
        /// buckets give twelve rows per leg.
        /// </summary>
        private void InitStaticData()
        {
            _planeLiftTypes = new[] { PlaneLiftType.Takeoff, PlaneLiftType.Landing };

            _dayTimeTypes = new[]
            {
                DayTimeType.EarlyMorning,
                DayTimeType.Morning,
                DayTimeType.Noon,
                DayTimeType.AfterNoon,
                DayTimeType.Evening,
                DayTimeType.Night
            };


            TimeWrappers = GetStaticVariants();
        }

        /// <summary>
        /// Only the time of day is compared, so the date part of the departure or arrival is
        /// ignored. An unknown lift type maps to TimeSpan.Zero.
        /// </summary>
        private TimeSpan GetLegTime(ItineraryLegViewModel leg, PlaneLiftType planeLift)
        {
            switch (planeLift)
            {
                case PlaneLiftType.Takeoff:
                    return leg.DepartureDateTime.TimeOfDay;
                case PlaneLiftType.Landing:
                    return leg.ArrivalDateTime.TimeOfDay;
                default:
                    return TimeSpan.Zero;
            }
        }

        /// <summary>
        /// Returns the group's lift-type title, a colon and the titles of its checked rows joined
        /// by the separator, or an empty string when none is checked. The lift type comes from the
        /// first row, so every row of a group should share it.
        /// </summary>
        private string GetGroupDescription(List<TimeFilterRowViewModel> group)
        {
            var checkedAirports = group.Where(x => x.IsChecked).Select(x => x.RowTitle).ToArray();
            if (checkedAirports.Any())
            {
                return group.First().Data.LiftType.GetTitle() + ": " + string.Join(_joinSeparator, checkedAirports);
            }
            return string.Empty;
        }

        /// <summary>
        /// Buckets each itinerary by the day time of the given leg and lift type, then keeps one
        /// row per bucket, priced at the cheapest itinerary in it. Empty buckets get no row.
        /// Example: morning departures at 120, 90 and 150 plus one evening departure at 200 give a
        /// morning row priced 90 and an evening row priced 200. Every itinerary needs at least
        /// legIndex + 1 legs.
        /// </summary>
        private List<TimeFilterRowViewModel> GetVariants(IEnumerable<BaseItineraryViewModel> itnies, int legIndex, PlaneLiftType liftType)
        {
            var variants = itnies
                .Select(itny =>
                {
                    var time = GetLegTime(itny.Legs[legIndex], liftType);
                    return new
                    {
                        time = time.GetDayTimeByLegTime(),
                        itny.PassengerPrice,
                        legIndex
                    };
                })
                .GroupBy(prepared => prepared.time)
                .Select(gr =>
                {
                    // OrderBy is stable, so on equal amounts the first such itinerary in input
                    // order wins. Only its price and bucket are used.
                    var minPriced = gr.OrderBy(x => x.PassengerPrice.AmountValue).First();

                    return new
                    {
                        gr = gr,
                        minPriced = minPriced
                    };
                })
                .Select(a => new TimeFilterRowViewModel(new FilterRowData<TimeFilterData>(a.minPriced.PassengerPrice,
                     new TimeFilterData(a.minPriced.time, liftType, legIndex))))
                .ToList();
            return variants;
        }

        /// <summary>
        /// Leg 0 is titled origin-destination and leg 1 the reverse, both from the wizard's
        /// location ids. A null origin or destination leaves that side blank in the title.
        /// </summary>
        private List<GroupsWrapper<TimeFilterRowViewModel, FilterItemGroupHeaderViewModel>> GetStaticVariants()
        {
            var from = _searchWizard.GetOrigin(-1)?.GetLocationId();
            var to = _searchWizard.GetDestination(-1)?.GetLocationId();

            var result = new List<GroupsWrapper<TimeFilterRowViewModel, FilterItemGroupHeaderViewModel>>(_legsCount);
            if (_legsCount > 0)
                result.Add(new GroupsWrapper<TimeFilterRowViewModel, FilterItemGroupHeaderViewModel>()
                {
                    Title = from + "-" + to,
                    Headers = GetTimeHeaders(),
                    Groups = GetVariants(0)
                });

            if (_legsCount > 1)
                result.Add(new GroupsWrapper<TimeFilterRowViewModel, FilterItemGroupHeaderViewModel>()
                {
                    Title = to + "-" + from,
                    Headers = GetTimeHeaders(),
                    Groups = GetVariants(1)
                });

            return result;
        }

        /// <summary>
        /// One header per lift type, in the same order as each leg's groups, so Headers[i] labels
        /// Groups[i].
        /// </summary>
        private List<FilterItemGroupHeaderViewModel> GetTimeHeaders()
        {
            var headers = new List<FilterItemGroupHeaderViewModel>();

            foreach (var planeLiftType in _planeLiftTypes)
            {
                var header = new FilterItemGroupHeaderViewModel()
                {
                    Title = planeLiftType.GetTitle(),
                };

                headers.Add(header);
            }

            return headers;
        }

        /// <summary>
        /// Builds one list per lift type with a row for each day-time bucket, all with null price
        /// data and tagged with the given leg index.
        /// </summary>
        private List<List<TimeFilterRowViewModel>> GetVariants(int legindex)
        {
            var grouedByPlainType = new List<List<TimeFilterRowViewModel>>();

            foreach (var planeLiftType in _planeLiftTypes)
            {
                var grouedByDayTime = new List<TimeFilterRowViewModel>();

                foreach (var dayTimeType in _dayTimeTypes)
                {
                    grouedByDayTime.Add(new TimeFilterRowViewModel(new FilterRowData<TimeFilterData>(null,
                     new TimeFilterData(dayTimeType, planeLiftType, legindex))));
                }

                grouedByPlainType.Add(grouedByDayTime);

            }

            return grouedByPlainType;
        }

        /// <summary>
        /// Re-checks the rows that match the snapshot and takes a fresh snapshot from the rows now
        /// checked. It then replays each one through FilterChanged, so the other groups narrow as
        /// they would after the user's own clicks.
        /// </summary>
        private void ApplyChecked(BaseItineraryViewModel[] itnies)
        {
            if (_checkedTimes.Length == 0)
            {
                return;
            }
            // The join key is an anonymous type, which compares by value, so rows match on leg,
            // lift type and day time together.
            var appliedData = TimeWrappers
                .SelectMany(leg => leg.Groups, (leg, liftTypItem) => new { leg, liftTypItem })
                .SelectMany(a => a.liftTypItem, (a, dayTime) => new { a, dayTime })
                .Join(_checkedTimes,
                a => new { LegIndex = a.dayTime.Data.LegIndex, PlaneLiftType = a.dayTime.Data.LiftType, DayTime = a.dayTime.Data.DayTime },
                chkd => new { LegIndex = chkd.Data.LegIndex, PlaneLiftType = chkd.Data.LiftType, DayTime = chkd.Data.DayTime },
                (a, chkd) => a.dayTime);


            foreach (var item in appliedData)
            {
                item.IsChecked = true;
            }

            SaveChecked();

            foreach (var chkd in _checkedTimes)
            {
                FilterChanged(itnies, chkd);
            }
        }

        /// <summary>
        /// Keeps every initial row in its original order and pairs it with the computed row for the
        /// same day time, or with null when no itinerary fell in that bucket. MapRows produces the
        /// resulting row.
        /// </summary>
        private List<TimeFilterRowViewModel> LeftOuterJoin(List<TimeFilterRowViewModel> initialVariants, List<TimeFilterRowViewModel> newVariants)
        {
            var result =
                from initial in initialVariants
                join newRow in newVariants on initial.Data.DayTime equals newRow.Data.DayTime into gr
                from g in gr.DefaultIfEmpty()
                select MapRows(initial, g);

            return result.ToList();
        }

        /// <summary>
        /// Holds one leg's rows: Groups[i] lists the rows for lift type i, and Headers runs
        /// parallel to Groups.
        /// </summary>
        public class GroupsWrapper<TItem, THeader>
        {
            public List<List<TItem>> Groups;
            public List<THeader> Headers;
            public string Title;

            public GroupsWrapper()
            {
                Groups = new List<List<TItem>>();
                Headers = new List<THeader>();
            }
        }
    }
}
