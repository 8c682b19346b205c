/*
 * Maps each validation result to the text shown to the user, mostly resource strings from
 * AppStrings. Several results share one string, and a few return fixed text.
 */
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.BL.SearchFlights.Validation
{
    public static class SearchModelValidationResultExtension
    {
        /// <summary>
        /// The switch matches exact values, so any value without a case returns an empty string;
        /// this includes Success and any OR-combined value that equals no listed member.
        /// </summary>
        public static string ValidationMessage(this SearchModelValidationResult validationResult)
        {
            switch (validationResult)
            {
                case SearchModelValidationResult.InvalidOrigin:
                    return AppStrings.SearchWizard_OriginIsNotVald;

                case SearchModelValidationResult.InvalidDestination:
                    return AppStrings.SearchWizard_DestinationIsNotVald;

                case SearchModelValidationResult.OriginAndDestinationAreTheSame:
                    return AppStrings.SearchWizard_OriginDestinationShouldntBeSame;

                case SearchModelValidationResult.DuplicateOrigin:
                    return AppStrings.SearchWizard_DuplicateOrigin;

                case SearchModelValidationResult.DuplicateDestination:
                    return AppStrings.SearchWizard_DuplicateDestination;

                case SearchModelValidationResult.NonContinuousJourney:
                    return AppStrings.SearchWizard_NonContinuousJourney;

                case SearchModelValidationResult.OriginDestinationDuplication:
                    return AppStrings.SearchWizard_OriginDestinationDuplication;

                // Both future-date results show the same departure message.
                case SearchModelValidationResult.DepartureDateTooFarInFuture:
                case SearchModelValidationResult.ReturnDateTooFarInFuture:
                    return AppStrings.SearchWizard_DepartureDateTooFarInFuture;

                case SearchModelValidationResult.DepartureDateTooEarly:
                    return AppStrings.SearchWizard_DepartureDateTooEarly;

                case SearchModelValidationResult.ReturnDateMissing:
                    return AppStrings.SearchWizard_ReturnDateMissing;

                case SearchModelValidationResult.ReturnDateBeforeDepartureDate:
                    return AppStrings.SearchWizard_ReturnDateBeforeDepartureDate;

                case SearchModelValidationResult.ReturnDateTooEarly:
                    return AppStrings.SearchWizard_ReturnDateTooEarly;

                case SearchModelValidationResult.McArrivalLaterNextDeparture:
                    return AppStrings.SearchWizard_McArrivalLaterNextDeparture;

                case SearchModelValidationResult.ExchangeDatesLocationsNotChanged:
                    return AppStrings.SearchWizard_ExchangeDatesTheSame;

                // These three passenger results return their own enum name as plain text, not a
                // resource string.
                case SearchModelValidationResult.PassengersNotSelected:
                    return "PassengersNotSelected";

                case SearchModelValidationResult.OneAdultPerOneInfant:
                    return "OneAdultPerOneInfant";

                case SearchModelValidationResult.OneAdultPerOneChild:
                    return "OneAdultPerOneChild";

                case SearchModelValidationResult.OneInfantPerOneAdult:
                    return AppStrings.SearchWizard_MaxInfantsPerOneBooking;

                case SearchModelValidationResult.TwoChildrenPerOneAdult:
                    return AppStrings.SearchWizard_MaxChildrenPerAdult;

                case SearchModelValidationResult.TooManyPassengersPerOneItinerary:
                    return AppStrings.SearchWizard_MaxPassengersPerOneBooking;

                case SearchModelValidationResult.ExchangeOriginMismatch:
                    return AppStrings.SearchWizard_ExchangeOriginMismatch;

                case SearchModelValidationResult.RtReturnCountryMustMatchOrigin:
                    return AppStrings.SearchWizard_RtReturnCountryMustMatchOrigin;

                // Reuses the round-trip string; the combined multi-city case below has a string of
                // its own.
                case SearchModelValidationResult.McReturnCountryMustMatchOrigin:
                    return AppStrings.SearchWizard_RtReturnCountryMustMatchOrigin;

                case SearchModelValidationResult.McReturnCountryMustMatchOriginalReturnOrCurrentOrigin:
                    return AppStrings.SearchWizard_McReturnCountryMustMatchOriginalReturnOrCurrentOrigin;

                case SearchModelValidationResult.ExchangeDomesticToInternational:
                    return AppStrings.SearchWizard_ExchangeDomesticToInternational;

                // Callers receive an empty string rather than an exception for unmapped results.
                default:
                    return string.Empty;
            }
        }
    }
}
