/*
 * Time filter screen that shows one segment of time filter rows at a time. RefreshRows picks from
 * the model's TimeWrappers using CurrentSegmentIndex. With a single wrapper, the segment titles
 * are that wrapper's headers and the index picks one of its groups. With several wrappers, the
 * index picks a wrapper: its headers become section headers, all its groups become sections, and
 * the titles are the legs of a round trip. OnSegmentSelected changes the index and redraws.
 */
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters.Common;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.Models;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters
{
    public sealed class TimesFilterScreenViewModel : BaseSingleFilterScreenViewModel<TimeFilterRowViewModel, TimeFilterModel, SingleFilterNavParam>
    {
        private ISearchWizard _searchWizard;

        protected override AirSearchFilterType FilterType => AirSearchFilterType.Time;
        public List<string> SegmentTitles { get; }
        /// <summary>
        /// Kept across refreshes, so a new filter message redraws the segment the user last chose.
        /// </summary>
        public int CurrentSegmentIndex { get; private set; } = 0;

        public List<FilterItemGroupHeaderViewModel> GroupSections { get; }

        public TimesFilterScreenViewModel(ISearchWizard searchWizard, ISearchResultsFiltersManager filterManager,
            IEventAggregator aggregator) : base(filterManager, aggregator)
        {
            _searchWizard = searchWizard;
            GroupSections = new List<FilterItemGroupHeaderViewModel>();
            SegmentTitles = new List<string>();
        }

        protected override void RefreshRows()
        {
            SegmentTitles.Clear();
            GroupSections.Clear();
            Filters.Clear();

            var wrappers = _filterData.TimeWrappers;

            // Example: one wrapper with three groups and index 1 gives three segment titles, one
            // section holding the second group, and no section headers.
            if (wrappers.Count == 1)
            {
                var group = wrappers.First();
                SegmentTitles.AddRange(group.Headers.Select(x => x.Title));
                var firstGroup = group.Groups.ElementAtOrDefault(CurrentSegmentIndex);
                if (firstGroup != null)
                {
                    Filters.Add(firstGroup);
                }
            }
            else if (CurrentSegmentIndex < wrappers.Count)
            {
                var group = wrappers.ElementAt(CurrentSegmentIndex);
                SegmentTitles.AddRange(GetLegTitles());
                GroupSections.AddRange(group.Headers);
                Filters.AddRange(group.Groups);
            }

            // When the index is out of range in either branch, the lists stay empty but the view
            // still gets the redraw signal.
            base.RefreshRows();
        }

        public void OnSegmentSelected(int index)
        {
            CurrentSegmentIndex = index;
            RefreshRows();
        }

        IEnumerable<string> GetLegTitles()
        {
            var model = _searchWizard.GetSearchModel()?.Flights;

            // One title per leg: origin and destination ids joined by a dash, with a null id left
            // blank by string concatenation. Trips that are not round trips get no titles.
            if (model?.TripType == TripType.RoundTrip)
            {
                return model.Legs.Select(x => x.Origin?.GetLocationId() + " - " +
                                              x.Destination?.GetLocationId());
            }

            return Enumerable.Empty<string>();
        }
    }
}
