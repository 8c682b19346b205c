/*
 * Maps itinerary types and value tags to the strings sent with analytics events.
 * ItineraryTypeHolder collects the type and alternative-dates flag from any of three sources (a
 * search itinerary, offer-details navigation parameters or favorite-details parameters), so a
 * single type mapping serves all of them. Missing input gives an empty string for types and the
 * None value for tags.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ValueTags;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;
using System;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FavoriteItineraryDetails;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Analytics
{
    public class ItineraryAnalyticsHelper
    {
        /// <summary>
        /// The alternative-dates flag takes priority over the itinerary type. Types not listed
        /// below map to an empty string.
        /// </summary>
        public static string GetItineraryAnalyticType(ItineraryTypeHolder itinerary)
        {
            if (itinerary == null)
            {
                return string.Empty;
            }

            if (itinerary.IsAlternativeDates)
            {
                return GlobalConstants.AnalyticsEvents.FullResults.itny_type.alternative_dates.ToString();
            }

            switch (itinerary.Type)
            {
                case AirItineraryTypeNativeApiResponse.LowestPrice: return GlobalConstants.AnalyticsEvents.FullResults.itny_type.best_price.ToString();
                case AirItineraryTypeNativeApiResponse.GoodValue: return GlobalConstants.AnalyticsEvents.FullResults.itny_type.best_value.ToString();
                case AirItineraryTypeNativeApiResponse.HighQuality: return GlobalConstants.AnalyticsEvents.FullResults.itny_type.best_quality.ToString();
                case AirItineraryTypeNativeApiResponse.GoodChoice: return GlobalConstants.AnalyticsEvents.FullResults.itny_type.good_choice.ToString();
                case AirItineraryTypeNativeApiResponse.GreatValue: return GlobalConstants.AnalyticsEvents.FullResults.itny_type.great_value.ToString();
                case AirItineraryTypeNativeApiResponse.UltimateValue: return GlobalConstants.AnalyticsEvents.FullResults.itny_type.ultimate_value.ToString();
                case AirItineraryTypeNativeApiResponse.GreatQuality: return GlobalConstants.AnalyticsEvents.FullResults.itny_type.great_quality.ToString();
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Normalizes a free-text tag: trims it, keeps only letters and whitespace, collapses pairs
        /// of spaces, turns spaces into underscores and lower-cases it with the current culture.
        /// For example, " Great Deal! 20% " becomes "great_deal". "Save 20 % now" leaves three
        /// spaces after filtering, which collapse to two and give "save__now". A tag made only of
        /// digits or symbols gives an empty string, not the None value.
        /// </summary>
        public static string GetItineraryAnalyticTagValue(string valueTag)
        {
          
                if (string.IsNullOrWhiteSpace(valueTag))
                {
                    return GlobalConstants.AnalyticsCommonValues.None;
                }
                var cleanValue = valueTag.Trim().ToCharArray();
                cleanValue = Array.FindAll(cleanValue, c => (char.IsLetter(c) || char.IsWhiteSpace(c)));
                var str = new string(cleanValue).Trim().Replace("  ", " ").Replace(" ", "_").ToLower();
                return str;

           
        }
        /// <summary>
        /// Maps a known tag type to its analytics name. A null tag or an unlisted type gives the
        /// None value.
        /// </summary>
        public static string GetItineraryAnalyticTagValue(IOfferValueTag valueTag)
        {
            if (valueTag == null)
            {
                return GlobalConstants.AnalyticsCommonValues.None;
            }

            switch (valueTag.TagType)
            {
                case ItineraryTagKey.AwesomePrice: return GlobalConstants.AnalyticsEvents.FullResults.tag_type.awesome_price.ToString();
                case ItineraryTagKey.AwesomeDealOfMonth: return GlobalConstants.AnalyticsEvents.FullResults.tag_type.awesome_deal_of_month.ToString();
                case ItineraryTagKey.AwesomeDealOfWeek: return GlobalConstants.AnalyticsEvents.FullResults.tag_type.awesome_deal_of_week.ToString();
                case ItineraryTagKey.GreatValue: return GlobalConstants.AnalyticsEvents.FullResults.tag_type.great_value.ToString();
                case ItineraryTagKey.NorwegianExclusive: return GlobalConstants.AnalyticsEvents.FullResults.tag_type.norwegian_exclusive.ToString();
                case ItineraryTagKey.SaleItem: return GlobalConstants.AnalyticsEvents.FullResults.tag_type.sale_item.ToString();
                case ItineraryTagKey.FareDrop: return GlobalConstants.AnalyticsEvents.FullResults.tag_type.fare_drop.ToString();
                case ItineraryTagKey.Custom: return GlobalConstants.AnalyticsEvents.FullResults.tag_type.custom.ToString();

                default: return GlobalConstants.AnalyticsCommonValues.None;
            }
        }
    }

    /// <summary>
    /// When its source is null, the holder keeps the enum's default Type and IsAlternativeDates
    /// false. The favorites constructor never sets the flag, so it is always false there.
    /// </summary>
    public class ItineraryTypeHolder
    {
        public readonly AirItineraryTypeNativeApiResponse Type;
        public readonly bool IsAlternativeDates;

        public ItineraryTypeHolder(SearchItinerary searchItinerary)
        {
            if (searchItinerary == null)
            {
                return;
            }

            Type = searchItinerary.Type;
            IsAlternativeDates = searchItinerary.IsAlternativeDates;
        }

        public ItineraryTypeHolder(SearchResultDetailsNavigationParameters offerDetailsNavParam)
        {
            if (offerDetailsNavParam == null)
            {
                return;
            }

            Type = offerDetailsNavParam.ItineraryType;
            IsAlternativeDates = offerDetailsNavParam.IsAlternativeDateItinerary;
        }

        public ItineraryTypeHolder(FavoriteItineraryDetailsNavigationParameter favoriteDetailsNavParam)
        {
            if (favoriteDetailsNavParam == null)
            {
                return;
            }

            Type = favoriteDetailsNavParam.ItineraryType;
        }
    }
}
