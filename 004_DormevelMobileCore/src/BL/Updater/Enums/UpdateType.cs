/*
 * Lists the kinds of refresh work an updater can perform, each with an explicit integer value so
 * every kind keeps a fixed number.
 */
namespace Dormevel.Mobile.Core.BL.Updater.Enums
{
    public enum UpdateType
    {
        /// <summary>
        /// Lies outside the zero-based range, so a default-initialized UpdateType holds OrderList
        /// (0), not Undefined.
        /// </summary>
        Undefined = -1,

        OrderList = 0,
        Order = 1,

        SharedTripList = 2,
        SharedTrip = 3,

        Weather = 4,

        AirlineReview = 5,

        Content = 6,
        UserProfile = 7,
        PlaceCover = 8,

        /// <summary>
        /// Marked Obsolete, so any use raises a warning, while the value 9 stays taken.
        /// </summary>
        [System.Obsolete] ReviewStat = 9,
        UserTutorial = 10,
        CarrierUris = 11,

        PastSearches = 12,

        [System.Obsolete] DealsSream = 13,

        ReviewFeedbackToServer = 14,
        ReviewPhotosToServer = 15,
        ReviewFeedbacks = 16,

        UpcomingOrdersOnly = 17,

        PastOrdersOnly = 18,

        Feed = 19,

        CurrencyRates = 20,

        OrderNotes = 21,

        ItineraryFavorites = 22
    }
}
