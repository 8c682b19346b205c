/*
 * Builds localized display text for flight amenity responses, taken from AmenityStrings and
 * AppStrings resources. Enum values are turned into text through AmenityExtensions.GetString. The
 * base-type FormatAmenity dispatches on runtime type to the typed overloads. Most of these collect
 * phrase fragments in a list, join them with spaces and capitalize the first character, so the
 * order of the Add calls is the word order of the sentence. The Descriptions methods instead
 * return separate lines for entertainment, seat and aircraft details.
 */
using System.Collections.Generic;
using System.Linq;
using BRIRIBEX.Web.Models.Amenities;
using BRIRIBEX.Web.Models.Enums;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.BL.Data.Models.FlightAmenities;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Extentions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Formatters
{
    public static class FlightAmenitiesFormatter
    {
        /// <summary>
        /// A null amenity or an unrecognized subtype matches no pattern and yields an empty string.
        /// </summary>
        public static string FormatAmenity(AmenityNativeApiResponse amenity)
        {
            if (amenity is FoodNativeApiResponse food)
                return FormatAmenity(food);

            if (amenity is EntertainmentNativeApiResponse entertainment)
                return FormatAmenity(entertainment);

            if (amenity is WiFiNativeApiResponse wiFi)
                return FormatAmenity(wiFi);

            if (amenity is PowerNativeApiResponse power)
                return FormatAmenity(power);

            if (amenity is SeatNativeApiResponse seat)
                return FormatAmenity(seat);

            return string.Empty;
        }

        public static string FormatAmenity(FoodNativeApiResponse amenity)
        {
            var rs = AmenityStrings.ResourceManager;
            var properties = new List<string>();
            // The meal-type flags are expanded with ToValues so that each group below can pick one
            // matching value.
            var types = amenity.AircraftMealTypes.ToValues().ToArray();
            
            // The paid word is added first, so it always leads the sentence when the cost type is
            // Paid.
            AddPaidIfNeeded(amenity, properties);
            
            // FirstOrDefault keeps at most one value per group. A zero (default) result means no
            // value in the group matched, and nothing is added.
            var premiumAndLight = types.FirstOrDefault(m => m.HasAnyFlag(
                MealTypesNativeApiResponse.Premium,
                MealTypesNativeApiResponse.Light));
            
            if (premiumAndLight != default)
                properties.Add(AmenityExtensions.GetString(rs, premiumAndLight));

            var hot = types.FirstOrDefault(m => m.HasFlag(MealTypesNativeApiResponse.Hot));
            
            if (hot != default)
                properties.Add(AmenityExtensions.GetString(rs, hot));

            // The breakfast, lunch and dinner group wins over the generic group. For example,
            // types Hot, Lunch and Snack produce the hot word followed by the lunch word, and
            // Snack is dropped.
            var breakfastAndLunchAndDinner = types.FirstOrDefault(m => m.HasAnyFlag(
                MealTypesNativeApiResponse.Breakfast,
                MealTypesNativeApiResponse.Lunch,
                MealTypesNativeApiResponse.Dinner));
            
            if (breakfastAndLunchAndDinner != default)
                properties.Add(AmenityExtensions.GetString(rs, breakfastAndLunchAndDinner));
            else
            {
                var mealAndFoodAndSnack = types.FirstOrDefault(m => m.HasAnyFlag(
                    MealTypesNativeApiResponse.Meal,
                    MealTypesNativeApiResponse.Food,
                    MealTypesNativeApiResponse.Snack));
                
                if (mealAndFoodAndSnack != default)
                    properties.Add(AmenityExtensions.GetString(rs, mealAndFoodAndSnack));
            }
            
            // If nothing was collected, joining the empty list produces an empty string.
            return string.Join(" ", properties).ToFirstCharUpper();
        }

        public static string FormatAmenity(EntertainmentNativeApiResponse amenity)
            => amenity.CostType == CostTypeNativeApiResponse.Paid
                ? AmenityStrings.Common_Entertainment_Paid
                : AmenityStrings.Common_Entertainment;

        public static string[] FormatAmenityDescriptions(EntertainmentNativeApiResponse amenity)
        {
            var rs = AmenityStrings.ResourceManager;
            var descriptions = new List<string>();

            // Each entry is expanded with ToValues, and it is formatted as "first second (third)"
            // only when it yields exactly three values. Entries with any other count are silently
            // skipped.
            foreach (var item in amenity.EntertainmentTypes)
            {
                var types = item.ToValues().ToArray();
                
                if (types.Length != 3)
                    continue;

                var description = $"{AmenityExtensions.GetString(rs, types[0])} {AmenityExtensions.GetString(rs, types[1])} ({AmenityExtensions.GetString(rs, types[2])})";
                descriptions.Add(description.ToFirstCharUpper());
            }

            // Distinct removes lines that came out identical from different entries.
            return descriptions.Distinct().ToArray();
        }

        public static string FormatAmenity(WiFiNativeApiResponse amenity)
        {
            // A zero ConnectivityAvailableType short-circuits to the no-internet text before the
            // paid word or any other fragment is considered.
            if (amenity.ConnectivityAvailableType == default(ConnectivityAvailableTypeNativeApiResponse))
                return AppStrings.Amenity_internet_no;

            var rs = AmenityStrings.ResourceManager;
            var properties = new List<string>();
            
            AddPaidIfNeeded(amenity, properties);
            
            // Only Good and VeryGood add the chance-of phrase, and other chance values add
            // nothing. The phrase comes before the performance word.
            switch (amenity.Chance)
            {
                case WiFiChanceNativeApiResponse.Good:
                case WiFiChanceNativeApiResponse.VeryGood:
                    properties.Add(AmenityStrings.Common_ChanceOf);
                    break;
            }

            switch (amenity.Performance)
            {
                case PerformanceNativeApiResponse.Basic:
                    properties.Add(AmenityStrings.PerformanceNativeApiResponse_Basic);
                    break;
                case PerformanceNativeApiResponse.Good:
                    properties.Add(AmenityStrings.PerformanceNativeApiResponse_Good);
                    break;
                case PerformanceNativeApiResponse.Better:
                    properties.Add(AmenityStrings.PerformanceNativeApiResponse_Better);
                    break;
                case PerformanceNativeApiResponse.Best:
                    properties.Add(AmenityStrings.PerformanceNativeApiResponse_Best);
                    break;
            }

            // A zero ConnectivityType adds nothing. Any other value is appended last through the
            // resource lookup.
            if (amenity.ConnectivityType != default(ConnectivityTypeNativeApiResponse))
                properties.Add(AmenityExtensions.GetString(rs, amenity.ConnectivityType));
            
            return string.Join(" ", properties).ToFirstCharUpper();
        }

        public static string FormatAmenity(PowerNativeApiResponse amenity)
        {
            var rs = AmenityStrings.ResourceManager;
            var properties = new List<string>();
            
            AddPaidIfNeeded(amenity, properties);
            
            // A null IsChance is treated the same as false.
            if (amenity.IsChance.HasValue && amenity.IsChance.Value)
                properties.Add(AmenityStrings.Common_ChanceOf);

            // The Adapter flag replaces the list with a single adaptor phrase. Otherwise each
            // outlet value is looked up and joined with " & ", then followed by the outlets word,
            // giving for example "A & B outlets".
            var outlets = amenity.OutletTypes.HasFlag(OutletTypesNativeApiResponse.Adapter)
                ? AmenityStrings.Common_OutletsRequireAdaptor
                : $"{string.Join(" & ", amenity.OutletTypes.ToValues().Select(s => AmenityExtensions.GetString(rs, s)))} {AmenityStrings.Common_Outlets}";

            // The outlet text is built unconditionally but is added only when at least one outlet
            // flag is set.
            if (amenity.OutletTypes != default(OutletTypesNativeApiResponse))
                properties.Add(outlets);

            if (amenity.Distribution == PowerDistributionNativeApiResponse.Some)
                properties.Add(AmenityStrings.Common_SomeRows);

            return string.Join(" ", properties).ToFirstCharUpper();
        }

        public static string FormatAmenity(SeatNativeApiResponse amenity)
            => AmenityStrings.Common_Seats;
        
        public static string[] FormatSeatAmenityDescriptions(AmenitiesNativeApiResponse amenities)
        {
            var seatAmenity = amenities.Seat;
            var cabin = amenities.CabinType;
            var aircraftAmenity = amenities.Aircraft;
            var rs = AmenityStrings.ResourceManager;
            var descriptions = new List<string>();

            // Flat seat types never show a pitch, because a flat seat's pitch figure is not shown
            // in the title.
            var isFlat = seatAmenity.SeatType == SeatTypeNativeApiResponse.FullFlatSeat
                      || seatAmenity.SeatType == SeatTypeNativeApiResponse.FullFlatPod
                      || seatAmenity.SeatType == SeatTypeNativeApiResponse.AngleFlatSeat;
            
            // Pitch is shown only when it is positive and the seat is not flat. For example, a
            // pitch of 31 gives "type (31″)", while a pitch of 0 gives the type alone.
            var isNormalPitch = seatAmenity.Pitch > 0;
            
            var seatTitle = isFlat || !isNormalPitch
                ? $"{AmenityExtensions.GetString(rs, seatAmenity.SeatType)}"
                : $"{AmenityExtensions.GetString(rs, seatAmenity.SeatType)} ({seatAmenity.Pitch}″)";
            
            descriptions.Add(seatTitle);
            
            // Width values other than Standard and Wider add no line.
            switch (seatAmenity.Width)
            {
                case WidthNativeApiResponse.Standard:
                    descriptions.Add(AmenityStrings.Common_SeatWidthStandard);
                    break;
                case WidthNativeApiResponse.Wider:
                    descriptions.Add(AmenityStrings.Common_SeatWidthWider);
                    break;
            }

            // Flatness lines are produced only for first and business cabins; other cabins skip
            // them whatever the seat's Flatness value.
            if (cabin == AircraftCabinEnum.FirstClass || cabin == AircraftCabinEnum.BusinessClass)
            {
                switch (seatAmenity.Flatness)
                {
                    case FlatnessNativeApiResponse.NotFlat:
                        descriptions.Add(AmenityStrings.Common_SeatFlatNot);
                        break;
                    case FlatnessNativeApiResponse.AngleFlat:
                        descriptions.Add(AmenityStrings.Common_SeatFlatAngle);
                        break;
                    case FlatnessNativeApiResponse.FullFlat:
                        descriptions.Add(AmenityStrings.Common_SeatFlatFull);
                        break;
                }
            }

            // When the aircraft block is null, only the seat-related lines are returned. Each
            // property flag is then tested on its own, so several lines can be added.
            if (aircraftAmenity != null)
            {
                if (aircraftAmenity.AircraftProperties.HasFlag(AircraftProperties.LargerWindows))
                    descriptions.Add(AppStrings.Amenities_LargerWindows);

                if (aircraftAmenity.AircraftProperties.HasFlag(AircraftProperties.LargerOverheadBins))
                    descriptions.Add(AppStrings.Amenities_LargerOverheadBins);

                if (aircraftAmenity.AircraftProperties.HasFlag(AircraftProperties.BiggestOverheadBins))
                    descriptions.Add(AppStrings.Amenities_BiggestOverheadBins);
            }

            return descriptions.ToArray();
        }
        
        public static string[] FormatAircraftAmenityDescriptions(AmenitiesNativeApiResponse amenities)
        {
            var descriptions = new List<string>();

            if (amenities.Layout != null)
            {
                var layout = amenities.Layout;
                var cabin = amenities.CabinType;
                var rs = AmenityStrings.ResourceManager;
                // Better quality overrides the layout type. Otherwise a Forward layout reads as
                // standard, and any other layout uses its resource string. For example, Forward
                // with a row layout of 3-3 produces "standard 3-3 layout" in the resource wording.
                var quality = layout.Quality == QualityNativeApiResponse.Better
                    ? AmenityStrings.Common_ExtraSpace
                    : layout.SeatLayoutType == SeatLayoutTypeNativeApiResponse.Forward
                        ? AmenityStrings.Common_Standard
                        : AmenityExtensions.GetString(rs, layout.SeatLayoutType);

                descriptions.Add($"{quality} {layout.RowLayout} {AmenityStrings.Common_Layout}");

                // A null IsDirectAisleAccess adds nothing, even in first or business cabins.
                if (layout.IsDirectAisleAccess.HasValue)
                {
                    if (cabin == AircraftCabinEnum.FirstClass || cabin == AircraftCabinEnum.BusinessClass)
                    {
                        if (layout.IsDirectAisleAccess.Value)
                            descriptions.Add(AmenityStrings.Common_AisleAccessDirect);
                        else
                            descriptions.Add(AmenityStrings.Common_AisleAccessNoDirect);
                    }
                }
            }

            var aircraft = amenities.Aircraft;
            
            // Each cabin-environment flag is checked independently and appends its own line, in
            // this fixed order.
            if (aircraft != null)
            {
                if (aircraft.AircraftProperties.HasFlag(AircraftProperties.HighAirPressure))
                    descriptions.Add(AppStrings.Amenities_HighAirPressure);
                
                if (aircraft.AircraftProperties.HasFlag(AircraftProperties.BestAirPressure))
                    descriptions.Add(AppStrings.Amenities_BestAirPressure);
                
                if (aircraft.AircraftProperties.HasFlag(AircraftProperties.HighAirMoisture))
                    descriptions.Add(AppStrings.Amenities_HighAirMoisture);
                
                if (aircraft.AircraftProperties.HasFlag(AircraftProperties.HighAirQuality))
                    descriptions.Add(AppStrings.Amenities_HighAirQuality);

                if (aircraft.AircraftProperties.HasFlag(AircraftProperties.QuietInterior))
                    descriptions.Add(AppStrings.Amenities_QuietInterior); 
            }

            return descriptions.ToArray();
        }
        
        /// <summary>
        /// Shared by the food, Wi-Fi and power overloads through ICostType. Each calls it before
        /// adding anything else, which is why the paid word always comes first.
        /// </summary>
        private static void AddPaidIfNeeded(ICostType amenity, List<string> properties)
        {
            if (amenity.CostType == CostTypeNativeApiResponse.Paid)
                properties.Add(AmenityStrings.Common_Paid);
        }
    }
}
