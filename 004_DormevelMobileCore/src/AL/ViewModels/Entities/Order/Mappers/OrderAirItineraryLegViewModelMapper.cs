/*
 * Fills air itinerary leg view models from itinerary leg models, reusing an existing view model or
 * array when one is given and creating one when it is null. The array overload maps element by
 * element through the single-leg overload, and each leg's sectors are handed on to the sector
 * mapper together with the same notDiff argument.
 */
using System.Collections.Generic;
using System.Linq;
using BRIRIBEX.Web.Models.Flights;
using Dormevel.Mobile.Core.BL.Data.Extensions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Mappers
{
    public static class OrderAirItineraryLegViewModelMapper
    {
        public static OrderAirItineraryLegViewModel Map(this OrderAirItineraryLegViewModel legViewModel, ItineraryDetailsInnerLegModel legModel, OrderAirItineraryViewModel notDiff = null)
        {
            // A null source model leaves the target untouched, so a null view model comes back as
            // null rather than as a fresh instance.
            if (legModel == null)
            {
                return legViewModel;
            }
            if (legViewModel == null)
            {
                legViewModel = new OrderAirItineraryLegViewModel();
            }
            legViewModel.LegId = legModel.LegId;
            legViewModel.TravelDurationHours = legModel.TravelDurationHours;
            // Locations are assigned the result of CloneJson rather than the model's own
            // references.
            legViewModel.DepartureLocation = legModel.DepartureLocation.CloneJson();
            legViewModel.ArrivalLocation = legModel.ArrivalLocation.CloneJson();
            legViewModel.PrimaryFareOwnerID = legModel.PrimaryFareOwnerID;
            // The existing sectors array is passed in so the sector mapper can reuse it, and
            // notDiff is passed through unchanged.
            legViewModel.Sectors = OrderAirItinerarySectorViewModelMapper.Map(legViewModel.Sectors, legModel.Sectors, notDiff).ToArray();
            return legViewModel;
        }
        public static IEnumerable<OrderAirItineraryLegViewModel> Map(this OrderAirItineraryLegViewModel[] legViewModels, ItineraryDetailsInnerLegModel[] legModels, OrderAirItineraryViewModel notDiff = null)
        {
            if (legViewModels == null)
            {
                // A new array is sized to legModels, so every slot starts null and the single-leg
                // overload creates each leg.
                legViewModels = new OrderAirItineraryLegViewModel[legModels.Length];
            }
            for (int i = 0; i < legModels.Length; i++)
            {
                legViewModels[i] = Map(legViewModels[i], legModels[i], notDiff);
            }
            return legViewModels;
        }
    }
}
