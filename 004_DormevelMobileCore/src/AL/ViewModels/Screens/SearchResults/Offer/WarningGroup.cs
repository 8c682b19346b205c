/*
 * Offer warning groups, broader than Warning. Besides itinerary issues, they cover passenger age
 * overages, time limits, exchange or refund limits, route correction, offline selling and ticket
 * changes. Undefined is the zero default.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer
{
    public enum WarningGroup
    {
        Undefined,
        LowQualityItinerary,
        AlternativeDates,
        ShortStay,
        TrainTransportation,
        BusTransportation,
        MismatchCabins,
        NonHomogenousCheckedBaggage,
        InfantOverage,
        OldAgeOverage,
        AbortTimeLimit,
        LimitExchangeOrRefund,
        RouteCorrection,
        EnableOfflineSelling,
        TicketTypeChange,
        TicketQuantityChange
    }
}
