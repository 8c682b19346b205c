using BRIRIBEX.Web.Models.Enums;
using BRIRIBEX.Web.Models.Flights;
using Newtonsoft.Json;
using System;

namespace BRIRIBEX.Web.Models.Orders
{
    /// <summary>
    /// Order summary with status flags the client uses to pick actions and banners.
    /// </summary>
    public class OrderModel
    {
        public string OrderId { get; set; }
        public ReservationStatusEnum Status { get; set; }
        public ItineraryDetailsInnerModel AirItinerary { get; set; }

        public bool IsCanCancel { get; set; }
        public bool IsCanModify { get; set; }

        public bool ShouldDisplayBookWithConfidenceBanner { get; set; }

        public bool ShouldDisplayCoronavirusWaiverOptionsInfo { get; set; }

        /// <summary>
        ///     Flag for a rebooking popup before starting the modify\Rebooking client flow:
        ///     The popup options:
        ///     - Open Manage My Booking
        ///     - Continue and start rebooking
        ///     - Cancel (close popup)
        /// </summary>
        public bool ShouldDisplayScheduleChangeRebookingRequiredDialog { get; set; }

        /// <summary>
        /// Excluded from JSON, so clients never receive it; use the exchange precheck response
        /// instead.
        /// </summary>
        [JsonIgnore]
        [Obsolete("Exchange precheck eligibility endpoint is used to get such data")]
        public TicketEligibilityModel TicketEligibility { get; set; }
    }
}
