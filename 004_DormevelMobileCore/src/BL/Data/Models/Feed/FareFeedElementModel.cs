namespace Dormevel.Mobile.Core.BL.Data.Models.Feed
{
    using Dormevel.Mobile.Core.BL.Data.Managers;
    using BRIRIBEX.Web.Models.Enums;
    using BRIRIBEX.Web.Models.Deals;

    /// <summary>
    /// Represents either remote and local used entity.
    /// </summary>
    public class FareFeedElementModel
    {
        public AmountModel AmountCurrent { get; set; }

        public AmountModel AmountPrevious { get; set; }

        /// <summary>
        /// FeedModelMapper.ToModel never copies this; only the current and previous amounts are
        /// stored.
        /// </summary>
        public AmountModel AmountDelta { get; set; }
    }
}
