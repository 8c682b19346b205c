/*
 * Two-way copy between the survey API model and its view model. Each Map extends the target
 * object, fills it field by field from the source, and rebuilds the categories array through
 * QuestionCategoryViewModelMapper.
 */
using System.Linq;
using BRIRIBEX.Web.Models.SurveyModels;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview.Mappers
{
    public static class SurveyViewModelMapper
    {
        public static SurveyViewModel Map(this SurveyViewModel surveyViewModel, SurveyModel surveyModel)
        {
            // A null source leaves the target untouched and returns it, even if it is null; a null
            // target gets a new instance.
            if (surveyModel is null)
                return surveyViewModel;
            if (surveyViewModel is null)
                surveyViewModel = new SurveyViewModel();
            surveyViewModel.ExternalId = surveyModel.ExternalID;
            surveyViewModel.Description = surveyModel.Description;
            surveyViewModel.Chapters = surveyModel.Chapters;
            surveyViewModel.SurveyType = surveyModel.SurveyType;
            surveyViewModel.IsActive = surveyModel.IsActive;
            surveyViewModel.LanguageId = surveyModel.LanguageID;
            // Each category is mapped into a new view model, with the survey view model being
            // filled passed as a third argument. A null Categories makes Select throw
            // ArgumentNullException.
            surveyViewModel.Categories = surveyModel.Categories.Select(p => QuestionCategoryViewModelMapper.Map(new QuestionCategoryViewModel(), p, surveyViewModel)).ToArray();

            return surveyViewModel;
        }

        public static SurveyModel Map(this SurveyModel surveyModel, SurveyViewModel surveyViewModel)
        {
            if (surveyViewModel is null)
                return surveyModel;
            if (surveyModel is null)
                surveyModel = new SurveyModel();
            surveyModel.ExternalID = surveyViewModel.ExternalId;
            surveyModel.Description = surveyViewModel.Description;
            surveyModel.Chapters = surveyViewModel.Chapters;
            surveyModel.SurveyType = surveyViewModel.SurveyType;
            surveyModel.IsActive = surveyViewModel.IsActive;
            surveyModel.LanguageID = surveyViewModel.LanguageId;
            // The reverse direction passes no survey argument to the category mapper.
            surveyModel.Categories = surveyViewModel.Categories.Select(p => QuestionCategoryViewModelMapper.Map(new QuestionCategoryModel(), p)).ToArray();

            return surveyModel;
        }
    }
}
