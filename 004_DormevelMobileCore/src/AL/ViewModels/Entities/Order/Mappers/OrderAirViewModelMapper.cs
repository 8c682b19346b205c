/*
 * Decides where a fresh itinerary model goes for an order's air part: into AirItinerary while
 * nothing has changed, or into AirItineraryDiff once a change is found, with AirItinerary kept as
 * the baseline. After either branch, change detection and the schedule change type are recomputed
 * from the updated view model.
 */
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Mappers
{
	public static class OrderAirViewModelMapper
	{
		public static OrderAirViewModel Map(this OrderAirViewModel airViewModel,
			BRIRIBEX.Web.Models.Flights.ItineraryDetailsInnerModel airItineraryModel)
		{
			if (airItineraryModel == null)
			{
				return airViewModel;
			}

			if (airViewModel == null)
			{
				airViewModel = new OrderAirViewModel();
			}

			// Once a diff exists every later update goes to the diff, so the baseline stays as it
			// was until AirItineraryDiff is cleared. With no AirItinerary yet,
			// IsAirItineraryChanged returns false and the first mapping fills AirItinerary.
			if (airViewModel.AirItineraryDiff != null || IsAirItineraryChanged(airViewModel.AirItinerary, airItineraryModel))
			{
				// The baseline is passed as notDiff so newly created diff sectors inherit its
				// approved change flags.
				airViewModel.AirItineraryDiff = OrderAirItineraryViewModelMapper.Map(airViewModel.AirItineraryDiff, airItineraryModel, notDiff: airViewModel.AirItinerary);
			}
			else
			{
				airViewModel.AirItinerary = OrderAirItineraryViewModelMapper.Map(airViewModel.AirItinerary, airItineraryModel);
			}

			AirExtensions.DetectAmadeusChanges(airViewModel);

			airViewModel.ScheduleChangeType = AirExtensions.GetScheduleChangeType(airViewModel);

			return airViewModel;
		}

		/// <summary>
		/// Checks run in order and stop at the first hit: leg count, the schedule change property,
		/// any sector with status "D", total sector count, matching signatures, then best departure
		/// and arrival times of sectors matched by Equals.
		/// </summary>
		private static bool IsAirItineraryChanged(OrderAirItineraryViewModel itineraryViewModel,
			BRIRIBEX.Web.Models.Flights.ItineraryDetailsInnerModel itineraryModel)
		{
			if (itineraryViewModel?.Legs == null || itineraryModel?.Legs == null)
			{
				return false;
			}

			if (itineraryModel.Legs.Length != itineraryViewModel.Legs.Length)
			{
				return true;
			}

			if (itineraryModel.Properties.HasFlag(BRIRIBEX.Web.Models.Flights.ItineraryProperties.IsScheduleChange))
			{
				return true;
			}

			if (itineraryModel.Legs.Select(m => m.Sectors.Any(s => s.Status != null && s.Status.Equals("D", System.StringComparison.OrdinalIgnoreCase))).Any(s => s))
			{
				return true;
			}
			
			var ourSectorViewModels = itineraryViewModel.Legs.SelectMany(m => m.Sectors).ToArray();
			var modelSectors = itineraryModel.Legs.SelectMany(m => m.Sectors).ToArray();

			if (ourSectorViewModels.Length != modelSectors.Length)
			{
				return true;
			}

			// Intersect counts distinct signatures, so duplicates on the view model side also trip
			// the check. Example: three sectors of which only two signatures appear in the model
			// give 2, not 3, and the itinerary counts as changed.
			var matchingCountOfNumberSegments = ourSectorViewModels.Select(s => s.GetSignature())
				.Intersect(modelSectors.Select(OrderAirItinerarySectorViewModel.GetSignature))
				.Count();

			if (matchingCountOfNumberSegments != ourSectorViewModels.Length)
			{
				return true;
			}

			foreach (var ourSectorVM in ourSectorViewModels)
			{
				// A sector with no Equals match adds no time check.
				var modelSector = modelSectors.FirstOrDefault(s => ourSectorVM.Equals(s));
				if (modelSector != null)
				{
					if (modelSector.DepartureBest != ourSectorVM.DepartureDateBest ||
					    modelSector.ArrivalBest != ourSectorVM.ArrivalDateBest)
					{
						return true;
					}
				}
			}

			return false;
		}
	}
}
