/*
 * Identifies each kind of local notification by an integer. Values run from 0 to 64 with no gaps
 * or duplicates. If the values are stored or sent as integers, renumbering an existing member
 * would change what it means.
 */
namespace Dormevel.Mobile.Core.AL.Notifications
{
    public enum LocalNotificationTypeEnum
    {
        /// <summary>
        /// Zero is the default for an unset field, so an uninitialized type reads as Undefined.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// The four airline review stages take values 1 to 4; the related review vote reminders sit
        /// apart at 40 and 41.
        /// </summary>
        AirlineReviewBeforeDeparture = 1,
        AirlineReviewEnRoute = 2,
        AirlineReviewAddPhotos = 3,
        AirlineReviewPostFlight = 4,

        /// <summary>
        /// Trip reminders take values 5 to 8: arrival of a shared flight, the day before departure,
        /// check-in and go-to-gate.
        /// </summary>
        SharedFlightArrival = 5,
        DayBeforaDepartureReminder = 6,
        CheckInReminder = 7,
        GoToGateReminder = 8,

        /// <summary>
        /// From 9 on, the members are no longer split into groups by blank lines. They cover order,
        /// schedule, flight status, fare, trip and sharing notices.
        /// </summary>
        NewOrder = 9,
        NewSharedOrder = 10,
        OrderReservationCancelled = 11,
        ScheduleChange = 12,
        ScheduleChangeMajor = 13,
        OutdatedOrder = 14,
        OutdatedSharedTrip = 15,
        DepatureGateChange = 16,
        ArrivalGateChange = 17,
        BaggageClaimAssigned = 18,
        DepartureFlightDelay = 19,
        DepartureFlightAdvance = 20,
        ArrivalFlightDelay = 21,
        ArrivalFlightAdvance = 22,
        FlightDiverted = 23,
        FlightCancelled = 24,
        FlightLanded = 25,
        NewFlight = 26,
        TicketsIssued = 27,
        TicketsReIssued = 28,
        SeatsAssigned = 29,
        ShareTripReminder = 30,
        FareAlert = 31,
        FlexibleFareAlert = 32,
        SearchResultsObtained = 33,
        PurchaseReminder = 34,
        Push = 35,
        Alert = 36,
        Modal = 37,
        Bell = 38,
        PictureUploaded = 39,
        AirlineReviewVote3H = 40,
        AirlineReviewVote24H = 41,
        Abort = 42,
        Departure = 43,
        DivertArrival = 44,
        DivertDelay = 45,
        Ramping = 46,
        AirlineStatus = 47,
        DepartureDocuments = 48,
        FlightCheckInOpen = 49,
        TripCheckInOpen = 50,
        PostFlightCongratulation = 51,
        TripTransferAssistanceReminder = 52,
        HotelAccommodation = 53,
        TripTransferReminder = 54,
        RoundTrip = 55,
        TripTransfer = 56,
        TourOperatorOutbound = 57,
        TourOperatorInbound = 58,
        Vaccination = 59,
        Vaccination7DaysBefore = 60,
        FreeCovidTest = 61,
        ShareFeatureEnabled = 62,
        SharedTripRepresentativeAssigned = 63,
        /// <summary>
        /// This is the last member, at 64. The trailing comma lets a new member be appended without
        /// touching this line.
        /// </summary>
        NotifBeforeFlightPreferredSeat = 64,
    }
}
