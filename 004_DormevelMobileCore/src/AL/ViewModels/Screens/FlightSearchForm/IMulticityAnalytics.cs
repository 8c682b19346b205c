/*
 * Contract for analytics callbacks across the flight search form and the multicity results flow.
 * Every method takes a FlowType except OnOpenPassengersCabinFromSummary and
 * OnMulticityOpenOfferDetails, so most events can be split by flow. Results-side events also carry
 * a TripType, and form-side events often carry an isMulticity flag instead.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ValueTags;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm
{
    public interface IMulticityAnalytics
    {
        /// <summary>
        /// pastSearchBased is passed along as a plain flag next to the wizard and the flow.
        /// </summary>
        void OnOpenSummary(
            ISearchWizard searchWizard,
            FlowType flowType,
            bool pastSearchBased);

        void OnOpenEmptyFlight(
            int legIndex,
            bool isMulticity,
            FlowType flowType);

        /// <summary>
        /// Adding and deleting a flight both report a leg count, not the index of the changed leg.
        /// </summary>
        void OnAddFlight(int newLegsCount, FlowType flowType);

        void OnDeleteFlight(int newLegsCount, FlowType flowType);

        void OnOpenPassengersCabinFromSummary();

        void OnEditLocation(bool isMulticity, FlowType flowType);

        void OnSelectNewLocation(FlowType flowType);

        void OnEditDate(bool isMulticity, FlowType flowType);

        void OnSetNewDate(bool isMulticity, FlowType flowType);

        void OnStartMulticitySearch(int legsCount, FlowType flowType);

        void OnMulticityResultsOpen(ISearchWizard searchWizard, FlowType flowType);

        /// <summary>
        /// Result selection reports both a leg number and a position, plus a penalty given as a
        /// PriceModel.
        /// </summary>
        void OnMulticityResultsSelectFlight(
            int legNumber,
            int legPosition,
            FlowType flowType,
            PriceModel penalty);

        /// <summary>
        /// buttonAction records which bottom button the leg details screen offered.
        /// </summary>
        void OnMulticityResultsOpenLegDetails(
            int legNumber,
            LegDetailsBottomButtonAction buttonAction,
            TripType tripType,
            FlowType flowType);

        void OnMulticityChangeFlight(
            int changedLegNumber,
            TripType tripType,
            FlowType flowType);

        void OnMulticityClearAllFlights(TripType tripType, FlowType flowType);

        /// <summary>
        /// Offer details tracking takes the navigation parameter and value tag directly, with a
        /// TripType but no FlowType.
        /// </summary>
        void OnMulticityOpenOfferDetails(
            SearchResultDetailsNavigationParameters navigationParameter,
            IOfferValueTag valueTag,
            TripType tripType);
    }
}
