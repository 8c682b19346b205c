/*
 * Two-way copy between a user's survey answer and its view model. Unlike SurveyViewModelMapper,
 * each Map extends the source object and takes the target as the parameter, creating the target
 * when it is null.
 */
using BRIRIBEX.Web.Models.SurveyModels;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview.Mappers
{
    public static class UserAnswerViewModelMapper
    {
        public static UserAnswerViewModel Map(this UserAnswer answerModel, UserAnswerViewModel answerViewModel)
        {
            // A null source returns the given target unchanged, and that target may itself be
            // null.
            if (answerModel is null)
                return answerViewModel;
            if (answerViewModel is null)
                answerViewModel = new UserAnswerViewModel();

            answerViewModel.ExternalId = answerModel.ExternalID;
            answerViewModel.AnswerId = answerModel.AnswerId;
            answerViewModel.ChangedBy = answerModel.ChangedBy;
            answerViewModel.UserAnswerText = answerModel.UserAnswerText;
            answerViewModel.Weight = answerModel.Weight;
            // The nested answer is always mapped into a fresh AnswerViewModel with null as the
            // third argument, so any existing Answer on the target is replaced.
            answerViewModel.Answer = AnswerViewModelMapper.Map(new AnswerViewModel(), answerModel.Answer, null);
            answerViewModel.Weight = answerModel.Weight;
            // The model's LastUpdate is stored as LastUpdateUtc, and the reverse Map copies it
            // back the same way.
            answerViewModel.LastUpdateUtc = answerModel.LastUpdate;

            return answerViewModel;
        }

        public static UserAnswer Map(this UserAnswerViewModel answerViewModel, UserAnswer answerModel)
        {
            if (answerViewModel is null)
                return answerModel;
            if (answerModel is null)
                answerModel = new UserAnswer();

            answerModel.ExternalID = answerViewModel.ExternalId;
            answerModel.AnswerId = answerViewModel.AnswerId;
            answerModel.ChangedBy = answerViewModel.ChangedBy;
            answerModel.UserAnswerText = answerViewModel.UserAnswerText;
            answerModel.Weight = answerViewModel.Weight;
            answerModel.Answer = AnswerViewModelMapper.Map(new AnswerModel(), answerViewModel.Answer);
            answerModel.Weight = answerViewModel.Weight;
            answerModel.LastUpdate = answerViewModel.LastUpdateUtc;

            return answerModel;
        }

    }
}
