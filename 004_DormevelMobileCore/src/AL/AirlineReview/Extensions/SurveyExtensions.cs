/*
 * Flattens an airline-review survey into every question, including follow-ups reached through
 * answers, then finds answers or branching in that set. ExpandAllQuestions calls ExtractQuestions
 * recursively, FindAnswerModel searches the expanded set, and HasBranching checks a single
 * question.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview;
using System.Collections.Generic;
using System.Linq;

namespace Dormevel.Mobile.Core.AL.AirlineReview.Extensions
{
    public static class SurveyExtensions
    {
        public static IEnumerable<QuestionViewModel> ExpandAllQuestions(this SurveyViewModel survey)
        {
            var questions = new List<QuestionViewModel>();
            // Each question is added before its follow-ups, so the list is in depth-first order.
            foreach (var q in survey.Categories.SelectMany(c => c.Questions))
            {
                questions.Add(q);
                questions.AddRange(ExtractQuestions(q.Answers));
            }

            // Keeps the first question for each ExternalId, in first-seen order. The result is
            // lazy and is regrouped each time it is enumerated.
            var expandedQuestions = questions.GroupBy(q => q.ExternalId).Select(g => g.First());

            return expandedQuestions;
        }

        public static QuestionViewModel[] ExtractQuestions(AnswerViewModel[] answers)
        {
            var questions = new List<QuestionViewModel>();
            // The answers array, and the Answers of every follow-up question, must be non-null, or
            // foreach throws.
            foreach (var answer in answers)
            {
                if (answer.NextQuestion != null)
                {
                    questions.Add(answer.NextQuestion);
                    questions.AddRange(ExtractQuestions(answer.NextQuestion.Answers));
                }
            }

            return questions.ToArray();
        }

        public static AnswerViewModel FindAnswerModel(this SurveyViewModel survey, string answerId)
        {
            var expandedQuestions = survey.ExpandAllQuestions();
            var allAnswers = expandedQuestions.SelectMany(q => q.Answers);
            // Returns null when no answer has a matching ExternalId.
            var askedAnswer = allAnswers.FirstOrDefault(a => a.ExternalId == answerId);

            return askedAnswer;
        }

        public static bool HasBranching(this QuestionViewModel question)
        {
            if (question == null)
            {
                return false;
            }

            if (question.Answers == null || !question.Answers.Any())
            {
                return false;
            }

            // An answer with no follow-up maps to the empty string. Answers leading to Q5, Q5 and
            // none give two distinct values, so the result is true; answers that all lead nowhere
            // give one value, so it is false.
            var answers = question.Answers.Select(a => a.NextQuestion == null ? string.Empty : a.NextQuestion.ExternalId).Distinct();
            return answers.Count() > 1;
        }
    }
}
