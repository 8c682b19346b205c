/*
 * Chooses the Android fragment that renders a survey question of a given type, as the platform
 * side of IAirlineReviewControlBuilder. Each supported type is served by its fragment's
 * GetInstance factory.
 */
using BRIRIBEX.MiscModels.Surveys;
using Dormevel.Mobile.Core.AL.AirlineReview.Contracts;
using Dormevel.Mobile.Droid.AL.Fragments.AirlineReviewControls;

namespace Dormevel.Mobile.Droid.AL.Fragments.Managers
{
    public class AirlineReviewControlBuilderDroid : IAirlineReviewControlBuilder
    {
        public IReviewControl Build(QuestionTypeEnum controlType)
        {
            switch (controlType)
            {
                case QuestionTypeEnum.SingleChoice:
                    return ReviewQuestionSingleAnswerFragment.GetInstance();
                case QuestionTypeEnum.TrueFalseChoice:
                    return ReviewQuestionYesNoFragment.GetInstance();
                case QuestionTypeEnum.OpenEndedMultipleChoice:
                    return ReviewQuestionMultiAnswerFragment.GetInstance();
                case QuestionTypeEnum.FreeText:
                    return ReviewQuestionFreeTextFragment.GetInstance();
                case QuestionTypeEnum.RatingScale:
                    return ReviewQuestionRatingStarsFragment.GetInstance();
                // MultipleChoice and any type not listed above yield null, so callers must handle
                // getting no control for a question.
                case QuestionTypeEnum.MultipleChoice:
                default:
                    return null;
            }
        }
    }
}
