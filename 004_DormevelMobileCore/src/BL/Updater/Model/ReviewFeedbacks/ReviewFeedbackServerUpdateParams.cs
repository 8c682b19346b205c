/*
 * Update request of type ReviewFeedbackToServer; ReviewFeedbackServerUpdater creates it and checks
 * for this exact type before uploading.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Model.ReviewFeedbacks
{
    public class ReviewFeedbackServerUpdateParams : BaseUpdateItem
    {

        public ReviewFeedbackServerUpdateParams() : base(UpdateType.ReviewFeedbackToServer)
        {
            
        }
    }
}
