using BRIRIBEX.Web.ApiMessaging.Messages;
using Dormevel.Mobile.Core.BL.ActionParser.Attributes;
using Dormevel.Mobile.Core.BL.ActionParser.OnboardingActions;
using Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory;
using Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory.FavoriteItineraries;
using Dormevel.Mobile.Core.Utils.CommonAttributes;

namespace Dormevel.Mobile.Core.BL.ActionParser
{
    /// <summary>
    /// Push kinds keyed by the raw type string in RawTypeValue. Numbers are explicit and 12 is
    /// skipped, so keep existing values when adding a kind.
    /// </summary>
    public enum ContentType
    {
        /// <summary>
        /// Zero value, so an unset or unmatched push type falls here. It has no attributes.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// A new reservation was created.
        /// </summary>
        [RawTypeValue("ReservationCreated")]
        [AnalyticPushType("new_order")]
        [ActionFactory(typeof(NewOrderAction))]
        ReservationCreated = 1,

        /// <summary>
        /// A reservation current version was modified.
        /// </summary>
        [RawTypeValue("ReservationModified")]
        [AnalyticPushType("")]
        ReservationModified = 2,

        /// <summary>
        /// A reservation flight status was updated.
        /// </summary>
        [RawTypeValue("ReservationFlightStatusUpdated")]
        [AnalyticPushType("update_flight_status")]
        [ActionFactory(typeof(UpdateFlightStatusAction))]
        ReservationFlightStatusUpdated = 3,

        /// <summary>
        /// A sector schedule was changed.
        /// [Content] æ [ScheduleChangeNotificationPush].
        /// </summary>
        [RawTypeValue("SectorScheduleChange")]
        [AnalyticPushType("schedule_change")]
        [ActionFactory(typeof(ScheduleChangeAction))]
        SectorScheduleChange = 4,

        /// <summary>
        /// A new share on the user's reservation was generated.
        /// </summary>
        [RawTypeValue("SharedTripCreated")]
        [AnalyticPushType("received_new_shared_order")]
        [ActionFactory(typeof(ReceivedNewSharedOrderAction))]
        SharedTripCreated = 5,

        /// <summary>
        /// A reservation at an external airlne was indeed cancelled.
        /// </summary>
        [RawTypeValue("OrderReservationCancelled")]
        [AnalyticPushType("order_reservation_cancelled")]
        [ActionFactory(typeof(OrderCancelledAction))]
        OrderReservationCancelled = 6,

        /// <summary>
        /// Has only a raw type, with no analytic type and no action factory.
        /// </summary>
        [RawTypeValue("TestNotification")]
        TestNotification = 7,

        /// <summary>
        /// Shares ScheduleChangeAction with SectorScheduleChange and TicketsReIssued, so a change
        /// to that action affects all three.
        /// </summary>
        [RawTypeValue("TicketsIssued")]
        [AnalyticPushType("tickets_issued")]
        [ActionFactory(typeof(ScheduleChangeAction))]
        TicketsIssued = 8,

        [RawTypeValue("TicketsReIssued")]
        [AnalyticPushType("tickets_re_issued")]
        [ActionFactory(typeof(ScheduleChangeAction))]
        TicketsReIssued = 9,

        /// <summary>
        /// Has no analytic type and no action factory attribute.
        /// </summary>
        [RawTypeValue("FareAlert")]
        FareAlert = 10,

        [RawTypeValue("FlexibleFareAlert")]
        FlexibleFareAlert = 11,

        /// <summary>
        /// Price basket group (feed) for predicts created.
        /// [Content] æ [FeedNotificationPush].
        /// </summary>
        [RawTypeValue("PastSearchPredictFeed")]
        [AnalyticPushType("new_buy_price_predict")]
        [ActionFactory(typeof(FeedPricePredictAction))]
        PastSearchPredictFeed = 13,

        /// <summary>
        /// Price basket group (feed) for price drops created.
        /// [Content] æ [FeedNotificationPush].
        /// </summary>
        [RawTypeValue("PastSearchPriceDropFeed")]
        [AnalyticPushType("price_drop")]
        [ActionFactory(typeof(FeedPriceDropAction))]
        PastSearchPriceDropFeed = 14,

        /// <summary>
        /// Price basket group (feed) for price rises created.
        /// [Content] æ [FeedNotificationPush].
        /// </summary>
        [RawTypeValue("PastSearchPriceRiseFeed")]
        [AnalyticPushType("price_rise")]
        [ActionFactory(typeof(FeedPriceRiseAction))]
        PastSearchPriceRiseFeed = 15,

        /// <summary>
        /// A reservation notification scheduled to fetch newest connections.
        /// </summary>
        [RawTypeValue("PurchaseReminder")]
        [AnalyticPushType("purchase_reminder")]
        [ActionFactory(typeof(PurchaseReminderAction))]
        PurchaseReminder = 16,

        /// <summary>
        /// An order note push with its own analytic tag and action.
        /// </summary>
        [RawTypeValue("OrderNote")]
        [AnalyticPushType("new_order_note")]
        [ActionFactory(typeof(NewOrderNoteAction))]
        OrderNote = 17,

        /// <summary>
        /// Price-drop feed for favourite itineraries, kept apart from the past-search feed (14) by
        /// the "_itny" analytic tag.
        /// </summary>
        [RawTypeValue("FavoriteItnyPriceDropFeed")]
        [AnalyticPushType("price_drop_itny")]
        [ActionFactory(typeof(FavoriteItineraryPriceDropAction))]
        FavoriteItnyPriceDropFeed = 18,

        [RawTypeValue("FavoriteItnyPriceRiseFeed")]
        [AnalyticPushType("price_rise_itny")]
        [ActionFactory(typeof(FavoriteItineraryPriceRiseAction))]
        FavoriteItnyPriceRiseFeed = 19,

        /// <summary>
        /// Out of the push range at 99 and has no raw type string, so a raw value never maps to it
        /// through RawTypeValue.
        /// </summary>
        [ActionFactory(typeof(SubscriberAction))]
        Subscriber = 99,
    }
}
