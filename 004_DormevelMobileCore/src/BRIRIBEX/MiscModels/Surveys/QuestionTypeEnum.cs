/*
 * Survey question answer formats. The open-ended variants are separate values, not flag
 * combinations of their plain counterparts.
 */
namespace BRIRIBEX.MiscModels.Surveys
{
    public enum QuestionTypeEnum
    {
        Undefined = 0,
        RatingScale=1,
        MultipleChoice=2,
        OpenEndedMultipleChoice=3,
        SingleChoice=4,
        OpenEndedRatingScale=5,
        FreeText=6,
        TrueFalseChoice=7,
        OpenEndedSingleChoice=8
        
    }
}
