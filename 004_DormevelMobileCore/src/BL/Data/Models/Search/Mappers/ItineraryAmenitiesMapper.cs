/*
 * Reduces the legs and sectors of one itinerary to a single Amenities summary for display. The
 * public extension method runs four independent helpers over the same leg list, and each returns
 * an amenity type plus optional title parameters that are copied onto the result. Baggage and
 * meals look at every sector, while legroom and internet only consider sectors flagged as primary.
 * A seat-type fallback fills in legroom when the amenity response leaves it undefined.
 */
using System;
using System.Collections.Generic;
using BRIRIBEX.Web.Models.Amenities;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Mappers
{
    public static class ItineraryAmenitiesMapper
    {
        public static Amenities GetItineraryAmenities(this AmenitiesInsideItinerary amenities)
        {
            // With null or empty legs the Amenities object is returned with its default values, so
            // no helper ever receives an empty list.
            var result = new Amenities();

            if (amenities?.Legs == null || amenities.Legs.Count == 0)
                return result;

            (var baggageType, var parameter) = GetBaggageAmenity(amenities.Legs);
            result.Baggage = baggageType;
            result.BaggageTitleParams = parameter;

            (var mealType, var mealParameter) = GetMealAmenity(amenities.Legs);
            result.Meal = mealType;
            result.MealTitleParams = mealParameter;

            (var legroomType, var legroomParameter) = GetLegroomAmenity(amenities.Legs);
            result.Legroom = legroomType;
            result.LegroomTitleParams = legroomParameter;

            (var internetType, var internerParameter) = GetInternetAmenity(amenities.Legs);
            result.WiFi = internetType;
            result.WiFiTitleParams = internerParameter;

            return result;
        }

        static (BaggageType, string[]) GetBaggageAmenity(List<AmenitiesInsideLeg> legs)
        {
            // A leg counts as undefined when it has no sectors or every one of its sectors lacks
            // baggage data; the result is Undefined only if all legs are undefined.
            var countAmenitiesUndefinedInLeg = 0;
            // Holds the smallest allowance across defined sectors; int.MaxValue means none was
            // recorded.
            var minStandardBaggages = int.MaxValue;
            foreach (var leg in legs)
            {
                if (leg.Sectors == null || leg.Sectors.Count == 0)
                {
                    countAmenitiesUndefinedInLeg++;
                    continue;
                }
                var countAmenitiesUndefinedInSector = 0;
                foreach (var sector in leg.Sectors)
                {
                    var baggageAllowUnits = sector.BaggageAllowUnits;
                    var baggageAllowType = sector.BaggageAllowType;
                    if (baggageAllowUnits == null
                        || baggageAllowType == null
                        || baggageAllowUnits == int.MinValue
                        || baggageAllowType == int.MinValue)
                    {
                        countAmenitiesUndefinedInSector++;
                        continue;
                    }
                    // Positive units with allowance type 2 count as one piece, so type 2 with 3
                    // units contributes 1 to the minimum.
                    if (baggageAllowType == 2 && baggageAllowUnits > 0)
                        baggageAllowUnits = 1;
                    if (baggageAllowUnits < minStandardBaggages)
                        minStandardBaggages = (int)baggageAllowUnits;
                }
                if (countAmenitiesUndefinedInSector == leg.Sectors.Count)
                    countAmenitiesUndefinedInLeg++;
            }
            if (countAmenitiesUndefinedInLeg == legs.Count)
                return (BaggageType.Undefined, null);
            // Example: sectors with 2 and 1 pieces give minimum 1 and the title parameter " x 1";
            // any sector with 0 or negative units yields NotIncluded for the whole itinerary.
            if (minStandardBaggages > 0 && minStandardBaggages < int.MaxValue)
                return (BaggageType.Included, new[] { $" x {minStandardBaggages}" });
            return (BaggageType.NotIncluded, null);
        }

        static (MealType, string[]) GetMealAmenity(List<AmenitiesInsideLeg> legs)
        {
            // Meal is never Undefined: the first sector with free food returns Free, and
            // everything else, including no food data at all, falls through to Paid.
            foreach (var leg in legs)
            {
                if (leg.Sectors == null)
                    continue;
                foreach (var sector in leg.Sectors)
                {
                    var sectorMealInfo = sector?.Amenities?.Food;
                    if (sectorMealInfo == null)
                        continue;
                    if (sectorMealInfo.CostType == CostTypeNativeApiResponse.Free)
                        return (MealType.Free, null);
                }
            }
            return (MealType.Paid, null);
        }

        static (LegroomType, string[]) GetLegroomAmenity(List<AmenitiesInsideLeg> legs)
        {
            // Despite the names, these track the sector with the lowest underlying legroom enum
            // value, and among equal legroom the lowest pitch, together with that sector's
            // description.
            int? legroomMaxBySectors = null;
            int? pitchMaxBySectors = null;
            string descriptionMaxBySectors = null;
            foreach (var leg in legs)
            {
                if (leg.Sectors == null)
                    continue;
                foreach (var sector in leg.Sectors)
                {
                    if (!sector.IsPrimarySector)
                        continue;
                    var sectorSeatInfo = sector?.Amenities?.Seat;
                    if (sectorSeatInfo == null)
                        continue;
                    var legroom = sectorSeatInfo.Legroom;
                    // An undefined legroom is replaced by one derived from the seat type; if that
                    // also yields Undefined, Undefined itself takes part in the comparison.
                    if (legroom == LegroomNativeApiResponse.Undefined)
                        legroom = TryGetLegroomTypeBySeatType(sectorSeatInfo.SeatType);
                    // NaN, negative or out-of-range pitch becomes 0; otherwise Convert.ToInt32
                    // rounds to the nearest integer, e.g. 31.6 gives 32.
                    var pitchSure = !double.IsNaN(sectorSeatInfo.Pitch)
                                    && !double.IsNegativeInfinity(sectorSeatInfo.Pitch)
                                    && sectorSeatInfo.Pitch >= 0
                                    && sectorSeatInfo.Pitch <= int.MaxValue
                        ? Convert.ToInt32(sectorSeatInfo.Pitch)
                        : 0;
                    // The first eligible sector seeds the values; later sectors replace them only
                    // with a lower legroom value, or with the same legroom and a strictly lower
                    // pitch, so on full ties the earlier sector wins.
                    if (legroomMaxBySectors == null || legroomMaxBySectors > (int)legroom)
                    {
                        legroomMaxBySectors = (int)legroom;
                        pitchMaxBySectors = pitchSure;
                        descriptionMaxBySectors = sectorSeatInfo.Description;
                        continue;
                    }
                    if (legroomMaxBySectors == (int)legroom && pitchMaxBySectors > pitchSure)
                    {
                        pitchMaxBySectors = pitchSure;
                        descriptionMaxBySectors = sectorSeatInfo.Description;
                    }
                }
            }
            // A known legroom without a description still yields Undefined, because the
            // description is the only title parameter.
            if (legroomMaxBySectors == null || string.IsNullOrEmpty(descriptionMaxBySectors))
                return (LegroomType.Undefined, null);
            switch ((LegroomNativeApiResponse)legroomMaxBySectors)
            {
                case LegroomNativeApiResponse.Less: return (LegroomType.BelowAverage, new[] { descriptionMaxBySectors });
                case LegroomNativeApiResponse.Standard: return (LegroomType.Average, new[] { descriptionMaxBySectors });
                case LegroomNativeApiResponse.More: return (LegroomType.ExtraLegroom, new[] { descriptionMaxBySectors });
                default: return (LegroomType.Undefined, null);
            }
        }

        static (InternetType, string[]) GetInternetAmenity(List<AmenitiesInsideLeg> legs)
        {
            // Precedence is free WiFi, then paid WiFi, then NotAvailable, then Undefined: a
            // non-WiFi primary sector only downgrades this fallback, and any WiFi sector overrides
            // it.
            var itIsNotAvailable = (InternetType.Undefined, (string[])null);
            var foundWifi = false;
            foreach (var leg in legs)
            {
                if (leg.Sectors == null) continue;
                foreach (var sector in leg.Sectors)
                {
                    if (!sector.IsPrimarySector) continue;
                    var sectorSeatInfo = sector?.Amenities?.WiFi;
                    if (sectorSeatInfo == null) continue;
                    if (sectorSeatInfo.ConnectivityAvailableType == ConnectivityAvailableTypeNativeApiResponse.WiFi)
                    {
                        // Free WiFi on any primary sector ends the search at once, even if other
                        // sectors offer only paid WiFi.
                        if (sectorSeatInfo.CostType == CostTypeNativeApiResponse.Free)
                        {
                            return (InternetType.Available, new[] { AppStrings.Amenity_internet_free });
                        }
                        // WiFi that is not free is remembered and reported as paid once all
                        // sectors have been checked.
                        foundWifi = true;
                    }
                    else
                    {
                        itIsNotAvailable = (InternetType.NotAvailable, null);
                    }
                }
            }
            if (foundWifi)
                return (InternetType.Available, new[] { AppStrings.Amenity_internet_paid });
            return itIsNotAvailable;
        }

        static LegroomNativeApiResponse TryGetLegroomTypeBySeatType(SeatTypeNativeApiResponse seatType)
        {
            // Seat types not listed map to Undefined, which GetLegroomAmenity then compares like
            // any other value.
            switch (seatType)
            {
                case SeatTypeNativeApiResponse.BelowAverageLegroom: return LegroomNativeApiResponse.Less;
                case SeatTypeNativeApiResponse.StandardLegroom:
                case SeatTypeNativeApiResponse.MiddleSeatFree:
                    return LegroomNativeApiResponse.Standard;
                case SeatTypeNativeApiResponse.AboveAverageLegroom:
                case SeatTypeNativeApiResponse.AngleFlatSeat:
                case SeatTypeNativeApiResponse.ReclinerSeat:
                case SeatTypeNativeApiResponse.CradleRecliner:
                case SeatTypeNativeApiResponse.Skycouch:
                case SeatTypeNativeApiResponse.PrivateSuite:
                case SeatTypeNativeApiResponse.FullFlatSeat:
                case SeatTypeNativeApiResponse.FullFlatPod:
                    return LegroomNativeApiResponse.More;
                default:
                    return LegroomNativeApiResponse.Undefined;
            }
        }
    }
}
