/*
 * Update request of type ReviewPhotosToServer; it adds no data to the base fields and, unlike most
 * requests here, is not sealed.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Model.ReviewFeedbacks
{
    public class ReviewFeedbackPhotosServerUpdateParams : BaseUpdateItem
    {

        public ReviewFeedbackPhotosServerUpdateParams() : base(UpdateType.ReviewPhotosToServer)
        {
            
        }
    }
}
