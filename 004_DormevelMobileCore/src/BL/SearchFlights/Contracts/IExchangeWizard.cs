/*
 * Extends step navigation with exchange logic for an existing order. It loads the search from the
 * order and an eligibility result, reports what changed and what may change, and builds the
 * exchange search request.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using System;

namespace Dormevel.Mobile.Core.BL.SearchFlights.Contracts
{
    public interface IExchangeWizard : IStepIndexResolver
    {
        void SetSearchModelFromOrder(OrderViewModel orderModel, IExchangeEligibilityResult eligibilityResult);
        bool IsSearchChanged();
        SearchModel GetOldSearchModel();
        /// <summary>
        /// legIndex defaults to -1, meaning no specific leg; how -1 is resolved is left to the
        /// implementation.
        /// </summary>
        DateTime? GetBookedDepartureDate(int legIndex = -1);
        DateTime? GetBookedReturnDate();
        bool CanModifyLeg(int legIndex);
        bool CanModifyLegDate(int legIndex);
        (bool isOriginMutable, bool isDestinationMutable) CanModifyLegLocations(int legIndex);
        bool IsLegFixed(int legIndex);
        AirItineraryExchangeSearchStartNativeApiRequest GetExchangeRequest();
        OrderViewModel OrderModel { get; }
        bool IsInPenaltyFreePeriod();
    }
}
