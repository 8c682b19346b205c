/*
 * Runs the leg-details screen of a flight exchange. It builds one expandable row per leg, and only
 * legs the search wizard reports as modifiable and not fixed count as changeable. It sends change,
 * clear-all and continue actions to the per-leg or package exchange results screens. Change and
 * clear-all first ask the navigation parameter how many exchange screens to skip, and a negative
 * count cancels the action. Building the rows also decides whether the clear-all button is
 * visible, so GetClearAllButtonVisible reports the state from the most recent build.
 */
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Exchanges;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Details;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.ItineraryDetails
{
    public class ExchangeItineraryLegDetailsViewModel : ItineraryLegDetailsViewModel
    {
        /// <summary>
        /// Written only by ConstructItineraryLegDetails and read by GetClearAllButtonVisible, so it
        /// stays false until the rows have been built once.
        /// </summary>
        private bool _isClearAllButtonVisible;

        public ExchangeItineraryLegDetailsViewModel(
            ILegDetailsManager legDetailsManager,
            ISearchResultsManager searchResultsManager,
            ISearchWizard searchWizard)
            : base(
                  legDetailsManager,
                  searchResultsManager,
                  searchWizard)
        {

        }

        public override void ChangeFlight(string flightSignature)
        {
            // The count is passed on as the number of extra screens BackTo skips past the target
            // results screen.
            var screensToSkip = this.NavigationParameter.GetCountPerLegExchangeScreensToSkip(
                flightSignature,
                this._searchWizard);

            // A negative count ends the action here, with no prompt, navigation or analytics
            // event.
            if (screensToSkip < 0)
            {
                return;
            }

            // A positive count asks the user to confirm first; zero navigates straight away.
            if (screensToSkip > 0)
            {
                this.PromptChangingFlight(() => this.ChangeFlightAction(flightSignature, screensToSkip));
            }
            else
            {
                this.ChangeFlightAction(flightSignature, screensToSkip);
            }
        }

        public override void ClearAllFlights()
        {
            // Clear-all uses the first selected leg's signature as its reference. A null or empty
            // SelectedLegIds passes a null signature into the skip-count calculation.
            var firstFlightSignatyre = this.NavigationParameter.SelectedLegIds?
                .FirstOrDefault();

            var screensToSkip = this.NavigationParameter.GetCountPerLegExchangeScreensToSkip(
                firstFlightSignatyre,
                this._searchWizard);

            if (screensToSkip < 0)
            {
                return;
            }

            // Unlike ChangeFlight, clear-all always prompts, even when the count is zero.
            this.PromptClearAllFlights(() => this.ClearAllFlightsAction(screensToSkip));
        }

        public override void OnContinueButtonClick()
        {
            // Any bottom action other than Continue leaves the screen instead of opening the next
            // leg's results.
            if (this._bottomButtonAction != LegDetailsBottomButtonAction.Continue)
            {
                this.NavigateBack();
                return;
            }

            var tripType = this._searchWizard.GetSearchModel().Flights.TripType;

            // Every trip type except MultiCity opens the round-trip exchange screen here.
            // PerformBackTo, by contrast, sends trips that are neither multi-city nor round trip
            // to the package exchange screen.
            var screenType = tripType == TripType.MultiCity
                ? typeof(PerLegMcExchangeResutsViewModel)
                : typeof(PerLegRtExchangeResutsViewModel);

            // The next screen gets a new StepHolder constructed from this screen's one, not the
            // same instance.
            var param = new SearchResultsPerLegNavigationParameter(this.NavigationParameter)
            {
                StepHolder = new BL.Data.Models.Search.FullResult.StepHolder(this.StepHolder),
            };

            this.Navigator.NavigateTo(
                new SingleScreen(
                    screenType,
                    param));
        }

        /// <summary>
        /// Builds the rows in leg-index order. Changeable legs take their expansion state from
        /// ShouldExpandSelectedLeg, and all other legs start collapsed. Example: with three legs
        /// where leg 0 is fixed and legs 1 and 2 are modifiable, two legs are tracked and the
        /// clear-all button shows.
        /// </summary>
        protected override List<IOfferDetailsRow> ConstructItineraryLegDetails(IList<LegDetailsViewModel> legs)
        {
            var result = new List<IOfferDetailsRow>(legs.Count);

            var trackedLegsCount = 0;

            for (var i = 0; i < legs.Count; i++)
            {
                var isLegKept = this._searchWizard.CanModifyLeg(i);
                var isLegFixed = this._searchWizard.IsLegFixed(i);

                // Both flags still set the button title, even for a leg that is not changeable.
                var isLegChangable = isLegKept && !isLegFixed;

                var expand = false;

                if (isLegChangable)
                {
                    expand = this.ShouldExpandSelectedLeg(i);
                    trackedLegsCount++;
                }

                // The change button is visible on every row, whether or not the leg is changeable.
                result.Add(new ExpandableLegViewModel(
                    i,
                    this,
                    expand,
                    isLegChangable)
                {
                    ChangeButtonVisible = true,
                    ButtonTitle = TextHelper.GetChangeLegButtonTitle(isLegKept, isLegFixed),
                });
            }

            // One changeable leg or none hides clear-all; two or more show it.
            this._isClearAllButtonVisible = trackedLegsCount > 1;

            return result;
        }

        protected override bool GetClearAllButtonVisible()
        {
            return this._isClearAllButtonVisible;
        }

        private void ChangeFlightAction(string flightSignature, int screensToSkip)
        {
            this.PerformBackTo(screensToSkip);

            // IndexOf gives -1 for an unknown signature, so the reported leg number becomes 0.
            // Otherwise the number is 1-based: the second selected leg reports 2.
            var legIndex = this.NavigationParameter.SelectedLegIds.IndexOf(flightSignature) + 1;

            this.MulticityAnalytics.OnMulticityChangeFlight(
                legIndex,
                this._searchWizard.GetSearchModel().Flights.TripType,
                this.NavigationParameter.InputFlow);
        }

        private void ClearAllFlightsAction(int screensToSkip)
        {
            // A screen opened with the Close action skips one more screen, so a count of 1 becomes
            // 2.
            if (this._bottomButtonAction == LegDetailsBottomButtonAction.Close)
            {
                screensToSkip++;
            }

            this.PerformBackTo(screensToSkip);

            this.MulticityAnalytics.OnMulticityClearAllFlights(
                this._searchWizard.GetSearchModel().Flights.TripType,
                this.NavigationParameter.InputFlow);
        }

        private void PerformBackTo(int screensToSkip)
        {
            // The trip type is read again for each comparison. MultiCity returns to the multi-city
            // exchange list, RoundTrip to the round-trip list, and any other type to package
            // exchange results.
            if (this._searchWizard.GetSearchModel().Flights.TripType == TripType.MultiCity)
            {
                this.Navigator.BackTo(new SingleScreen(
                        screenType: typeof(PerLegMcExchangeResutsViewModel),
                        navParam: null),
                    screensToSkip);
            }
            else if (this._searchWizard.GetSearchModel().Flights.TripType == TripType.RoundTrip)
            {
                this.Navigator.BackTo(new SingleScreen(
                        screenType: typeof(PerLegRtExchangeResutsViewModel),
                        navParam: null),
                    screensToSkip);
            }
            else
            {
                this.Navigator.BackTo(new SingleScreen(
                        screenType: typeof(PackageExchangeResultsViewModel),
                        navParam: null),
                    screensToSkip);
            }
        }
    }
}
