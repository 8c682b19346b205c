/*
 * Maps a survey question and its answer options between the service model and the view model.
 * Going to the view model, the question is added to the survey's AllQuestions list before its
 * answers are mapped. This ordering lets an answer whose next-question link points back at this
 * question reuse it. The reverse direction copies the same fields and rebuilds the answers with no
 * shared lookup.
 */
using BRIRIBEX.Web.Models.SurveyModels;
using System.Linq;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview.Mappers
{
    public static class QuestionViewModelMapper
    {
        public static QuestionViewModel Map(this QuestionViewModel questionViewModel, QuestionModel questionModel, SurveyViewModel survey)
        {
            if (questionModel == null) { return questionViewModel; }
            if (questionViewModel == null) { questionViewModel = new QuestionViewModel(); }
            questionViewModel.ExternalId = questionModel.ExternalID;
            questionViewModel.CategoryId = questionModel.CategoryID;
            questionViewModel.LanguageId = questionModel.LanguageId;
            questionViewModel.QuestionText = questionModel.QuestionText;
            questionViewModel.QuestionType = questionModel.QuestionType;
            questionViewModel.ShowType = questionModel.ShowType;
            questionViewModel.IsRequired = questionModel.IsRequired;
            questionViewModel.Index = questionModel.Index;
            questionViewModel.Chapter = questionModel.Chapter;
            questionViewModel.LastUpdate = questionModel.LastUpdate;
            questionViewModel.Weight = questionModel.Weight;
            // Registration has to come before the answers are mapped. If it came after, an answer
            // linking back to this question would not find it and would map a second copy. Nothing
            // checks whether the list already holds an entry with the same ExternalId.
            if (survey != null)
            {
                survey.AllQuestions.Add(questionViewModel);
            }
            // Answers must not be null, because Select on a null array throws; the mapped answers
            // keep the source order.
            questionViewModel.Answers = questionModel.Answers.Select(p =>
                new AnswerViewModel().Map(p, survey)).ToArray();
            return questionViewModel;
        }

        public static QuestionModel Map(this QuestionModel questionModel, QuestionViewModel questionViewModel)
        {
            if (questionViewModel == null) { return questionModel; }
            if (questionModel == null) { questionModel = new QuestionModel(); }
            questionModel.ExternalID = questionViewModel.ExternalId;
            questionModel.CategoryID = questionViewModel.CategoryId;
            questionModel.LanguageId = questionViewModel.LanguageId;
            questionModel.QuestionText = questionViewModel.QuestionText;
            questionModel.QuestionType = questionViewModel.QuestionType;
            questionModel.ShowType = questionViewModel.ShowType;
            questionModel.IsRequired = questionViewModel.IsRequired;
            questionModel.Index = questionViewModel.Index;
            questionModel.Chapter = questionViewModel.Chapter;
            questionModel.LastUpdate = questionViewModel.LastUpdate;
            questionModel.Weight = questionViewModel.Weight;
            // Each answer is converted into a new AnswerModel, and a linked next question is
            // converted into a new QuestionModel.
            questionModel.Answers = questionViewModel.Answers.Select(p => new AnswerModel().Map(p)).ToArray();
            return questionModel;
        }
    }
}
