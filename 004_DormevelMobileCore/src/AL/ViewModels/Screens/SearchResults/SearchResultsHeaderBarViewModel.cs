/*
 * Header-bar text for search results, taken from the search wizard's current model. The cities,
 * dates, cabin and edit texts are computed once in the constructor, while the passenger count is
 * re-read on every access. Button visibility, style and click handlers are set by the owning
 * screen through the internal setters.
 */
using System;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using System.Linq;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Extentions;
using Dormevel.Mobile.Core.Utils.Formatters;
using System.Text;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults
{
    public class SearchResultsHeaderBarViewModel
    {
        private readonly ISearchWizard _searchWizard;
        private int _dateDisplayLimit;

        /// <summary>
        /// Fetched from the wizard on every access rather than stored.
        /// </summary>
        private SearchModel _searchModel => _searchWizard.GetSearchModel();

        public string CitiesTitle { get; internal set; }

        public string DatesTitle { get; internal set; }

        public string CabinTypeTitle { get; internal set; }

        /// <summary>
        /// Evaluated on each read, so it follows later model changes; a null model gives just "x ".
        /// </summary>
        public string PassengersCountText => $"x {_searchModel?.PassengersCount}";

        public string EditSearchButtonText { get; internal set; }

        public bool IsDatesChanged { get; internal set; }

        public bool EditButtonVisible { get; internal set; }

        public bool EditButtonAsMenu { get; internal set; }

        public bool BackButtonAsArrow { get; internal set; }

        public Action BackButtonClick { get; internal set; }

        public Action EditButtonClick { get; internal set; }

        public SearchResultsHeaderBarViewModel(ISearchWizard searchWizard, int dateDisplayLimit)
        {
            _searchWizard = searchWizard;
            _dateDisplayLimit = dateDisplayLimit;
            EditSearchButtonText = AppStrings.Edit.ToUpperInvariant();
            // Titles are snapshots; later changes in the wizard do not update them.
            CitiesTitle = GetCitiesTitle();
            DatesTitle = GetDatesTitle();
            CabinTypeTitle = _searchModel?.Flights?.CabinType.GetCabinTypeTitle();
        }

        private string GetDatesTitle()
        {
            // One date per search leg by index; .Value throws InvalidOperationException if any leg
            // has no departure date.
            var dates = _searchModel.Flights.Legs.Select((d, index) => _searchWizard.GetDepartureDate(index).Value).ToArray();

            var isFlexible = _searchModel.IsFlexibleSearch();
            // Flexible searches use a display limit of 2; all others use the limit passed to the
            // constructor.
            return DateFormatter.GetDatesTitle(isFlexible, isFlexible ? 2 : _dateDisplayLimit, dates);
        }

        private string GetCitiesTitle()
        {
            // Multi-city searches of up to 3 legs are written out in full, merging legs that
            // connect. With sep standing for AppStrings.SpaceAndMinus, legs A→B, B→C, D→E give "A
            // sep B sep C, D sep E".
            if (_searchModel.Flights.TripType == BL.Data.Enums.TripType.MultiCity)
            {
                int numberOfStops = _searchModel.Flights.Legs.Count;

                if (numberOfStops <= 3)
                {
                    var citySegmentBuilder = new StringBuilder();

                    var previousDestinationIsTheNextDeparture = false;

                    for (int index = 0; index < numberOfStops; index++)
                    {
                        // When the previous destination equals this leg's origin, the origin is
                        // not repeated.
                        if (!previousDestinationIsTheNextDeparture)
                            citySegmentBuilder.Append(_searchWizard.GetOrigin(index)?.GetLocationId());

                        previousDestinationIsTheNextDeparture = false;     
                        citySegmentBuilder.Append(AppStrings.SpaceAndMinus);

                        var currentDestination = _searchWizard.GetDestination(index)?.GetLocationId();
                        citySegmentBuilder.Append(currentDestination);
                        
                        if (index < numberOfStops - 1)
                        {
                            var nextDepartureLocation = _searchWizard.GetOrigin(index + 1)?.GetLocationId();
                            if (currentDestination == nextDepartureLocation)
                            {
                                previousDestinationIsTheNextDeparture = true;
                            }
                            else
                            {
                                citySegmentBuilder.Append(", ");
                            }
                        }
                    }

                    return citySegmentBuilder.ToString();
                }

                // More than 3 legs: first origin, first destination, " ... " and the last
                // destination.
                return _searchWizard.GetOrigin(0)?.GetLocationId() +
                       AppStrings.SpaceAndMinus +
                       _searchWizard.GetDestination(0)?.GetLocationId() +
                       " ... " +
                       _searchWizard.GetDestination(numberOfStops - 1)?.GetLocationId();
            }
            
            // Non-multi-city searches pass -1 to the wizard instead of a leg index and use
            // ShortName rather than location ids.
            return _searchWizard.GetOrigin(-1)?.ShortName + AppStrings.SpaceAndMinus + _searchWizard.GetDestination(-1)?.ShortName;
        }
    }
}
