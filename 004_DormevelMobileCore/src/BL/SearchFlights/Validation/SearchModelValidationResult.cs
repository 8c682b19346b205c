/*
 * Flag set of search validation failures, so one result can report several at once. The masks
 * cover whole groups: LocationsValidation is 127, bits 1–64; DatesValidation is 32512, bits
 * 256–16384; PassengerValidation is 4128768, bits 65536–2097152. Test a group with (result &
 * DatesValidation) != 0. ExchangeDatesLocationsNotChanged and the flags from 4194304 up lie
 * outside every mask.
 */
using System;

namespace Dormevel.Mobile.Core.BL.SearchFlights.Validation
{
    [Flags]
    public enum SearchModelValidationResult
    {
        Success = 0,

        InvalidOrigin = 1,
        InvalidDestination = 2,
        OriginAndDestinationAreTheSame = 4,
        DuplicateOrigin = 8,
        DuplicateDestination = 16,
        NonContinuousJourney = 32,
        OriginDestinationDuplication = 64,

        LocationsValidation = 127,

        DepartureDateTooFarInFuture = 256,
        DepartureDateTooEarly = 512,
        ReturnDateMissing = 1024,
        ReturnDateTooFarInFuture = 2048,
        ReturnDateBeforeDepartureDate = 4096,
        ReturnDateTooEarly = 8192,
        McArrivalLaterNextDeparture = 16384,

        DatesValidation = 32512,

        ExchangeDatesLocationsNotChanged = 32768,

        PassengersNotSelected = 65536,
        OneAdultPerOneInfant = 131072,
        OneAdultPerOneChild = 262144,
        OneInfantPerOneAdult = 524288,
        TwoChildrenPerOneAdult = 1048576,
        TooManyPassengersPerOneItinerary = 2097152,

        PassengerValidation = 4128768,

        ExchangeOriginMismatch = 4194304,
        RtReturnCountryMustMatchOrigin = 8388608,
        McReturnCountryMustMatchOrigin = 16777216,
        McReturnCountryMustMatchOriginalReturnOrCurrentOrigin = 33554432,
        ExchangeDomesticToInternational = 67108864
    }
}
