/*
 * Turns a flight search API response into lists of itinerary view models with their legs, stops,
 * amenities, prices and tags. Map handles the outer response, and MapTripData does the main work
 * in a fixed order. It maps every leg group into one dictionary keyed by signature. It then maps
 * itinerary headers, dropping any without a usable first-passenger price, and sets group ids for
 * package itineraries. Finally it attaches a clone of each referenced leg to the kept itineraries
 * by position. Prices are converted to the user currency through CurrencyConverter.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Multiculture;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;
using Dormevel.Mobile.Core.Utils.Converters;
using System;
using System.Collections.Generic;
using System.Linq;
using BRIRIBEX.Web.Models.Amenities;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails.Highlights;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Mappers
{
    public static class FullResultsMapper
    {
        public static FullResultModel<T> Map<T>(AirItinerarySearchProgressNativeApiResponse dto, SearchModel searchModel)
            where T : BaseItineraryViewModel, new()
        {
            var result = new FullResultModel<T>();

            // A null response or null Result gives an empty itinerary list, with price prediction,
            // preselected dates and the banner flag left at their defaults.
            if (dto?.Result == null)
            {
                result.Itineraries = new List<T>(0);
                return result;
            }

            result.PricePrediction = dto.PricePrediction;
            result.PreselectedDates = dto.PreselectedDates;
            result.Itineraries = MapTripData<T>(dto.Result, searchModel);
            result.ShowCovidRestrictionsBanner = dto.Result.ShowCovidRestrictionsBanner;

            return result;
        }

        public static List<T> MapTripData<T>(AirItinerarySearchResultNativeApiModel dto, SearchModel searchModel)
            where T : BaseItineraryViewModel, new()
        {
            // Throws even when only Itineraries or Legs is null, and names dto as the parameter in
            // each case.
            if (dto == null || dto.Itineraries == null || dto.Legs == null)
            {
                throw new ArgumentNullException(nameof(dto));
            }

            List<List<ItineraryLegViewModel>> mappedLegs = MapLegs(dto.Legs);
            List<T> mappedItnies = MapItnies<T>(dto.Itineraries, searchModel);

            // The exact type is compared, so a subclass of PackageItineraryViewModel gets no group
            // ids.
            if (typeof(T) == typeof(PackageItineraryViewModel))
            {
                JoingGroups(mappedItnies, dto.ItnyGroups);
            }

            // Leg groups are flattened into one lookup, and ToDictionary throws ArgumentException
            // if two legs in any groups share a signature.
            Dictionary<string, ItineraryLegViewModel> allLegsDict = mappedLegs.SelectMany(x => x).ToDictionary(k => k.Signature, v => v);

            // Legs are joined by index against the itineraries kept by MapBaseItny, so dropped
            // itineraries do not shift the others.
            var keptItnies = dto.Itineraries.Where(HasPaxPrice).ToArray();
            // When the counts differ, no legs are attached and LegsData keeps whatever T's
            // constructor left. For example, with three headers where the middle one has a price
            // of -1, both sides hold two, and index 0 pairs with 0 and 1 with 1.
            if (keptItnies.Length == mappedItnies.Count)
            {
                JoinLegs(keptItnies, mappedItnies, allLegsDict);
            }

            return mappedItnies;
        }

        /// <summary>
        /// This must match the price guard in MapBaseItny, or the index pairing in MapTripData goes
        /// out of step. An amount of 0 is kept and -1 is dropped.
        /// </summary>
        private static bool HasPaxPrice(AirItineraryHeaderNativeApiModel itny)
        {
            PriceNativeApiModel priceDto = itny.Prices.FirstOrDefault(s => s.Applicability == PriceApplicabilityNativeApiModel.PerFirstPax);
            return priceDto != null && priceDto.Amount >= 0;
        }

        /// <summary>
        /// Pairs dto[i] with itineraries[i], so both must be in the same order and itineraries must
        /// have at least dto.Length items. A leg signature missing from allLegsDict throws
        /// KeyNotFoundException.
        /// </summary>
        internal static void JoinLegs<T>(BaseAirItnyHeaderModel[] dto, List<T> itineraries, Dictionary<string, ItineraryLegViewModel> allLegsDict)
            where T : BaseItineraryViewModel, new()
        {
            for (int i = 0; i < dto.Length; i++)
            {
                T itny = itineraries[i];
                BaseAirItnyHeaderModel dtoItny = dto[i];
                itny.LegsData = new List<ItineraryLegViewModel>(dtoItny.Legs.Count);

                for (int j = 0; j < dtoItny.Legs.Count; j++)
                {
                    AirItineraryLegHeaderNativeApiModel currentDtoLeg = dtoItny.Legs[j];
                    // Itineraries sharing a leg signature all read the same dictionary entry.
                    // FareOwnerId and baggage are therefore written to the clone, not to that
                    // entry.
                    var mappedLeg = allLegsDict[currentDtoLeg.Signature].Clone();

                    mappedLeg.FareOwnerId = currentDtoLeg.FareOwnerId;
                    MapBaggage(currentDtoLeg, mappedLeg);
                    // Runs after the per-itinerary fare owner and baggage values are assigned.
                    mappedLeg.InitProperties();

                    itny.LegsData.Add(mappedLeg);
                }
            }
        }

        private static void MapBaggage(AirItineraryLegHeaderNativeApiModel dtoLeg, ItineraryLegViewModel mappedLeg)
        {
            // A null baggage entry or a negative piece count leaves the checked-baggage amenity
            // untouched. For Pcs 0, it is visible but inactive. For Pcs 2, Pieces is 2 and it is
            // both visible and active.
            if (dtoLeg.CheckedBaggage != null && dtoLeg.CheckedBaggage.Pcs >= 0)
            {
                mappedLeg.Amenities.CheckedBaggage.Pieces = dtoLeg.CheckedBaggage.Pcs;
                mappedLeg.Amenities.CheckedBaggage.Visible = true;
                mappedLeg.Amenities.CheckedBaggage.IsActive = dtoLeg.CheckedBaggage.Pcs > 0;
            }

            // Called whether or not baggage was set.
            mappedLeg.Amenities.InitProperties();
        }

        /// <summary>
        /// Keeps the outer grouping and order of the response. MapTripData only uses the result
        /// flattened.
        /// </summary>
        internal static List<List<ItineraryLegViewModel>> MapLegs(IList<IList<AirFlightLegHeaderNativeApiModel>> legs)
        {
            var result = new List<List<ItineraryLegViewModel>>(legs.Count);

            for (int i = 0; i < legs.Count; i++)
            {
                result.Add(MapLegs(legs[i]));
            }

            return result;
        }

        private static List<ItineraryLegViewModel> MapLegs(IList<AirFlightLegHeaderNativeApiModel> legs)
        {
            var mappedLegs = new List<ItineraryLegViewModel>(legs.Count);

            for (int i = 0; i < legs.Count; i++)
            {
                mappedLegs.Add(MapLeg(legs[i]));
            }

            return mappedLegs;
        }

        private static ItineraryLegViewModel MapLeg(AirFlightLegHeaderNativeApiModel legDto)
        {
            var mappedLeg = new ItineraryLegViewModel
            {
                Signature = legDto.Signature,
                DepartureDateTime = legDto.DepartureDate,
                ArrivalDateTime = legDto.ArrivalDate,
                DepartureLocationId = legDto.DepartureLocationId,
                ArrivalLocationId = legDto.ArrivalLocationId,
                TravelDurationHours = legDto.TravelDurationHours,
                Stops = MapStops(legDto.Stops)
            };

            mappedLeg.NumberOfStops = mappedLeg.Stops.Count;
            // LayoverType is tested as flags, so a single stop with both airport change and
            // overnight bits sets both HasAirportChange and HasOvernightRequired.
            mappedLeg.HasAirportChange = mappedLeg.Stops.Any(s => s.LayoverType.HasFlag(LayoverTypeNativeApiModel.AirportChangeRequired));
            mappedLeg.HasOvernightRequired = mappedLeg.Stops.Any(s => s.LayoverType.HasFlag(LayoverTypeNativeApiModel.OvernightRequired));
            mappedLeg.HasTightConnection = mappedLeg.Stops.Any(s => s.LayoverType.HasFlag(LayoverTypeNativeApiModel.TightConnection));
            mappedLeg.Amenities = MapAmenities(legDto.Amenities);
            // Highlights are built from the raw amenities DTO, which may be null, and not from the
            // mapped Amenities.
            mappedLeg.Highlights = HighlightsHelper.GetHighlights(legDto.Amenities);

            return mappedLeg;
        }

        private static List<StopViewModel> MapStops(IList<StopInfoSearchNativeApiModel> stopsDto)
        {
            var mappedStops = new List<StopViewModel>();

            // Null or empty input yields an empty list rather than null, so MapLeg can read Count
            // and Any directly.
            if (stopsDto == null || stopsDto.Count == 0)
            {
                return mappedStops;
            }

            for (var i = 0; i < stopsDto.Count; i++)
            {
                var dtoStop = stopsDto[i];
                var mappedStop = new StopViewModel
                {
                    StartLocationId = dtoStop.StartStopLocationId,
                    EndLocationId = dtoStop.EndStopLocationId,
                    LayoverType = dtoStop.LayoverType,
                    IsIntermediateStop = dtoStop.IsIntermediateStop
                };

                mappedStops.Add(mappedStop);
            }

            return mappedStops;
        }

        /// <summary>
        /// A null DTO returns all-default amenities. Otherwise Meal is always marked visible, and
        /// the other amenities only when their DTO part is present. Entertainment also needs at
        /// least one entry.
        /// </summary>
        internal static LegAmenitiesViewModel MapAmenities(AmenitiesNativeApiResponse amenitiesDto)
        {
            var mappedAmenities = new LegAmenitiesViewModel();

            if (amenitiesDto == null)
            {
                return mappedAmenities;
            }

            if (amenitiesDto.Entertainment != null && amenitiesDto.Entertainment.Any())
            {
                mappedAmenities.Entertainment.Visible = true;
                // Entertainment is active if any one entry is free, even when others cost money.
                mappedAmenities.Entertainment.IsActive = amenitiesDto.Entertainment.Any(e => e.CostType == BRIRIBEX.Web.Models.Amenities.CostTypeNativeApiResponse.Free);
            }

            mappedAmenities.Meal.Visible = true;

            if (amenitiesDto.Food != null)
            {
                // The meal-type flags are compared as an int, so any set flag counts. A meal with
                // nonzero types but a paid cost type is shown but inactive.
                mappedAmenities.Meal.IsActive = (int)amenitiesDto.Food.AircraftMealTypes != 0 && amenitiesDto.Food.CostType == CostTypeNativeApiResponse.Free;
            }

            if (amenitiesDto.Power != null)
            {
                mappedAmenities.Outlets.Visible = true;
                // Any outlet type flag makes outlets active.
                mappedAmenities.Outlets.IsActive = (int)amenitiesDto.Power.OutletTypes != 0;
            }

            if (amenitiesDto.WiFi != null)
            {
                mappedAmenities.Wifi.Visible = true;
                mappedAmenities.Wifi.IsActive = amenitiesDto.WiFi.ConnectivityAvailableType == ConnectivityAvailableTypeNativeApiResponse.WiFi;
            }

            return mappedAmenities;
        }

        private static List<T> MapItnies<T>(IList<AirItineraryHeaderNativeApiModel> itniesDto, SearchModel searchModel) where T : BaseItineraryViewModel, new()
        {
            // The mapping args are computed once from searchModel and shared by every header.
            // Headers rejected by MapBaseItny are skipped, so the result can be shorter than
            // itniesDto.
            var mappedItnies = new List<T>(itniesDto.Count);
            var args = new ItnyMappingArgs
            {
                PaxCnt = searchModel.PassengersCount,
                IsMixedPaxType = searchModel.Children > 0 || searchModel.Infants > 0,
                IsFlexibleSearch = searchModel.IsFlexibleSearch()
            };

            foreach (var itnyDto in itniesDto)
            {
                var mappedItny = new T();

                if (MapBaseItny(mappedItny, itnyDto, args))
                {
                    mappedItnies.Add(mappedItny);
                }
            }

            return mappedItnies;
        }

        /// <summary>
        /// Returns false to drop the header before any model field is written. Otherwise it fills
        /// the model and returns true.
        /// </summary>
        private static bool MapBaseItny(BaseItineraryViewModel model, AirItineraryHeaderNativeApiModel dto, ItnyMappingArgs mappingArgs)
        {
            PriceNativeApiModel priceDto = dto.Prices.FirstOrDefault(s => s.Applicability == PriceApplicabilityNativeApiModel.PerFirstPax);

            if (priceDto == null || priceDto.Amount < 0)
            {
                return false;
            }

            model.PassengerPrice = MapPrice(priceDto);
            // PaxCount is set here before MapTotalPrice, which multiplies by it.
            model.PaxCount = mappingArgs.PaxCnt;

            if (mappingArgs.IsMixedPaxType)
            {
                // A total price is only computed when children or infants are searched. Otherwise
                // ShowTotalPrice stays at its default.
                MapTotalPrice(model, dto.Prices);
            }

            model.Id = dto.Id;

            // In a flexible search IsAlternativeDate is not copied and keeps its default.
            if (!mappingArgs.IsFlexibleSearch)
            {
                model.IsAlternativeDate = dto.IsAlternativeDate;
            }

            model.Value = dto.Value;
            model.Signature = dto.ItinerarySignature;
            model.Penalty = MapPenalty(dto.Prices);

            ParseTags(model, dto.Tags);
            return true;
        }

        private static void MapTotalPrice(BaseItineraryViewModel model, IList<PriceNativeApiModel> dto)
        {
            PriceNativeApiModel priceDto = dto.FirstOrDefault(s => s.Applicability == PriceApplicabilityNativeApiModel.AvgAllPax);

            // A missing average price, or one of zero or less, leaves ShowTotalPrice unset and no
            // total.
            if (priceDto == null || priceDto.Amount <= 0)
            {
                return;
            }

            model.ShowTotalPrice = true;
            AmountModel convertedAmount = CurrencyConverter.ToUserCurrency(priceDto.Currency, priceDto.Amount);

            // The converted per-passenger average is multiplied by passenger count. For example,
            // an average converting to 90 with PaxCount 3 gives 270.
            model.TotalPriceAmount = convertedAmount.AmountValue * model.PaxCount;
        }

        internal static PriceModel MapPrice(PriceNativeApiModel dto)
        {
            AmountModel convertedAmount = CurrencyConverter.ToUserCurrency(dto.Currency, dto.Amount);

            var viewModel = new PriceModel
            {
                AmountValue = convertedAmount.AmountValue,
                Applicability = dto.Applicability,
                Currency = convertedAmount.Currency
            };

            return viewModel;
        }

        /// <summary>
        /// Returns null when no penalty price exists. Unlike the passenger price, a negative
        /// penalty amount is still converted.
        /// </summary>
        internal static PriceModel MapPenalty(IList<PriceNativeApiModel> prices)
        {
            PriceNativeApiModel penaltyDto = prices.FirstOrDefault(p => p.Applicability == PriceApplicabilityNativeApiModel.PenaltyPerFirstPax);

            if (penaltyDto == null)
            {
                return null;
            }

            AmountModel convertedAmount = CurrencyConverter.ToUserCurrency(penaltyDto.Currency, penaltyDto.Amount);

            var viewModel = new PriceModel
            {
                AmountValue = convertedAmount.AmountValue,
                Applicability = penaltyDto.Applicability,
                Currency = convertedAmount.Currency
            };

            return viewModel;
        }

        /// <summary>
        /// Tags are applied in list order, so a later value tag or itinerary-type tag replaces an
        /// earlier one. A key passing IsTag is not tested against the other branches.
        /// </summary>
        internal static void ParseTags(BaseItineraryViewModel model, IList<ItineraryTagNativeApiModel<int?>> tagsDto)
        {
            if (tagsDto == null || tagsDto.Count == 0)
            {
                return;
            }

            for (int i = 0; i < tagsDto.Count; i++)
            {
                ItineraryTagNativeApiModel<int?> tag = tagsDto[i];

                if (tag.OrigKey.IsTag())
                {
                    model.ValueTag = new ValueTag { Tag = tag.OrigKey, Value = tag.Value };
                }
                else if (tag.OrigKey == ItineraryTagKeyNativeApiModel.CoronavirusWaiver)
                {
                    model.WaiverApplicable = true;
                }
                else if (tag.OrigKey.IsItnyType())
                {
                    model.HasItnyType = true;
                    model.ItineraryType = tag.OrigKey;
                }
            }
        }

        private static void JoingGroups<T>(List<T> itnies, IList<AirItineraryGroupSearchNativeApiModel> itnyGroups)
            where T : BaseItineraryViewModel, new()
        {
            if (itnyGroups == null || itnyGroups.Count == 0)
            {
                return;
            }

            // Join is an inner join on itinerary id. Itineraries with no group keep their GroupId,
            // and one matched by several groups ends with the last group's id.
            var itnyGroupPairs = itnies.Join(itnyGroups, itny => itny.Id, gr => gr.ItineraryId, (itny, gr) => new { Itny = itny, Group = gr });

            foreach (var pair in itnyGroupPairs)
            {
                pair.Itny.GroupId = pair.Group.GroupId;
            }
        }

        /// <summary>
        /// Per-search settings read from SearchModel once and passed to each MapBaseItny call.
        /// </summary>
        private sealed class ItnyMappingArgs
        {
            /// <summary>
            /// Passengers count
            /// </summary>
            public int PaxCnt;
            /// <summary>
            /// Has children/infants in pax
            /// </summary>
            public bool IsMixedPaxType;
            /// <summary>
            /// When set, MapBaseItny skips copying IsAlternativeDate.
            /// </summary>
            public bool IsFlexibleSearch;
        }
    }
}
