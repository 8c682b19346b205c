/*
 * Event data for a change in a user's answers to a question: the second constructor stores the
 * given PickedAnswers array reference, and the parameterless one leaves it unset.
 */
namespace Dormevel.Mobile.Core.AL.AirlineReview {
    using Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview;
    using System;

    public class QuestionAnswerChangedEventArgs : EventArgs {
        public UserAnswerViewModel[] PickedAnswers {
            get; set;
        }

        public QuestionAnswerChangedEventArgs() {
        }
        public QuestionAnswerChangedEventArgs(UserAnswerViewModel[] pickedAnswers) {
            this.PickedAnswers = pickedAnswers;
        }
    }
}
