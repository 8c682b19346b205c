/*
 * Manages locally stored airline review feedback, looked up by order and sector IDs and optionally
 * by survey ID. Feedback is created or updated locally, with an option to flag it as already
 * synced with the server. Feedback and its photos are uploaded through separate calls, and
 * HasFeedbacksToUpload and HasPhotosToUpload report whether either is pending. The manager also
 * gives the review action for a sector, decides whether a review is editable, and tracks two
 * states: the intro screen per sector, and the photo tutorial per order and sector.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.AirlineReview.Enums;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.BL.Data.Enums;
using BRIRIBEX.Web.Models.MobileContent.UserTutorial;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IAirlineReviewFeedbackManager
    {
        List<SurveyStatViewModel> GetAll();

        SurveyStatViewModel Get(string orderId, string sectorId);

        SurveyStatViewModel Get(string surveyId, string orderId, string sectorId);

        bool HasFeedbacksToUpload();

        bool HasPhotosToUpload();

        Task UploadAllPhotosToServer();

        Task UploadPhotosToServerForFeedback(string surveyStatId);

        void UpdateOrCreate(SurveyStatViewModel surveyStatModel, bool alreadySyncedWithServer = false);

        Task UploadNewReviewFeedbackToServer();

        Task DownloadUserFeedbacksFromServer(string surveyId);

        ReviewActionEnum GetReviewAction(string orderId, string sectorId);

        bool IsNeedToShowIntroScreen(string sectorId);

        bool MarkIntroScreenIsShown(string sectorId);

        bool HasFeedback(string orderId, string sectorId);

        bool IsReviewNotEditable(OrderAirItinerarySectorViewModel sector);

        bool IsNeedToShowPhotosTutorial(string orderId, string sectorId, PortionOfJourneyDisplayCondition displayCondition);

        UserTutorialStateEnum GetPhotosTutorialState(string orderId, string sectorId);

        void SetPhotosTutorialState(string orderId, string sectorId, UserTutorialStateEnum newState);
    }
}
