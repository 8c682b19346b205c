/*
 * Copies an itinerary model into an itinerary view model, creating the view model if needed,
 * rebuilding the passenger list from scratch and handing the existing legs plus the notDiff
 * baseline to the leg mapper so that legs and sectors can be updated from their earlier state.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using System.Linq;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Mappers
{
	public static class OrderAirItineraryViewModelMapper
	{
		public static OrderAirItineraryViewModel Map(
			this OrderAirItineraryViewModel itineraryViewModel,
			BRIRIBEX.Web.Models.Flights.ItineraryDetailsInnerModel itineraryModel, OrderAirItineraryViewModel notDiff = null)
		{
			if (itineraryModel == null)
			{
				return itineraryViewModel;
			}

			if (itineraryViewModel == null)
			{
				itineraryViewModel = new OrderAirItineraryViewModel();
			}

			itineraryViewModel.ItineraryId = itineraryModel.ItineraryId;
			itineraryViewModel.AirlineRecordLocatorsString = itineraryModel.AirlineRecordLocator;
			// A missing locator list becomes an empty array, so this property is not left null.
			itineraryViewModel.AirlineRecordLocatorsArray = itineraryModel.AirlineRecordLocators ?? new string[] { };
			itineraryViewModel.Passengers = itineraryModel.Passengers
				.Select(OrderAirItineraryPassengerViewModelMapper.Map).ToArray();
			// notDiff is passed down unchanged so sector mapping can take local flags from the
			// baseline itinerary.
			itineraryViewModel.Legs = OrderAirItineraryLegViewModelMapper.Map(itineraryViewModel.Legs,
				itineraryModel.Legs, notDiff).ToArray();
			itineraryViewModel.IsRoundTrip = itineraryModel.IsRoundTrip;
			itineraryViewModel.IsHighPriorityScheduleChange = itineraryModel.IsHasHighPriorityScheduleChange();
			itineraryViewModel.ScheduleChangeAlertReason = itineraryModel.ScheduleChangeAlertReason;

			return itineraryViewModel;
		}
	}
}
