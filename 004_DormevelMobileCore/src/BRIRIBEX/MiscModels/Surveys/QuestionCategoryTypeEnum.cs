/*
 * Survey question categories as bit flags, so one question can combine several timing categories.
 */
using System;

namespace BRIRIBEX.MiscModels.Surveys
{
    [Flags]
    public enum QuestionCategoryTypeEnum
    {
        Undefined = 0,
        OnFlight = 1 << 0,
        PostFlight = 1 << 1,
        IfDelayed = 1 << 2,
        FirstFlightLeg = 1 << 3
    }
}
