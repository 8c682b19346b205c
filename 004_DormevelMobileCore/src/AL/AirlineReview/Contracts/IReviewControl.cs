/*
 * Describes one survey question control: it is initialized with a question and optional earlier
 * answers, then exposes the user's answers and whether they are valid, and raises an event when
 * they change.
 */
using System;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview;

namespace Dormevel.Mobile.Core.AL.AirlineReview.Contracts
{
    public interface IReviewControl
    {
        bool IsEditable { get; set; }

        bool IsValid { get; }

        QuestionViewModel Question { get; }

        UserAnswerViewModel[] UserAnswers { get; }

        event EventHandler<QuestionAnswerChangedEventArgs> OnQuestionAnswerChanged;

        void InitializeControl(QuestionViewModel question, UserAnswerViewModel[] predefinedAnswers = null);
    }
}
