/*
 * Sends survey feedback and photos under an action code and downloads one survey's feedbacks, with
 * includePhotos defaulting to false.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview;
using Dormevel.Mobile.Core.Utils.WebClient;
using BRIRIBEX.Web.Models.SurveyModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.SL.Services.Contracts
{
    public interface IFeedbackReviewService
    {
        /// <summary>
        /// Takes an enumerable of view models and returns an array of the same type.
        /// </summary>
        Task<SurveyStatViewModel[]> SendFeedback(IEnumerable<SurveyStatViewModel> statModels, RequestPriority priority, ActionEnum actionCode);

        Task<SurveyPhotoViewModel[]> SendPhotos(IEnumerable<SurveyPhotoViewModel> photos, RequestPriority priority, ActionEnum actionCode);

        Task<SurveyStatViewModel[]> DownLoadFeedbacks(string surveyId, RequestPriority priority, bool includePhotos = false);
    }
}
