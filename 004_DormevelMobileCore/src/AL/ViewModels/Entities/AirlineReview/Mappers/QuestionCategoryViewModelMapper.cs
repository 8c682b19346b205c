/*
 * Maps a question category and its questions between the service model and the view model. In both
 * directions a null source returns the target unchanged and a null target is created. The scalar
 * fields are then copied and the Questions array is rebuilt, replacing any array the target
 * already had. Going to the view model, the survey is passed down. Every question mapped here is
 * added to the survey's AllQuestions list, which answer links can reuse.
 */
using System.Linq;
using BRIRIBEX.Web.Models.SurveyModels;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview.Mappers
{
    public static class QuestionCategoryViewModelMapper
    {
        public static QuestionCategoryViewModel Map(this QuestionCategoryViewModel questionCategoryViewModel, QuestionCategoryModel questionCategoryModel, SurveyViewModel survey)
        {
            if (questionCategoryModel == null) { return questionCategoryViewModel; }
            if (questionCategoryViewModel == null) { questionCategoryViewModel = new QuestionCategoryViewModel(); }
            questionCategoryViewModel.ExternalId = questionCategoryModel.ExternalID;
            questionCategoryViewModel.SurveyId = questionCategoryModel.SurveyId;
            questionCategoryViewModel.CategoryName = questionCategoryModel.CategoryName;
            questionCategoryViewModel.CategoryType = questionCategoryModel.CategoryType;
            questionCategoryViewModel.Index = questionCategoryModel.Index;
            questionCategoryViewModel.EnablePhoto = questionCategoryModel.EnablePhoto;
            questionCategoryViewModel.LastUpdate = questionCategoryModel.LastUpdate;
            // Questions must not be null, because Select on a null sequence throws. The new array
            // keeps the source order, and questions are registered in AllQuestions in that same
            // order.
            questionCategoryViewModel.Questions = questionCategoryModel.Questions.Select(p =>
                new QuestionViewModel().Map(p, survey)).ToArray();
            return questionCategoryViewModel;
        }

        public static QuestionCategoryModel Map(this QuestionCategoryModel questionCategoryModel, QuestionCategoryViewModel questionCategoryViewModel)
        {
            if (questionCategoryViewModel == null) { return questionCategoryModel; }
            if (questionCategoryModel == null) { questionCategoryModel = new QuestionCategoryModel(); }
            questionCategoryModel.ExternalID = questionCategoryViewModel.ExternalId;
            questionCategoryModel.SurveyId = questionCategoryViewModel.SurveyId;
            questionCategoryModel.CategoryName = questionCategoryViewModel.CategoryName;
            questionCategoryModel.CategoryType = questionCategoryViewModel.CategoryType;
            questionCategoryModel.Index = questionCategoryViewModel.Index;
            questionCategoryModel.EnablePhoto = questionCategoryViewModel.EnablePhoto;
            questionCategoryModel.LastUpdate = questionCategoryViewModel.LastUpdate;
            // Each question becomes a new QuestionModel together with its answers; nothing is
            // shared between questions converted in this call.
            questionCategoryModel.Questions = questionCategoryViewModel.Questions.Select(p => new QuestionModel().Map(p)).ToArray();
            return questionCategoryModel;
        }
    }
}
