/*
 * Copies answer data between the service answer model and the answer view model, in both
 * directions. Going to the view model, the survey's AllQuestions list is shared state. An answer
 * whose next question has already been mapped reuses that object. Otherwise the question mapper is
 * called, and it maps that question's own answers in turn. Going back to the model, next questions
 * are rebuilt as new question models with no reuse.
 */
using BRIRIBEX.Web.Models.SurveyModels;
using System.Linq;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview.Mappers
{
    public static class AnswerViewModelMapper
    {
        public static AnswerViewModel Map(this AnswerViewModel answerViewModel, AnswerModel answerModel, SurveyViewModel survey)
        {
            // A null source returns the target unchanged, and that target may itself be null.
            if (answerModel == null)
            {
                return answerViewModel;
            }

            if (answerViewModel == null)
            {
                answerViewModel = new AnswerViewModel();
            }
            answerViewModel.ExternalId = answerModel.ExternalID;
            answerViewModel.QuestionId = answerModel.QuestionId;
            answerViewModel.AnswerText = answerModel.AnswerText;
            answerViewModel.Weight = answerModel.Weight;
            answerViewModel.Index = answerModel.Index;
            answerViewModel.LastUpdate = answerModel.LastUpdate;
            // Reuse works only when a survey is passed; the lookup compares ExternalId with the
            // questions registered so far.
            if (answerModel.NextQuestion != null)
            {
                //this question may have been already mapped
                var foundQuestion = (survey != null)
                    ? survey.AllQuestions.FirstOrDefault(q => q.ExternalId == answerModel.NextQuestion.ExternalID)
                    : null;
                if (foundQuestion != null)
                {
                    answerViewModel.NextQuestion = foundQuestion;
                }
                else
                {
                    // The question mapper registers the new question in AllQuestions before it
                    // maps that question's answers. A later answer that links back to this
                    // question therefore finds it instead of mapping it again.
                    answerViewModel.NextQuestion = new QuestionViewModel().Map(answerModel.NextQuestion, survey);
                }
            }
            else
            {
                answerViewModel.NextQuestion = null;
            }

            return answerViewModel;
        }

        public static AnswerModel Map(this AnswerModel answerModel, AnswerViewModel answerViewModel)
        {
            if (answerViewModel == null)
            {
                return answerModel;
            }

            if (answerModel == null)
            {
                answerModel = new AnswerModel();
            }
            answerModel.ExternalID = answerViewModel.ExternalId;
            answerModel.QuestionId = answerViewModel.QuestionId;
            answerModel.AnswerText = answerViewModel.AnswerText;
            answerModel.Weight = answerViewModel.Weight;
            answerModel.Index = answerViewModel.Index;
            answerModel.LastUpdate = answerViewModel.LastUpdate;
            // Each call creates a new QuestionModel and maps that question's answers too;
            // questions that were already converted are not looked up.
            answerModel.NextQuestion = answerViewModel.NextQuestion != null ? new QuestionModel().Map(answerViewModel.NextQuestion) : null;

            return answerModel;
        }
    }
}
