/*
 * Maps a results type to its analytics value: PerLeg gives the per-leg constant, and every other
 * value, unlisted ones included, falls back to the package constant.
 */
namespace Dormevel.Mobile.Core.BL.ABTesting.Enums
{
    public static class SearchResultsTypeExtensions
    {
        public static string GetAnalyticsResultsType(this SearchResultsType resultsType)
        {
            switch (resultsType)
            {
                case SearchResultsType.PerLeg:
                    return GlobalConstants.AnalyticsEvents.FullResultsTypePerleg;

                default:
                    return GlobalConstants.AnalyticsEvents.FullResultsTypePackage;
            }
        }
    }
}
