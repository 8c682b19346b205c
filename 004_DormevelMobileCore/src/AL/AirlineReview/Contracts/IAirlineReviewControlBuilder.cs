/*
 * Builds the review control that matches a survey question type.
 */
using BRIRIBEX.MiscModels.Surveys;

namespace Dormevel.Mobile.Core.AL.AirlineReview.Contracts
{
    public interface IAirlineReviewControlBuilder
    {
        IReviewControl Build(QuestionTypeEnum controlType);
    }
}
