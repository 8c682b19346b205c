/*
 * Builds the amenities panel for a sector: an aircraft entry from the transport and aircraft
 * types, then seat, power, food, WiFi and entertainment entries from the amenities response. Each
 * entry mapper first sets its icon, then fills title, extra text and state flags only when data
 * exists, with some falling back to a "no" text when data exists but yields no title.
 * ShowAmenities ends true when at least one entry holds information.
 */
using System.Collections.Generic;
using System.Linq;
using BRIRIBEX.Web.Models.Amenities;
using Dormevel.Mobile.Core.BL.Data.Models.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.FlightAmenities;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Formatters;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Mappers
{
	public static class SectorAmenitiesConverter
	{
		/// <summary>
		/// A null container yields a new view model with nothing set here.
		/// </summary>
		public static AmenitiesViewModel<TAmenity> ConvertToViewModel<TAmenity>(
			IAmenitesInfoContainer amenitiesContainer)
			where TAmenity : AmenityViewModel, new()
		{
			var viewModel = new AmenitiesViewModel<TAmenity>();

			if (amenitiesContainer == null)
			{
				return viewModel;
			}

			viewModel.TransportType = amenitiesContainer.TransportTypeToConvert;

			viewModel.Aircraft.MapAircraftAmenity(amenitiesContainer);

			var amenities = amenitiesContainer.AmenitiesToConvert;
			if (amenities == null)
			{
				// Without an amenities response only the aircraft entry can make the panel
				// visible, and the other entries are not mapped at all.
				viewModel.ShowAmenities = !viewModel.Aircraft.IsNoInfo;
				return viewModel;
			}

			viewModel.Seat.MapSeatAmenity(amenities);
			viewModel.Power.MapPowerAmenity(amenities.Power);
			viewModel.Food.MapFoodAmenity(amenities.Food);
			viewModel.Wifi.MapWifiAmenity(amenities.WiFi);
			viewModel.Entertainment.MapEntertainmentAmenity(amenities.Entertainment);

			viewModel.ShowAmenities = !viewModel.Aircraft.IsNoInfo
				|| !viewModel.Seat.IsNoInfo
				|| !viewModel.Power.IsNoInfo
				|| !viewModel.Food.IsNoInfo
				|| !viewModel.Wifi.IsNoInfo
				|| !viewModel.Entertainment.IsNoInfo;

			return viewModel;
		}

		/// <summary>
		/// The entry counts as informative only when the aircraft type text is non-empty; the icon
		/// and extra text do not affect that. Example: transport Bus with an empty aircraft type
		/// gives the bus icon but InActive state, IsNoInfo true and no brief display.
		/// </summary>
		private static void MapAircraftAmenity(this AmenityViewModel viewModel, IAmenitesInfoContainer amenitiesContainer)
		{
			viewModel.AmenityIcon = GetAircraftTypeIcon(amenitiesContainer);
			viewModel.DescriptionTitle = amenitiesContainer.AircraftTypeToConvert;

			if (amenitiesContainer.AmenitiesToConvert != null)
			{
				viewModel.DescriptionExtra = FlightAmenitiesFormatter
					.FormatAircraftAmenityDescriptions(amenitiesContainer.AmenitiesToConvert).JoinStrings();
			}

			var hasValue = !string.IsNullOrEmpty(viewModel.DescriptionTitle);

			viewModel.IconState = hasValue ? AmenityIconState.Active : AmenityIconState.InActive;
			viewModel.IsNoInfo = !hasValue;
			viewModel.ShowInBrief = hasValue;
			viewModel.IsAmenityDescriptionActive = hasValue;
		}

		/// <summary>
		/// Seat data without a formatted title leaves only the icon set, unlike power and food,
		/// which fall back to a "no" text.
		/// </summary>
		private static void MapSeatAmenity(this AmenityViewModel viewModel, AmenitiesNativeApiResponse amenities)
		{
			viewModel.AmenityIcon = AmenityIcon.Seat;
			
			var seat = amenities.Seat;
			if (seat == null)
			{
				return;
			}

			if (viewModel.MapDescription(seat))
			{
				viewModel.DescriptionExtra = FlightAmenitiesFormatter
					.FormatSeatAmenityDescriptions(amenities).ToArray().JoinStrings();
				viewModel.IconState = AmenityIconState.Active;
				viewModel.IsNoInfo = false;
				viewModel.ShowInBrief = true;
				viewModel.IsAmenityDescriptionActive = true;
			}
		}

		/// <summary>
		/// Any power data marks the entry as informative and shown in brief, even when it ends up
		/// as the no-power text; the icon turns active only for a cost that includes Free.
		/// </summary>
		private static void MapPowerAmenity(this AmenityViewModel viewModel, PowerNativeApiResponse powerNative)
		{
			viewModel.AmenityIcon = AmenityIcon.Power;

			if (powerNative == null)
			{
				return;
			}

			viewModel.IsNoInfo = false;
			viewModel.ShowInBrief = true;

			if (viewModel.MapDescription(powerNative))
			{
				viewModel.MapActiveIconIfFreeCost(powerNative);
			}
			else
			{
				viewModel.DescriptionTitle = AmenityStrings.No_Power;
			}
		}

		/// <summary>
		/// Follows the same rules as power, with the no-meals text as fallback.
		/// </summary>
		private static void MapFoodAmenity(this AmenityViewModel viewModel, FoodNativeApiResponse foodNative)
		{
			viewModel.AmenityIcon = AmenityIcon.Food;

			if (foodNative == null)
			{
				return;
			}

			viewModel.IsNoInfo = false;
			viewModel.ShowInBrief = true;

			if (viewModel.MapDescription(foodNative))
			{
				viewModel.MapActiveIconIfFreeCost(foodNative);
			}
			else
			{
				viewModel.DescriptionTitle = AmenityStrings.No_Meals;
			}
		}

		private static void MapWifiAmenity(this AmenityViewModel viewModel, WiFiNativeApiResponse wifiNative)
		{
			viewModel.AmenityIcon = AmenityIcon.WiFi;

			if (wifiNative == null)
			{
				return;
			}

			viewModel.IsNoInfo = false;
			viewModel.ShowInBrief = true;

			// Connectivity other than WiFi is shown as no WiFi, yet still counts as information.
			if (wifiNative.ConnectivityAvailableType != ConnectivityAvailableTypeNativeApiResponse.WiFi)
			{
				viewModel.DescriptionTitle = AmenityStrings.No_WiFi;
				return;
			}

			if (viewModel.MapDescription(wifiNative))
			{
				// Unlike power and food, any defined cost, paid or free, activates the icon.
				if (wifiNative.CostType != CostTypeNativeApiResponse.Undefined)
				{
					viewModel.IconState = AmenityIconState.Active;
					viewModel.IsAmenityDescriptionActive = true;
				}
			}
			else
			{
				viewModel.DescriptionTitle = AmenityStrings.No_WiFi;
			}
		}

		private static void MapEntertainmentAmenity(this AmenityViewModel viewModel,
			IEnumerable<EntertainmentNativeApiResponse> entertainments)
		{
			viewModel.AmenityIcon = AmenityIcon.Entertainment;

			// An empty sequence is treated like a missing one.
			if (entertainments == null || !entertainments.Any())
			{
				return;
			}

			viewModel.ShowInBrief = true;
			viewModel.IsNoInfo = false;
			viewModel.DescriptionExtra = entertainments.SelectMany(e => FlightAmenitiesFormatter.FormatAmenityDescriptions(e)).ToArray().JoinStrings();

			// The title comes from the first entertainment item only, while the extra text joins
			// the descriptions of all items; the icon activates when any item's cost includes
			// Free.
			if (!string.IsNullOrEmpty(viewModel.DescriptionExtra))
			{
				viewModel.DescriptionTitle = FlightAmenitiesFormatter.FormatAmenity(entertainments.FirstOrDefault());

				if (entertainments.Any(e => e.CostType.HasFlag(CostTypeNativeApiResponse.Free)))
				{
					viewModel.IconState = AmenityIconState.Active;
					viewModel.IsAmenityDescriptionActive = true;
				}
			}
			else
			{
				viewModel.DescriptionTitle = AmenityStrings.No_Entertainment;
			}
		}

		/// <summary>
		/// Writes the formatted title only when it is non-empty and reports whether it did, leaving
		/// any earlier title in place otherwise.
		/// </summary>
		private static bool MapDescription(this AmenityViewModel viewModel, AmenityNativeApiResponse amenity)
		{
			var titleValue = FlightAmenitiesFormatter.FormatAmenity(amenity);

			if (string.IsNullOrEmpty(titleValue))
			{
				return false;
			}

			viewModel.DescriptionTitle = titleValue;
			return true;
		}

		private static void MapActiveIconIfFreeCost(this AmenityViewModel viewModel, ICostType amenity)
		{
			// HasFlag means a combined cost value that includes Free also counts as free.
			if (amenity.CostType.HasFlag(CostTypeNativeApiResponse.Free))
			{
				viewModel.IconState = AmenityIconState.Active;
				viewModel.IsAmenityDescriptionActive = true;
			}
		}

		/// <summary>
		/// Joins with a newline; a null or empty sequence gives empty text.
		/// </summary>
		private static string JoinStrings(this IEnumerable<string> list)
		{
			if (list == null)
			{
				return string.Empty;
			}

			return string.Join("\n", list.ToArray());
		}

		/// <summary>
		/// Transport types other than aircraft, bus and train map to AmenityIcon.None.
		/// </summary>
		private static AmenityIcon GetAircraftTypeIcon(IAmenitesInfoContainer amenitiesContainer)
		{
			switch (amenitiesContainer.TransportTypeToConvert)
			{
				case AircraftTransportType.Aircraft:
					return AmenityIcon.Aircraft;
				case AircraftTransportType.Bus:
					return AmenityIcon.Bus;
				case AircraftTransportType.Train:
					return AmenityIcon.Train;
				default:
					return AmenityIcon.None;
			}
		}
	}
}
