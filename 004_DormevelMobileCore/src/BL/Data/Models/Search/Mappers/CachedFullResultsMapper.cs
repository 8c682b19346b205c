/*
 * Turns a cached native air-search response into view models. Map copies the cache metadata and
 * passes the search body to MapItnies, which builds one PackageItineraryViewModel per raw
 * itinerary through MapItny. MapItny fills prices and type and value tags, then builds legs
 * through MapLegs and MapLeg, whose baggage details come from MapLegAmenities and
 * MapCheckedBaggage. Every leg picks its own sectors from the search's shared FlightSectors list.
 * Dates read once from the resolved ISearchWizard decide whether each itinerary is flagged as an
 * alternative date.
 */
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Models.Multiculture;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;
using Dormevel.Mobile.Core.Utils.Converters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Mappers
{
    public static class CachedFullResultsMapper
    {
        /// <summary>
        /// Returns null when the response or its AirItinerarySearch is missing. Otherwise the
        /// result carries an Itineraries list, which is empty if the search had no itineraries or
        /// no flight sectors.
        /// </summary>
        public static CachedSearchResults Map(this AirItineraryCachedSearchNativeApiResponse dto)
        {
            if (dto?.AirItinerarySearch == null)
            {
                return null;
            }

            var cache = new CachedSearchResults
            {
                DatePosted = dto.DatePosted,
                Ttl = dto.Ttl,
                CacheSignature = dto.CacheSignature,
                Itineraries = MapItnies(dto.AirItinerarySearch)
            };

            return cache;
        }
        private static List<PackageItineraryViewModel> MapItnies(AirItinerarySearchNativeApiResponse dto)
        {
            var result = new List<PackageItineraryViewModel>();

            // Both itineraries and flight sectors are required, because legs are resolved against
            // the shared sector list. When either is missing or empty, an empty list is returned
            // rather than null.
            if (dto?.Itineraries == null || dto.Itineraries.Count == 0 ||
                dto.FlightSectors == null || dto.FlightSectors.Count == 0)
            {
                return result;
            }

            // The search criteria come from the ISearchWizard in the IoC container. It is resolved
            // once per call and read before the loop, so every itinerary is compared against the
            // same dates.
            var searchWizard = App.IoCContainer.Resolve<BL.SearchFlights.Contracts.ISearchWizard>();
            var targetDepartureDate = searchWizard.GetDepartureDate(-1);
            var targetArrivalDate = searchWizard.GetReturnDate();
            var isFlexibleSearch = searchWizard.GetSearchModel()?.IsFlexibleSearch() ?? false;
            foreach (var rawItny in dto.Itineraries)
            {
                var itny = MapItny(rawItny, dto, targetDepartureDate, targetArrivalDate, isFlexibleSearch);
                result.Add(itny);
            }

            return result;
        }

        private static PackageItineraryViewModel MapItny(AirItineraryNativeApiResponse rawItny, AirItinerarySearchNativeApiResponse dto, DateTime? targetDepartureDate, DateTime? targetArrivalDate, bool isFlexibleSearch)
        {
            var itny = new PackageItineraryViewModel
            {
                Id = rawItny.Id,
            };

            // Prices are set first; MapPrices leaves them unset when the itinerary has no
            // passengers.
            MapPrices(itny, rawItny);

            // HasItnyType is true only when the type maps to an itinerary type; Custom (no type) is none.
            var itnyType = rawItny.Type.GetTagKeyFromItnyType();
            itny.ItineraryType = itnyType;
            itny.HasItnyType = itnyType.IsItnyType();

            var valueTag = rawItny.Tags.GetTagKeyFromValueTag();
            // ValueTag is assigned only when the mapped tag passes IsTag; otherwise this method
            // does not touch it.
            if (valueTag.Tag.IsTag())
            {
                itny.ValueTag = valueTag;
            }

            // Legs are stored on the view model and also kept locally for the trip-type check
            // below.
            var legs = itny.LegsData = MapLegs(rawItny, dto);
            if (legs.Count > 0)
            {
                TripType type;
                // The trip type is inferred from where the legs start and end. Two legs whose
                // first departure equals the last arrival, such as A to B then B to A, give
                // RoundTrip. More than one leg ending somewhere other than the start, such as A to
                // B then B to C, gives MultiCity.
                if (legs.Count == 2 &&
                    legs.First().DepartureLocationId == legs.Last().ArrivalLocationId)
                {
                    type = TripType.RoundTrip;
                }
                else if (legs.Count > 1 &&
                    legs.First().DepartureLocationId != legs.Last().ArrivalLocationId)
                {
                    type = TripType.MultiCity;
                }
                else
                {
                    type = TripType.OneWay;
                }
                // An itinerary counts as an alternative date when its first leg departs on a day
                // other than the target departure date. For a round trip, it also counts when the
                // last leg departs on a day other than the target return date. For example, a
                // first leg leaving one day after the target date gives true.
                itny.IsAlternativeDate = legs.FirstOrDefault().DepartureDateTime.Date != targetDepartureDate.Value.Date ||
                    (type == TripType.RoundTrip &&
                    legs.LastOrDefault().DepartureDateTime.Date != targetArrivalDate);
            }
            // InitProperties runs only after every field above has been set.
            itny.InitProperties();
            return itny;
        }

        private static void MapPrices(PackageItineraryViewModel itny, AirItineraryNativeApiResponse rawItny)
        {
            // Without passengers, neither the price fields nor PaxCount are written.
            if (rawItny.Passengers == null || rawItny.Passengers.Count == 0)
            {
                return;
            }

            itny.PaxCount = rawItny.Passengers.Count;

            // The currency code comes from the first passenger's first accounting line, or is an
            // empty string when there is none. The same code is applied to both converted prices.
            var accountingLines = rawItny.Passengers.FirstOrDefault().AccountingLines;
            var sCurrency = accountingLines?.FirstOrDefault()?.Currency ?? string.Empty;

            // The per-adult amount from GetPricePerAdult is converted into the user's currency and
            // marked as applying to the first passenger.
            var pricePerAdultAmountModel = CurrencyConverter.ToUserCurrency(sCurrency, PassengerNativeApiResponse.GetPricePerAdult(rawItny.Passengers));

            itny.PassengerPrice = new PriceModel
            {
                AmountValue = pricePerAdultAmountModel.AmountValue,
                Currency = pricePerAdultAmountModel.Currency,
                Applicability = BL.Data.Models.Search.PriceApplicabilityNativeApiModel.PerFirstPax
            };

            // A total is shown only when some passenger has a DefaultPtc whose type is not Adult.
            // Two adults and a child give true; two adults give false, and then TotalPriceAmount
            // and ShowTotalPrice are left untouched. Passengers lacking Person or DefaultPtc count
            // toward neither case.
            var showTotalPrice = rawItny.Passengers
                                    .Any(p => p?.Person?.DefaultPtc != null && (PassengerTypes)p.Person.DefaultPtc.Type != PassengerTypes.Adult);

            if (showTotalPrice)
            {
                var totalPriceAmountModel = CurrencyConverter.ToUserCurrency(sCurrency, PassengerNativeApiResponse.GetTotalPrice(rawItny.Passengers));
                itny.TotalPriceAmount = totalPriceAmountModel.AmountValue;
                itny.ShowTotalPrice = true;
            }
        }

        private static List<ItineraryLegViewModel> MapLegs(AirItineraryNativeApiResponse rawItny, AirItinerarySearchNativeApiResponse dto)
        {
            var legsData = new List<ItineraryLegViewModel>();

            // Legs are mapped in their raw order, and each receives the itinerary's passengers for
            // baggage. No legs yields an empty list, which makes MapItny skip trip-type detection.
            if (rawItny.Legs != null && rawItny.Legs.Count > 0)
            {
                foreach (var rl in rawItny.Legs)
                {
                    legsData.Add(MapLeg(dto, rl, rawItny.Passengers));
                }
            }

            return legsData;
        }

        private static ItineraryLegViewModel MapLeg(AirItinerarySearchNativeApiResponse dto, LegNativeApiResponse rawLeg, IList<PassengerNativeApiResponse> passengers)
        {
            // GetLegSectors selects this leg's sectors from the search-wide FlightSectors.
            // Departure fields come from the first sector and arrival fields from the last, so a
            // leg flying X to Y, then Y to Z, departs from X and arrives at Z.
            var sectors = rawLeg.GetLegSectors(dto.FlightSectors);
            var departureSector = sectors.FirstOrDefault();
            var arrivalSector = sectors.LastOrDefault();
            var leg = new ItineraryLegViewModel
            {
                TravelDurationHours = rawLeg.LegDurationHrs,
                FareOwnerId = rawLeg.PrimaryCarrierId,
                DepartureLocationId = departureSector.DepartureLocation,
                DepartureDateTime = departureSector.DepartureDateTime,
                ArrivalLocationId = arrivalSector.ArrivalLocation,
                ArrivalDateTime = arrivalSector.ArrivalDateTime,
                NumberOfStops = sectors.GetStopsCount(),
                HasAirportChange = rawLeg.LayoverType.HasFlag(LayoverTypeNativeApiModel.AirportChangeRequired),
                HasOvernightRequired = rawLeg.LayoverType.HasFlag(LayoverTypeNativeApiModel.OvernightRequired),
                HasTightConnection = rawLeg.LayoverType.HasFlag(LayoverTypeNativeApiModel.TightConnection)
            };

            leg.Amenities = MapLegAmenities(sectors, passengers);
            // Highlights always start as an empty list.
            leg.Highlights = new List<Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails.Highlights.HighlightViewModel>();
            leg.InitProperties();
            return leg;
        }

        private static LegAmenitiesViewModel MapLegAmenities(IEnumerable<FlightSectorNativeApiResponse> sectors, IList<PassengerNativeApiResponse> passengers)
        {
            var amenities = new LegAmenitiesViewModel();
            // Checked baggage is filled only when both sectors and passengers exist;
            // InitProperties runs in either case.
            if(sectors != null && passengers != null)
            {
                MapCheckedBaggage(amenities.CheckedBaggage, sectors, passengers);
            }
            amenities.InitProperties();

            return amenities;
        }
        private static void MapCheckedBaggage(LegBaggageViewModel checkedBaggage, IEnumerable<FlightSectorNativeApiResponse> sectors, IList<PassengerNativeApiResponse> passengers)
        {
            // Only the first passenger's BookingInfo is read, and it must hold at least one entry.
            var bookingInfo = passengers.FirstOrDefault()?.BookingInfo;
            if(bookingInfo == null || ! bookingInfo.Any()) { return; }
            var amenityInsideLegSectorsEnumerable = new List<AmenityInsideSector>();
            var pass = passengers[0];
            int i = 0;
            // Sectors and BookingInfo entries are paired by position: sector i takes
            // BaggageAllowType and BaggageAllowUnits from BookingInfo[i]. Sectors beyond the end
            // of BookingInfo keep those fields unset.
            foreach (var sector in sectors)
            {
                var amenityInSector = new AmenityInsideSector();
                amenityInSector.Amenities = sector.Amenities;
                if(pass != null && pass.BookingInfo != null && pass.BookingInfo.Count > i && pass.BookingInfo[i] != null)
                {
                    amenityInSector.BaggageAllowType = pass.BookingInfo[i].BaggageAllowType;
                    amenityInSector.BaggageAllowUnits = pass.BookingInfo[i].BaggageAllowUnits;
                }
                amenityInsideLegSectorsEnumerable.Add(amenityInSector);
                i++;
            }
            // Type 2 in any sector takes priority, and the leg shows one active piece whatever the
            // other sectors hold. If neither type 2 nor type 1 appears, checkedBaggage is left
            // unchanged.
            if (amenityInsideLegSectorsEnumerable.Any(x => x.BaggageAllowType == 2))
            {
                checkedBaggage.Pieces = 1;
                checkedBaggage.Visible = true;
                checkedBaggage.IsActive = true;
                return;
            }

            // Otherwise, the type 1 sectors give the smallest unit count among them; units of 2
            // and 1 give one piece. If all their units are null, Min returns null and Pieces
            // becomes 0, so the baggage is visible but not active.
            if (amenityInsideLegSectorsEnumerable.Any(x => x.BaggageAllowType == 1))
            {
                var pieces = amenityInsideLegSectorsEnumerable
                    .Where(x => x.BaggageAllowType == 1)
                    .Min(y => y.BaggageAllowUnits)
                    .GetValueOrDefault();
                checkedBaggage.Pieces = pieces;
                checkedBaggage.Visible = true;
                checkedBaggage.IsActive = pieces > 0;
                return;
            }

        }


        /// <summary>
        /// GreatQuality collapses into HighQuality. Any type without a case, including unknown
        /// values, becomes Custom.
        /// </summary>
        private static ItineraryTagKeyNativeApiModel GetTagKeyFromItnyType(this AirItineraryTypeNativeApiResponse type)
        {
            switch (type)
            {
                case AirItineraryTypeNativeApiResponse.LowestPrice:
                    return ItineraryTagKeyNativeApiModel.LowestPrice;
                case AirItineraryTypeNativeApiResponse.GoodValue:
                    return ItineraryTagKeyNativeApiModel.GoodValue;
                case AirItineraryTypeNativeApiResponse.HighQuality:
                    return ItineraryTagKeyNativeApiModel.HighQuality;
                case AirItineraryTypeNativeApiResponse.GoodChoice:
                    return ItineraryTagKeyNativeApiModel.GoodChoice;
                case AirItineraryTypeNativeApiResponse.GreatValue:
                    return ItineraryTagKeyNativeApiModel.GreatValue;
                case AirItineraryTypeNativeApiResponse.UltimateValue:
                    return ItineraryTagKeyNativeApiModel.UltimateValue;
                case AirItineraryTypeNativeApiResponse.GreatQuality:
                    return ItineraryTagKeyNativeApiModel.HighQuality;
                default:
                    return ItineraryTagKeyNativeApiModel.Custom;
            }
        }

        /// <summary>
        /// Only the first entry the dictionary enumerates is used. Null or empty tags, or an empty
        /// first key, yield Custom with no value. Otherwise the key goes through GetTagKey and
        /// MapToNativeApiModel, and the entry's value is carried along.
        /// </summary>
        private static ValueTag GetTagKeyFromValueTag(this IDictionary<string, int?> tags)
        {
            if (tags == null || tags.Count == 0)
            {
                return new ValueTag { Tag = ItineraryTagKeyNativeApiModel.Custom };
            }

            var firstKeyValue = tags.First();
            if (string.IsNullOrEmpty(firstKeyValue.Key))
            {
                return new ValueTag { Tag = ItineraryTagKeyNativeApiModel.Custom };
            }

            var key = firstKeyValue.Key.GetTagKey();
            var tag = new ValueTag { Tag = key.MapToNativeApiModel(), Value = firstKeyValue.Value };
            return tag;
        }
        /// <summary>
        /// Six tag keys have a native counterpart; every other key maps to Custom.
        /// </summary>
        private static ItineraryTagKeyNativeApiModel MapToNativeApiModel(this ItineraryTagKey itnyTagKey)
        {
            switch (itnyTagKey)
            {
                case ItineraryTagKey.SaleItem:
                    return ItineraryTagKeyNativeApiModel.SaleItem;
                case ItineraryTagKey.FareDrop:
                    return ItineraryTagKeyNativeApiModel.FareDrop;
                case ItineraryTagKey.GreatValue:
                    return ItineraryTagKeyNativeApiModel.GreatValue;
                case ItineraryTagKey.AwesomePrice:
                    return ItineraryTagKeyNativeApiModel.AwesomePrice;
                case ItineraryTagKey.AwesomeDealOfWeek:
                    return ItineraryTagKeyNativeApiModel.AwesomeDealOfWeek;
                case ItineraryTagKey.AwesomeDealOfMonth:
                    return ItineraryTagKeyNativeApiModel.AwesomeDealOfMonth;
                default:
                    return ItineraryTagKeyNativeApiModel.Custom;
            }
        }

    }
}
