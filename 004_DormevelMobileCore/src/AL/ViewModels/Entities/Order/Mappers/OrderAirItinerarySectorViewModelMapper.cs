/*
 * Copies one flight sector from a server itinerary model into a sector view model, reusing an
 * existing view model when one is given and creating a new one otherwise. Before any field is
 * overwritten, ResetLocalFlags compares a reference sector with the incoming model and decides
 * which locally approved change flags and viewed mark survive. The reference is the existing view
 * model itself or, for a newly created one, the matching sector of the notDiff itinerary, so a
 * sector rebuilt inside a diff keeps the approvals made on the baseline. The array overload pairs
 * each incoming model with an existing view model found by Equals and records its position as
 * SectorIndex.
 */
using System;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extension;
using Dormevel.Mobile.Core.BL.Data.Extensions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Mappers
{
	public static class OrderAirItinerarySectorViewModelMapper
	{
		public static OrderAirItinerarySectorViewModel Map(
			this OrderAirItinerarySectorViewModel sectorViewModel,
			BRIRIBEX.Web.Models.Flights.ItineraryDetailsInnerSectorModel sectorModel,
			OrderAirItineraryViewModel notDiff = null,
			int sectorIndex = 0)
		{
			// A null model leaves the view model untouched, even a null one, so callers can get
			// null back.
			if (sectorModel == null)
			{
				return sectorViewModel;
			}

			// isNewModel marks a view model with no earlier values of its own, and only in that
			// case is notDiff searched.
			var isNewModel = false;
			if (sectorViewModel == null)
			{
				sectorViewModel = new OrderAirItinerarySectorViewModel();
				isNewModel = true;
			}

			sectorViewModel.SectorId = sectorModel.SectorId;
			sectorViewModel.SectorVirtualId = sectorModel.VirtualSectorId;
			sectorViewModel.SectorIndex = sectorIndex;
			sectorViewModel.AircraftType = sectorModel.AircraftType;

			// A new view model's own fields are still defaults, so comparing against them would
			// say nothing about what was already approved; the first sector across all notDiff
			// legs whose Equals accepts the model is taken instead, and with no match the new view
			// model itself is the reference.
			var notDiffSicotorToCheck =
				isNewModel && notDiff != null ? notDiff.Legs.SelectMany(s => s.Sectors).FirstOrDefault(sec => sec.Equals(sectorModel)) : null;
			var sectorToCheck = notDiffSicotorToCheck ?? sectorViewModel;
			// Must run before Status and the other fields below are copied, because when the
			// reference is sectorViewModel itself it compares the old values with the new model;
			// run later, a status change to cancelled would compare equal and go unnoticed.
			ResetLocalFlags(sectorViewModel, sectorModel, sectorToCheck);

			// A null status is stored as empty text, while ResetLocalFlags skips its status step
			// whenever either status is null.
			sectorViewModel.Status = sectorModel.Status ?? string.Empty;
			sectorViewModel.SectorStatus = sectorModel.SectorStatus;
			sectorViewModel.MarketingCarrier = sectorModel.MarketingCarrier;
			sectorViewModel.MarketingCarrierId = sectorModel.MarketingCarrierId;
			sectorViewModel.OperatingCarrier = sectorModel.OperatingCarrier;
			sectorViewModel.OperatingCarrierId = sectorModel.OperatingCarrierId;
			sectorViewModel.MarketingFlightNumber = sectorModel.MarketingFlightNumber;
			sectorViewModel.OperatingFlightNumber = sectorModel.OperatingFlightNumber;
			sectorViewModel.DepartureDate = sectorModel.DepartureDate;
			sectorViewModel.DepartureLocation = sectorModel.DepartureLocation.CloneJson();
			sectorViewModel.DepartureGate = sectorModel.DepartureGate;
			sectorViewModel.DepartureTerminal = sectorModel.DepartureTerminal;
			sectorViewModel.ArrivalDate = sectorModel.ArrivalDate;
			sectorViewModel.ArrivalLocation = sectorModel.ArrivalLocation.CloneJson();
			sectorViewModel.ArrivalGate = sectorModel.ArrivalGate;
			sectorViewModel.ArrivalTerminal = sectorModel.ArrivalTerminal;
			sectorViewModel.GroundDurationHours = sectorModel.GroundDurationHours;
			sectorViewModel.FlightDurationHours = sectorModel.FlightDurationHours;
			sectorViewModel.FlightCabinType = sectorModel.CabinTypeValue;
			sectorViewModel.Baggage = sectorModel.Baggage;
			sectorViewModel.Seats = sectorModel.Seats;
			sectorViewModel.OperationalTimes = sectorModel.OperationalTimes.CloneJson();
			sectorViewModel.IsDomestic = sectorModel.IsDomestic();
			sectorViewModel.IsAirportChangeRequired = sectorModel.AirportChangeRequired;
			sectorViewModel.IsNotLastSector = sectorModel.IsNotLastSector;
			sectorViewModel.IsHighPriorityScheduleChange = sectorModel.IsScheduleChange;
			sectorViewModel.IsReviewNotify = sectorModel.IsReviewNotify;
			sectorViewModel.IsStopSector = IsStopSector(sectorModel);
			sectorViewModel.AllowedBaggageKnown = sectorModel.AllowedBaggageKnown;
			sectorViewModel.BaggageAllowType = sectorModel.BaggageAllowType;
			sectorViewModel.BaggageAllowTypeValue = sectorModel.BaggageAllowTypeValue;
			sectorViewModel.BaggageAllowUnits = sectorModel.BaggageAllowUnits;
			sectorViewModel.FareOwnerCarrierID = sectorModel.FareOwnerCarrierID;
			sectorViewModel.IsAuxiliaryBaggageInfoAvailable =
				sectorModel.AuxiliaryBaggageInfo?.IsAuxiliaryBaggageInfoAvailable() ?? false;
			sectorViewModel.Amenities = SectorAmenitiesConverter.ConvertToViewModel<AmenityViewModel>(sectorModel);
			sectorViewModel.Deactivated = sectorModel.Deactivated;

			return sectorViewModel;
		}

		/// <summary>
		/// Starts from the reference sector's LocalApprovedChanges and calls Unset for each kind of
		/// change the model shows anew, also setting IsViewed to false so the change is surfaced
		/// again. Example: a reference DepartureDateBest that differs from the model's
		/// DepartureBest unsets DepartureChanges and clears IsViewed, while an unchanged arrival
		/// keeps its ArrivalChanges approval.
		/// </summary>
		private static void ResetLocalFlags(OrderAirItinerarySectorViewModel sectorViewModel,
			BRIRIBEX.Web.Models.Flights.ItineraryDetailsInnerSectorModel sectorModel, OrderAirItinerarySectorViewModel sectorToCheck)
		{
			// With any argument null nothing is copied, so the view model keeps whatever flags it
			// already had.
			if (sectorViewModel == null || sectorModel == null || sectorToCheck == null)
			{
				return;
			}

			sectorViewModel.LocalApprovedChanges = sectorToCheck.LocalApprovedChanges;

			if (sectorToCheck.DepartureDateBest != sectorModel.DepartureBest)
			{
				sectorViewModel.LocalApprovedChanges = sectorViewModel.LocalApprovedChanges
					.Unset(FlightStatusTypeEnum.DepartureChanges);

				sectorViewModel.IsViewed = false;
			}

			if (sectorToCheck.ArrivalDateBest != sectorModel.ArrivalBest)
			{
				sectorViewModel.LocalApprovedChanges = sectorViewModel.LocalApprovedChanges
					.Unset(FlightStatusTypeEnum.ArrivalChanges);

				sectorViewModel.IsViewed = false;
			}

			// The status step needs both statuses; the date steps above have already run by this
			// point.
			if (sectorModel.Status == null || sectorToCheck.Status == null)
			{
				return;
			}
			
			// Only a status that differs ignoring case counts; a new "C" unsets Canceled, a new
			// "D" unsets Diverted, and any other new status leaves the copied flags alone.
			if (!string.Equals(sectorToCheck.Status, sectorModel.Status, StringComparison.OrdinalIgnoreCase))
			{
				if (string.Equals(sectorModel.Status, "C", StringComparison.OrdinalIgnoreCase))
				{
					sectorViewModel.LocalApprovedChanges = sectorViewModel.LocalApprovedChanges
						.Unset(FlightStatusTypeEnum.Canceled);

					sectorViewModel.IsViewed = false;
				}

				if (string.Equals(sectorModel.Status, "D", StringComparison.OrdinalIgnoreCase))
				{
					sectorViewModel.LocalApprovedChanges = sectorViewModel.LocalApprovedChanges
						.Unset(FlightStatusTypeEnum.Diverted);

					sectorViewModel.IsViewed = false;
				}
			}
		}

		/// <summary>
		/// A sector is a stop sector when its virtual id is strictly longer than its real id; for
		/// example ids "12" and "12-1" give true, equal lengths give false, and a missing id gives
		/// false.
		/// </summary>
		private static bool IsStopSector(BRIRIBEX.Web.Models.Flights.ItineraryDetailsInnerSectorModel sectorModel)
		{
			if (sectorModel.VirtualSectorId == null || sectorModel.SectorId == null)
			{
				return false;
			}

			return sectorModel.VirtualSectorId.Length > sectorModel.SectorId.Length;
		}

		/// <summary>
		/// Returns a new array with one view model per incoming model, in the models' order;
		/// existing view models that match no model are dropped. If two models match the same
		/// existing view model, both slots hold that one instance, left with the values of the
		/// later model.
		/// </summary>
		public static System.Collections.Generic.IEnumerable<OrderAirItinerarySectorViewModel> Map(
			this OrderAirItinerarySectorViewModel[] sectorViewModels,
			BRIRIBEX.Web.Models.Flights.ItineraryDetailsInnerSectorModel[] sectorModels, OrderAirItineraryViewModel notDiff = null)
		{
			OrderAirItinerarySectorViewModel[] newSectorViewModels = new OrderAirItinerarySectorViewModel[sectorModels.Length];

			for (var i = 0; i < sectorModels.Length; i++)
			{
				// With no existing array every sector is created in Map, so its local flags
				// come from the matching sector in notDiff.
				var sectorViewModel = sectorViewModels == null
					? null
					: System.Linq.Enumerable.FirstOrDefault(sectorViewModels, s => s.Equals(sectorModels[i]));
				newSectorViewModels[i] = Map(sectorViewModel, sectorModels[i], notDiff, i);
			}

			return newSectorViewModels;
		}
	}
}
