/*
 * Fills a search-result itinerary view model from an offer-details response. MapFullModel
 * validates the response, sets the ids and a fresh negative group id, and parses the tags. It then
 * runs each leg through MapGeneralLegInfo, MapStops and MapAmenities, which calls MapBaggage, sums
 * the leg hours and ends with MapPrice. UpdateBaggage repeats only the baggage step on a model
 * that is already mapped, and MapLeg builds a single leg without baggage or price. Baggage lookups
 * index the first passenger's booking info by a running sector offset, so MapFullModel and
 * UpdateBaggage must advance that offset the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails.Highlights;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Utils.Converters;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Mappers
{
	public static class OfferToFullResultMapper
	{
		/// <summary>
		/// Shared by all calls. Each MapFullModel call decrements it before use, so the first
		/// itinerary gets -1, the next -2, and so on.
		/// </summary>
		static int _globalGroupId;

		internal static void MapFullModel<T>(
			T mappedItny,
			AirItineraryResponseBase offerDetailsItineraryDto,
			FlowType flowType
		) where T : BaseItineraryViewModel, new()
		{
			// The legs array and the passengers are both required, because the passengers feed the
			// baggage lookups and the price breakdown.
			if(offerDetailsItineraryDto?.AirItinerary?.Legs == null)
			{
				throw new ArgumentNullException(nameof(offerDetailsItineraryDto));
			}

			if(offerDetailsItineraryDto.AirItinerary.Passengers == null)
			{
				throw new ArgumentNullException(nameof(offerDetailsItineraryDto.AirItinerary.Passengers));
			}

			if(mappedItny == null)
			{
				throw new ArgumentNullException(nameof(mappedItny));
			}

			mappedItny.Id = offerDetailsItineraryDto.ItineraryId;
			mappedItny.Signature = offerDetailsItineraryDto.ItinerarySignature;
			mappedItny.Value = offerDetailsItineraryDto.AirItinerary.Value;
			_globalGroupId--;
			//It is temporal solution to include same offers in results without collection error
			mappedItny.GroupId = _globalGroupId;

			// ParseTags first resets ValueTag, HasItnyType and ItineraryType, so a reused model
			// does not keep tag values from an earlier mapping.
			ParseTags(offerDetailsItineraryDto?.AirItinerary?.Tags, mappedItny);

			// Reset so that the loop below sums from zero, even if the model already held a total.
			mappedItny.TravelDurationHrsTotal = 0;

			mappedItny.LegsData = new List<ItineraryLegViewModel>(offerDetailsItineraryDto.AirItinerary.Legs.Length);

			// Position of this leg's first sector in the sector numbering across the whole
			// itinerary, which is how booking info entries are indexed.
			var globalSectorOffsetIndex = 0;
			for(var i = 0; i < offerDetailsItineraryDto.AirItinerary.Legs.Length; i++)
			{
				var itnyLegViewModel = new ItineraryLegViewModel();
				var dtoLeg = offerDetailsItineraryDto.AirItinerary.Legs[i];

				// A leg without sectors aborts the whole mapping here, whereas UpdateBaggage only
				// stops at such a leg.
				if(dtoLeg?.Sectors == null || dtoLeg.Sectors.Length == 0)
				{
					throw new ArgumentException(nameof(dtoLeg));
				}

				MapGeneralLegInfo(itnyLegViewModel, dtoLeg);

				MapStops(itnyLegViewModel, dtoLeg);

				MapAmenities(offerDetailsItineraryDto, globalSectorOffsetIndex, itnyLegViewModel, dtoLeg);

				itnyLegViewModel.InitProperties();

				// Example: legs of 3.5 and 4 hours give a total of 7.5.
				mappedItny.TravelDurationHrsTotal += itnyLegViewModel.TravelDurationHours;

				mappedItny.LegsData.Add(itnyLegViewModel);

				// This adds Length per leg. For example, legs with 2 and 3 sectors
				// give offsets 0 and 2. UpdateBaggage must advance the offset the same way so both
				// find the same booking info entries.
				globalSectorOffsetIndex += dtoLeg.Sectors.Length;
			}

			// Price is mapped last, and it throws when no breakdown can be built from the
			// passengers.
			MapPrice(offerDetailsItineraryDto, mappedItny, flowType);
		}

		/// <summary>
		/// Reapplies checked baggage from a response onto legs that MapFullModel already built,
		/// pairing legs by position. The leg counts must match and be non-zero. A leg with no
		/// sectors ends the pass and leaves the later legs unchanged. The booking info index is the
		/// running sector offset plus the leg's primary sector index, the same sum that
		/// MapAmenities uses.
		/// </summary>
		internal static void UpdateBaggage<T>(
			T model,
			AirItineraryResponseBase offerDetailsItineraryDto
		) where T : BaseItineraryViewModel
		{
			if(model?.LegsData == null)
			{
				throw new ArgumentNullException(nameof(model));
			}

			if(offerDetailsItineraryDto?.AirItinerary?.Legs == null)
			{
				throw new ArgumentNullException(nameof(offerDetailsItineraryDto));
			}

			if(model.LegsData.Count != offerDetailsItineraryDto.AirItinerary.Legs.Length
			   || model.LegsData.Count == 0)
			{
				throw new InvalidOperationException("Different legs count or empty leg collection");
			}

			var globalSectorOffsetIndex = 0;
			for(var i = 0; i < model.LegsData.Count; i++)
			{
				var itnyLegViewModel = model.LegsData[i];
				var dtoLeg = offerDetailsItineraryDto.AirItinerary.Legs[i];

				if(dtoLeg?.Sectors == null || dtoLeg.Sectors.Length == 0)
				{
					return;
				}

				// Example: legs with 2 and 3 sectors and primary indexes 0 and 1 read booking info
				// entries 0 and 3.
				MapBaggage(offerDetailsItineraryDto, globalSectorOffsetIndex + dtoLeg.PrimarySectorIndex,
					itnyLegViewModel);

				globalSectorOffsetIndex += dtoLeg.Sectors.Length;
			}
		}

		/// <summary>
		/// Builds a standalone leg with times, locations, stops and the primary sector's marketing
		/// carrier, but no amenities, highlights or baggage. An out-of-range primary index leaves
		/// FareOwnerId unset by this method.
		/// </summary>
		internal static ItineraryLegViewModel MapLeg(AirFlightLegNativeApiModel dtoLeg)
		{
			var result = new ItineraryLegViewModel();
			if(dtoLeg?.Sectors == null || dtoLeg.Sectors.Length == 0)
			{
				throw new ArgumentException(nameof(dtoLeg));
			}

			MapGeneralLegInfo(result, dtoLeg);

			MapStops(result, dtoLeg);

			if(dtoLeg.PrimarySectorIndex >= 0 && dtoLeg.PrimarySectorIndex < dtoLeg.Sectors.Length)
			{
				var primarySector = dtoLeg.Sectors[dtoLeg.PrimarySectorIndex];
				result.FareOwnerId = primarySector.MarketingCarrierId;
			}

			result.InitProperties();

			return result;
		}

		/// <summary>
		/// Reads recognised tag keys into the model: value tags set ValueTag, the waiver key sets
		/// WaiverApplicable, and itinerary-type keys set HasItnyType and ItineraryType. Null tags
		/// and integers with no enum member are skipped. When several tags of one kind appear, the
		/// last one wins.
		/// </summary>
		internal static void ParseTags<T>(IList<ItineraryTag<int?>> tags, T result) where T : BaseItineraryViewModel, new()
		{
			// These defaults remain when tags is null or contains no recognised key.
			result.ValueTag = null;
			result.HasItnyType = false;
			result.ItineraryType = ItineraryTagKeyNativeApiModel.Custom;

			if(tags == null)
			{
				return;
			}

			foreach(var tag in tags)
			{
				if(tag == null)
				{
					continue;
				}

				var origKeyValue = (int)tag.OrigKey;

				// Skips integers that have no named member, so IsTag and IsItnyType are only asked
				// about defined keys.
				if(!Enum.IsDefined(typeof(ItineraryTagKeyNativeApiModel), origKeyValue))
				{
					continue;
				}

				var tKey = (ItineraryTagKeyNativeApiModel)origKeyValue;

				// The checks run in this order, so a key for which IsTag holds is never treated as
				// a waiver or an itinerary type.
				if(tKey.IsTag())
				{
					result.ValueTag = new ValueTag
									  {
										  Tag = (ItineraryTagKeyNativeApiModel)origKeyValue,
										  Value = tag.Value
									  };
				}
				else if(tKey == ItineraryTagKeyNativeApiModel.CoronavirusWaiver)
				{
					result.WaiverApplicable = true;
				}
				else if(tKey.IsItnyType())
				{
					result.HasItnyType = true;
					result.ItineraryType = (ItineraryTagKeyNativeApiModel)origKeyValue;
				}
			}
		}

		#region Mapping of leg info

		/// <summary>
		/// Takes the departure time and place from the first sector and the arrival from the last;
		/// a leg with one sector supplies both. Every caller in this class rejects legs without
		/// sectors beforehand, and this method relies on that.
		/// </summary>
		internal static void MapGeneralLegInfo(
			ItineraryLegViewModel mappedLeg,
			AirFlightLegNativeApiModel dtoLeg
		)
		{
			var departureSector = dtoLeg.Sectors.FirstOrDefault();
			var arrivalSector = dtoLeg.Sectors.Length > 1
								? dtoLeg.Sectors.LastOrDefault()
								: departureSector;

			mappedLeg.DepartureDateTime = departureSector.DepartureDate;

			mappedLeg.ArrivalDateTime = arrivalSector.ArrivalDate;

			mappedLeg.TravelDurationHours = dtoLeg.TravelDurationHours.GetSafe();

			mappedLeg.DepartureLocationId = departureSector.DepartureLocation.LocationId;

			mappedLeg.ArrivalLocationId = arrivalSector.ArrivalLocation.LocationId;

			mappedLeg.Signature = dtoLeg.GetLegSignature(true);
		}

		/// <summary>
		/// Lists the stops in travel order. For each sector it first adds that sector's
		/// intermediate stops, then, except after the last sector, a connection stop from its
		/// arrival to the next sector's departure with that sector's layover type. Example: sectors
		/// A→B with an intermediate stop at X, followed by B→C, give stops X and B→B, so
		/// NumberOfStops is 2.
		/// </summary>
		static void MapStops(
			ItineraryLegViewModel mappedLeg,
			AirFlightLegNativeApiModel dtoLeg
		)
		{
			// The flags are reset first so they describe only this leg.
			mappedLeg.Stops = new List<StopViewModel>();
			mappedLeg.NumberOfStops = 0;
			mappedLeg.HasAirportChange = false;
			mappedLeg.HasOvernightRequired = false;
			mappedLeg.HasTightConnection = false;

			for(var srcIdx = 0; srcIdx < dtoLeg.Sectors.Length; srcIdx++)
			{
				var flightSector = dtoLeg.Sectors[srcIdx];

				if(flightSector.Stops != null && flightSector.Stops.Count > 0)
				{
					for(var stopIdx = 0; stopIdx < flightSector.Stops.Count; stopIdx++)
					{
						var intermediateStopVM = new StopViewModel
												 {
													 StartLocationId = flightSector.Stops[stopIdx].Location.LocationId
												 };

						// An intermediate stop starts and ends at the same place and is always
						// Normal, so it never raises the flags below.
						intermediateStopVM.EndLocationId = intermediateStopVM.StartLocationId;
						intermediateStopVM.LayoverType = LayoverTypeNativeApiModel.Normal;
						intermediateStopVM.IsIntermediateStop = true;

						mappedLeg.Stops.Add(intermediateStopVM);
					}
				}

				// The last sector has no following sector, so its intermediate stops are added but
				// no connection stop.
				if(srcIdx == dtoLeg.Sectors.Length - 1)
				{
					break;
				}

				var stopVM = new StopViewModel
							 {
								 StartLocationId = flightSector.ArrivalLocation.LocationId,
								 LayoverType = flightSector.LayoverType,
								 EndLocationId = dtoLeg.Sectors[srcIdx + 1].DepartureLocation.LocationId
							 };

				mappedLeg.Stops.Add(stopVM);
			}

			mappedLeg.NumberOfStops = mappedLeg.Stops.Count;
			// LayoverType is tested as a flags value, so a single stop can raise more than one of
			// these three flags.
			mappedLeg.HasAirportChange = mappedLeg.Stops.Any(s =>
				s.LayoverType.HasFlag(LayoverTypeNativeApiModel.AirportChangeRequired));
			mappedLeg.HasOvernightRequired = mappedLeg.Stops.Any(s =>
				s.LayoverType.HasFlag(LayoverTypeNativeApiModel.OvernightRequired));
			mappedLeg.HasTightConnection = mappedLeg.Stops.Any(s =>
				s.LayoverType.HasFlag(LayoverTypeNativeApiModel.TightConnection));
		}
		#endregion

		#region Mapping of amenities
		/// <summary>
		/// Copies the primary sector's amenities, highlights and marketing carrier onto the leg,
		/// then adds baggage. When the primary index is out of range, the leg starts with null
		/// amenities, null highlights and an empty FareOwnerId; MapBaggage and the fallback below
		/// then fill in amenities and highlights.
		/// </summary>
		static void MapAmenities(
			AirItineraryResponseBase offerDetailsItineraryDto,
			int globalSectorOffsetIndex,
			ItineraryLegViewModel mappedLeg,
			AirFlightLegNativeApiModel dtoLeg
		)
		{
			mappedLeg.Amenities = null;
			mappedLeg.Highlights = null;
			mappedLeg.FareOwnerId = string.Empty;

			if(dtoLeg.PrimarySectorIndex >= 0 && dtoLeg.PrimarySectorIndex < dtoLeg.Sectors.Length)
			{
				var primarySector = dtoLeg.Sectors[dtoLeg.PrimarySectorIndex];
				mappedLeg.Amenities = FullResultsMapper.MapAmenities(primarySector.Amenities);
				mappedLeg.Highlights = HighlightsHelper.GetHighlights(primarySector.Amenities);
				mappedLeg.FareOwnerId = primarySector.MarketingCarrierId;
			}

			// MapBaggage runs before InitProperties because it creates Amenities when it is still
			// null, and the call below needs a non-null object.
			MapBaggage(offerDetailsItineraryDto, globalSectorOffsetIndex + dtoLeg.PrimarySectorIndex, mappedLeg);

			// Highlights ends up as an empty list rather than null when nothing was mapped.
			if(mappedLeg.Highlights == null)
			{
				mappedLeg.Highlights = new List<HighlightViewModel>();
			}

			mappedLeg.Amenities.InitProperties();
		}

		/// <summary>
		/// Sets checked-baggage pieces from the first passenger's booking info entry at
		/// bookingInfoIndex. A negative index, no passengers or booking info, an index past the
		/// end, or no baggage info each return early, leaving only a non-null Amenities. Example:
		/// Pcs 0 makes the baggage visible but inactive, while Pcs 2 makes it active.
		/// </summary>
		static void MapBaggage(
			AirItineraryResponseBase offerDetailsItineraryDto,
			int bookingInfoIndex,
			ItineraryLegViewModel mappedLeg
		)
		{
			if(mappedLeg.Amenities == null)
			{
				mappedLeg.Amenities = new LegAmenitiesViewModel();
			}

			// A primary index of -1 on the first leg, where the offset is 0, produces a negative
			// index here.
			if(bookingInfoIndex < 0)
			{
				return; // No any sector
			}

			//1. Ticket details
			var passengerInfo = offerDetailsItineraryDto?.AirItinerary?.Passengers?.FirstOrDefault();
			if(passengerInfo?.BookingInfo == null)
			{
				return;
			}

			//2. Baggage table for ticket details
			if(bookingInfoIndex >= passengerInfo.BookingInfo.Length)
			{
				return;
			}

			var bookingInfo = passengerInfo.BookingInfo[bookingInfoIndex];
			if(bookingInfo?.BaggageInfo == null)
			{
				return;
			}

			//3. Map booking details baggage info
			mappedLeg.Amenities.CheckedBaggage.Pieces = bookingInfo.BaggageInfo.Pcs;
			mappedLeg.Amenities.CheckedBaggage.Visible = true;
			mappedLeg.Amenities.CheckedBaggage.IsActive = bookingInfo.BaggageInfo.Pcs > 0;
		}
		#endregion

		#region Mapping of price
		/// <summary>
		/// Builds a price breakdown from the passengers for the display mode derived from the flow
		/// type, then converts the amounts into the user's currency. The passenger price uses the
		/// per-adult amount. A total is set only for mixed passenger types; otherwise
		/// TotalPriceAmount keeps whatever value it had.
		/// </summary>
		static void MapPrice<T>(AirItineraryResponseBase offerDetailsItineraryDto, T mappedItny, FlowType flowType) where T : BaseItineraryViewModel, new()
		{
			DisplayMode displayMode = DisplayModeUtils.ToDisplayMode(flowType);
			var priceBreakdown = PriceBreakdownViewModel.Create(offerDetailsItineraryDto.AirItinerary.Passengers, displayMode);

			if(priceBreakdown == null)
			{
				throw new InvalidOperationException("Can't map price");
			}

			var convertedPriceAmount = CurrencyConverter.ToUserCurrency(priceBreakdown.CurrencyISOCode, priceBreakdown.PerAdultAmount);
			mappedItny.PassengerPrice = new PriceModel
			{
				AmountValue = convertedPriceAmount.AmountValue,
				Applicability = PriceApplicabilityNativeApiModel.PerFirstPax,
				Currency = convertedPriceAmount.Currency
			};

			if(priceBreakdown.IsMixedPaxTypes)
			{
				var convertedTotalPriceAmount = CurrencyConverter.ToUserCurrency(priceBreakdown.CurrencyISOCode, priceBreakdown.TotalAmount);
				mappedItny.TotalPriceAmount = convertedTotalPriceAmount.AmountValue;
			}

			mappedItny.PaxCount = priceBreakdown.TotalPassengersCount;

			// The penalty comes from the adult part of the breakdown and is converted using the
			// breakdown's currency code.
			mappedItny.Penalty = MapPenalty(priceBreakdown.Adults.Penalty, priceBreakdown.CurrencyISOCode);
		}

		/// <summary>
		/// Converts a penalty into the user's currency and labels it as a penalty for the first
		/// passenger.
		/// </summary>
		static PriceModel MapPenalty(decimal penalty, string currency)
		{
			var convertedPenalty = CurrencyConverter.ToUserCurrency(currency, penalty);
			return new PriceModel
			{
				AmountValue = convertedPenalty.AmountValue,
				Applicability = PriceApplicabilityNativeApiModel.PenaltyPerFirstPax,
				Currency = convertedPenalty.Currency
			};
		}
		#endregion
	}
}
