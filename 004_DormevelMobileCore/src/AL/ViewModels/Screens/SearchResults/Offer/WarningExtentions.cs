/*
 * Maps offer warnings to display groups and groups to analytics codes. It also maps the four
 * low-quality warnings to analytics factor codes and titles, and groups a warning list into dialog
 * content. GetWarningGroups relies on GetWarningGroup, so adding a warning type needs a case there
 * or it lands in Undefined.
 */
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Extentions;
using System.Collections.Generic;
using System.Linq;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer
{
    public static class WarningExtentions
    {
        /// <summary>
        /// Airport change, overnight, long layover and multiple stops collapse into one
        /// LowQualityItinerary group. The other known warnings map one to one, and unlisted values
        /// map to Undefined.
        /// </summary>
        public static WarningGroup GetWarningGroup(this Warning warning)
        {
            switch (warning)
            {
                case Warning.AirportChange:
                case Warning.OvernightRequired:
                case Warning.LongLayover:
                case Warning.MoreThanOneStops:
                    return WarningGroup.LowQualityItinerary;
                case Warning.AlternativeDates:
                    return WarningGroup.AlternativeDates;
                case Warning.ShortStay:
                    return WarningGroup.ShortStay;
                case Warning.BusTransportation:
                    return WarningGroup.BusTransportation;
                case Warning.TrainTransportation:
                    return WarningGroup.TrainTransportation;
                case Warning.MismatchCabins:
                    return WarningGroup.MismatchCabins;
                case Warning.NonHomogenousCheckedBaggage:
                    return WarningGroup.NonHomogenousCheckedBaggage;
                default:
                    return WarningGroup.Undefined;
            }
        }

        /// <summary>
        /// Undefined and any unlisted group report the shared None value instead of a warning type
        /// code.
        /// </summary>
        public static string GetWarningGroupAnalyticsCode(this WarningGroup warningGroup)
        {
            switch (warningGroup)
            {
                case WarningGroup.LowQualityItinerary:
                    return GlobalConstants.AnalyticsEvents.OfferDetails.WarningTypes.low_quality.ToString();
                case WarningGroup.AlternativeDates:
                    return GlobalConstants.AnalyticsEvents.OfferDetails.WarningTypes.alt_dates.ToString();
                case WarningGroup.ShortStay:
                    return GlobalConstants.AnalyticsEvents.OfferDetails.WarningTypes.short_stay.ToString();
                case WarningGroup.TrainTransportation:
                    return GlobalConstants.AnalyticsEvents.OfferDetails.WarningTypes.train_transportation.ToString();
                case WarningGroup.BusTransportation:
                    return GlobalConstants.AnalyticsEvents.OfferDetails.WarningTypes.bus_transportation.ToString();
                case WarningGroup.MismatchCabins:
                    return GlobalConstants.AnalyticsEvents.OfferDetails.WarningTypes.mixed_cabin.ToString();
                case WarningGroup.NonHomogenousCheckedBaggage:
                    return GlobalConstants.AnalyticsEvents.OfferDetails.WarningTypes.different_baggage.ToString();
                default:
                    return GlobalConstants.AnalyticsCommonValues.None;
            }
        }

        /// <summary>
        /// Only the four low-quality warnings have factor codes. MoreThanOneStops is reported under
        /// the morethantwostops factor, and every other warning gets None.
        /// </summary>
        public static string GetLowQualityAnalyticsCode(this Warning warning)
        {
            switch (warning)
            {
                case Warning.AirportChange:
                    return GlobalConstants.AnalyticsEvents.OfferDetails.WarningLowQualityFactors.airportchange.ToString();
                case Warning.OvernightRequired:
                    return GlobalConstants.AnalyticsEvents.OfferDetails.WarningLowQualityFactors.overnight.ToString();
                case Warning.LongLayover:
                    return GlobalConstants.AnalyticsEvents.OfferDetails.WarningLowQualityFactors.longlayover.ToString();
                case Warning.MoreThanOneStops:
                    return GlobalConstants.AnalyticsEvents.OfferDetails.WarningLowQualityFactors.morethantwostops.ToString();
                default:
                    return GlobalConstants.AnalyticsCommonValues.None;
            }
        }

        /// <summary>
        /// Titles exist only for the low-quality warnings. Other warnings return an empty string.
        /// </summary>
        public static string GetTitle(this Warning warning)
        {
            switch (warning)
            {
                case Warning.AirportChange: return AppStrings.Offer_proceedWarning_AirportChange_title;
                case Warning.OvernightRequired: return AppStrings.Offer_proceedWarning_OvernightRequired_title;
                case Warning.LongLayover: return AppStrings.Offer_proceedWarning_LongLayover_title;
                case Warning.MoreThanOneStops: return AppStrings.Offer_proceedWarning_TwoOrMoreStops_title;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Example: [AirportChange, ShortStay, LongLayover] yields LowQualityItinerary with
        /// AirportChange and LongLayover, then ShortStay with ShortStay. Groups follow the first
        /// appearance of their type, and the result is lazy, so each enumeration regroups the list.
        /// </summary>
        public static IEnumerable<WarningDialogContent> GetWarningGroups(this List<WarningDetails> warnings)
        {
            return warnings.GroupBy(warning => warning.Type.GetWarningGroup())
                .Select(warningGroup => new WarningDialogContent
                {
                    Group = warningGroup.First().Type.GetWarningGroup(),
                    InnerWarnings = warningGroup.ToList()
                });
        }
    }
}
