/*
 * Maps a filled-in survey record, with the user's answers and photos, between the service model
 * and the view model. Both directions copy the scalar fields and pair the model's DatePosted with
 * the view model's DatePostedUtc. The answer and photo arrays are rebuilt item by item through
 * their own mappers, and a null collection stays null rather than becoming empty. A null source
 * returns the target unchanged, and a null target is created.
 */
using System.Linq;
using BRIRIBEX.Web.Models.SurveyModels;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview.Mappers
{
    public static class SurveyStatViewModelMapper
    {
        public static SurveyStatViewModel Map(this SurveyStatViewModel surveyViewModel, SurveyStatModel surveyModel)
        {
            if (surveyModel == null) { return surveyViewModel; }
            if (surveyViewModel == null) { surveyViewModel = new SurveyStatViewModel(); }
            surveyViewModel.ExternalId = surveyModel.ExternalID;
            surveyViewModel.LanguageId = surveyModel.LanguageId;
            surveyViewModel.SurveyId = surveyModel.SurveyId;
            surveyViewModel.UserId = surveyModel.UserId;
            // The value is copied as is; no time zone conversion happens, despite the Utc in the
            // target name.
            surveyViewModel.DatePostedUtc = surveyModel.DatePosted;
            surveyViewModel.OrderId = surveyModel.OrderId;
            surveyViewModel.SectorId = surveyModel.SectorId;
            // Every answer and photo becomes a new view model, replacing any arrays already on the
            // target.
            surveyViewModel.SurveyStatAnswers = surveyModel.SurveyStatAnswers != null
                ? surveyModel.SurveyStatAnswers.Select(a => a.Map(new UserAnswerViewModel())).ToArray()
                : null;
            surveyViewModel.Photos = surveyModel.Photos != null
                ? surveyModel.Photos.Select(a => a.Map(new SurveyPhotoViewModel())).ToArray()
                : null;
            return surveyViewModel;
        }

        public static SurveyStatModel Map(this SurveyStatModel surveyModel, SurveyStatViewModel surveyViewModel)
        {
            if (surveyViewModel == null) { return surveyModel; }
            if (surveyModel == null) { surveyModel = new SurveyStatModel(); }
            surveyModel.ExternalID = surveyViewModel.ExternalId;
            surveyModel.LanguageId = surveyViewModel.LanguageId;
            surveyModel.SurveyId = surveyViewModel.SurveyId;
            surveyModel.UserId = surveyViewModel.UserId;
            surveyModel.DatePosted = surveyViewModel.DatePostedUtc;
            surveyModel.OrderId = surveyViewModel.OrderId;
            surveyModel.SectorId = surveyViewModel.SectorId;
            surveyModel.SurveyStatAnswers = surveyViewModel.SurveyStatAnswers != null
                ? surveyViewModel.SurveyStatAnswers.Select(a => a.Map(new UserAnswer())).ToArray()
                : null;
            // Photos go through the full Map, so their image bytes are sent along, unlike the
            // metadata-only variant.
            surveyModel.Photos = surveyViewModel.Photos != null
                ? surveyViewModel.Photos.Select(a => a.Map(new SurveyPhotoModel())).ToArray()
                : null;
            return surveyModel;
        }
    }
}
