/*
 * Recommendation labels. GoodChoice is 3, which numerically equals BestPrice | BestMatch.
 */
using System;

namespace BRIRIBEX.Web.Models.Deals
{
    [Flags]
    public enum RecommendationType
    {
        UNKNOWN = 0,

        BestPrice = 1,

        BestMatch = 2,

        GoodChoice = 3,

        HighQuality = 4
    }
}
