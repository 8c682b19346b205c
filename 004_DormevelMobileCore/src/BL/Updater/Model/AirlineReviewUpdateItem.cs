/*
 * Update request for the AirlineReview type; it adds no data to the base type and flag fields.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Model
{
    public sealed class AirlineReviewUpdateItem : BaseUpdateItem
    {
        public AirlineReviewUpdateItem() : base(UpdateType.AirlineReview)
        {
        }
    }
}
