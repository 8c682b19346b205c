/*
 * Top-level order view holding the id, the reservation status, the air part and server-provided
 * flags for cancelling, modifying and banners. It serves as its own IOrderContainer through Order.
 */
using BRIRIBEX.Web.Models.Enums;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order
{
    public sealed class OrderViewModel : IOrderContainer
    {
        public string OrderId { get; set; }

        public ReservationStatusEnum Status { get; set; }

        public OrderAirViewModel Air { get; set; }

        public bool IsCanCancel { get; set; }

        public bool ShouldDisplayBookWithConfidenceBanner { get; set; }

        public bool ShouldDisplayCoronavirusWaiverOptionsInfo { get; set; }

        public bool ShouldDisplayScheduleChangeRebookingRequiredDialog { get; set; }

        public bool IsCanModify { get; set; }

        public override string ToString() => JsonConvert.SerializeObject(this);

        /// <summary>
        /// Ignored in JSON so that ToString doesn't follow this reference back to the same object.
        /// </summary>
        [JsonIgnore]
        public OrderViewModel Order => this;

        /// <summary>
        /// A waiver applies when either of the two banner flags is set.
        /// </summary>
        internal bool IsWaiverApplicable() => ShouldDisplayBookWithConfidenceBanner || ShouldDisplayCoronavirusWaiverOptionsInfo;
    }
}
