/*
 * Extends the exchange wizard with the full search-building flow. It holds a search model that
 * callers reset, back up, restore and read. They fill it with Try setters for locations,
 * passengers and cabin, and dates, each returning whether the value was accepted. It then runs
 * short-stay and validity checks and supplies per-leg getters and calendar bounds. Past searches
 * and offers can also seed the model.
 */
using Dormevel.Mobile.Core.AL.ViewModels.CommonComponents.ListItems;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Deals;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.Utils.WebClient;
using System;
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.SearchFlights.Contracts
{
    public interface ISearchWizard : IExchangeWizard
    {
        void ResetModel();
        /// <summary>
        /// Pairs with RestoreSearchModel, which returns to the state saved here.
        /// </summary>
        void BackupSearchModel();
        void RestoreSearchModel();
        SearchModel GetSearchModel();
        string GetSignatureForCache();
        /// <summary>
        /// legIndex -1 uses the default meaning rather than a particular leg.
        /// </summary>
        bool TrySetOriginDestination(GeoLocationModel origin, GeoLocationModel destination, int legIndex = -1);
        bool TrySetPassengersAndCabinType(PassengersCabinModel passengersCabinModel);
        bool TrySetTripDates(TripDatesModel tripDatesModel, FlowType flowType = FlowType.Regular);
        /// <summary>
        /// On return, the two out lists carry the suspect locations and their estimated stay hours.
        /// </summary>
        bool IsShortStaySuspected(FlowType flowType, out List<GeoLocationModel> geoModel, out List<double> shortStayEstimatedHrsList);
        void DoNotShowShortStayWarning();
        void SetPastSearchWithoutLocations(AirPastSearchModel pastSearchModel);
        void TryOpenMySearchItem(PastSearchItemViewModel pastSearch, BaseNavigationPoint navigationPoint);
        /// <summary>
        /// Takes a continueCallback, so a check that needs user input can resume the flow
        /// afterwards.
        /// </summary>
        bool IsSearchModelValid(Action continueCallback, FlowType flowType);
        GeoLocationModel GetOrigin(int legIndex = -1);
        GeoLocationModel GetDestination(int legIndex = -1);
        DateTime? GetDepartureDate(int legIndex = -1);
        DateTime? GetReturnDate();
        (DateTime minDate, DateTime maxDate) GetCalendarDates(int flightNumber, FlowType flowType);
        void SetSearchModelFromOffer(AirItineraryNativeApiModel offerModel);
    }
}
