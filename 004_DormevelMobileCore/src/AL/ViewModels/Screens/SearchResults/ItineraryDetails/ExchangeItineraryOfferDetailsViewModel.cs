/*
 * Runs the whole-itinerary details screen of a flight exchange. It builds one expandable row per
 * leg, marks legs changeable from the search wizard, hides the favorites features, and routes
 * change and clear-all back to the per-leg or package exchange results screens. Both actions first
 * get a skip count from the navigation parameter and cancel when it is negative. Change confirms
 * only when the count is positive, and clear-all always confirms. When the details are rebuilt,
 * each section's earlier expansion state is carried over, and the clear-all visibility is
 * recomputed.
 */
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Exchanges;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Details;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.ItineraryDetails
{
    public class ExchangeItineraryOfferDetailsViewModel : ItineraryOfferDetailsViewModel
    {
        /// <summary>
        /// Set on every ConstructItineraryDetails call and returned by GetClearAllButtonVisible; it
        /// is false before the first build.
        /// </summary>
        private bool _isClearAllButtonVisible;

        /// <summary>
        /// The favorites button is never shown on the exchange details screen.
        /// </summary>
        public override bool ShowFavoriteButton => false;

        public ExchangeItineraryOfferDetailsViewModel(
            IOfferDetailsManager flightDetailsManager,
            ISearchWizard searchWizard,
            IMulticityAnalytics multicityAnalytics,
            IItineraryFavoritesManager favoritesManager)
            : base(
                  flightDetailsManager,
                  searchWizard,
                  multicityAnalytics,
                  favoritesManager)
        {

        }

        public override void ChangeFlight(string flightSignature)
        {
            // The count is passed on as the number of extra screens BackTo skips past the target
            // results screen.
            var screensToSkip = this.NavigationParameter.GetCountPerLegExchangeScreensToSkip(
                flightSignature,
                this._searchWizard);

            // A negative count cancels the action without a prompt or an analytics event.
            if (screensToSkip < 0)
            {
                return;
            }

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
            // A null or empty SelectedLegIds yields a null signature for the skip-count
            // calculation.
            var firstFlightSignatyre = this.NavigationParameter.SelectedLegIds?
                .FirstOrDefault();

            var screensToSkip = this.NavigationParameter.GetCountPerLegExchangeScreensToSkip(
                firstFlightSignatyre,
                this._searchWizard);

            if (screensToSkip < 0)
            {
                return;
            }

            // Clear-all always asks for confirmation, even when no screens are skipped.
            this.PromptClearAllFlights(() => this.ClearAllFlightsAction(screensToSkip));
        }

        protected override List<IOfferDetailsRow> ConstructItineraryDetails(
            IExpandableSection[] oldSections,
            IList<LegDetailsViewModel> legs)
        {
            var result = new List<IOfferDetailsRow>(legs.Count);

            // Earlier expansion states are reused only when the old sections line up one-to-one
            // with the legs. A change in leg count falls back to ShouldExpandSelectedLeg alone.
            var hasOldSections = oldSections != null
                && oldSections.Length == legs.Count;

            var trackedLegsCount = 0;

            for (var i = 0; i < legs.Count; i++)
            {
                var isLegKept = this._searchWizard.CanModifyLeg(i);
                var isLegFixed = this._searchWizard.IsLegFixed(i);

                var isLegChangable = isLegKept && !isLegFixed;

                var expand = false;

                if (isLegChangable)
                {
                    // Because && binds tighter than ||, a changeable leg expands if its earlier
                    // section was expanded or if ShouldExpandSelectedLeg asks for it. Example: a
                    // collapsed old section with ShouldExpandSelectedLeg true still expands.
                    expand = hasOldSections && oldSections[i].Expanded ||
                        this.ShouldExpandSelectedLeg(i);

                    trackedLegsCount++;
                }

                // Once _isItineraryWasAltered is true, every row hides its change button, whatever
                // the leg's flags.
                result.Add(new ExpandableLegViewModel(
                    i,
                    this,
                    expand,
                    isLegChangable)
                {
                    ChangeButtonVisible = !this._isItineraryWasAltered,
                    ButtonTitle = TextHelper.GetChangeLegButtonTitle(isLegKept, isLegFixed),
                });
            }

            // Clear-all is shown only when at least two legs are changeable.
            this._isClearAllButtonVisible = trackedLegsCount > 1;

            return result;
        }

        protected override bool GetClearAllButtonVisible()
        {
            return this._isClearAllButtonVisible;
        }

        protected override void InitFavoritesTutorial()
        {
            // The favorites tutorial is switched off for exchanges.
            this.ShowFavoritesTutorial = false;
        }

        private void ChangeFlightAction(string flightSignature, int screensToSkip)
        {
            this.PerformBackTo(screensToSkip);

            // An unknown signature reports leg 0; a known one reports its 1-based position.
            var legIndex = this.NavigationParameter.SelectedLegIds.IndexOf(flightSignature) + 1;

            this.MulticityAnalytics.OnMulticityChangeFlight(
                legIndex,
                this._searchWizard.GetSearchModel().Flights.TripType,
                this.NavigationParameter.InputFlow);
        }

        private void ClearAllFlightsAction(int screensToSkip)
        {
            // Unlike the leg-details exchange screen, a Close bottom action adds no extra skip
            // here.
            this.PerformBackTo(screensToSkip);

            this.MulticityAnalytics.OnMulticityClearAllFlights(
                this._searchWizard.GetSearchModel().Flights.TripType,
                this.NavigationParameter.InputFlow);
        }

        private void PerformBackTo(int screensToSkip)
        {
            // MultiCity returns to the multi-city exchange list, RoundTrip to the round-trip list,
            // and every other trip type to package exchange results.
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
