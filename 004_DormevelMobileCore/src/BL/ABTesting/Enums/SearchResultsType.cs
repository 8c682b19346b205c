/*
 * PerLeg is 0 and Package is 1, so a default-initialized value means PerLeg.
 */
namespace Dormevel.Mobile.Core.BL.ABTesting.Enums
{
    public enum SearchResultsType
    {
        PerLeg = 0,
        Package = 1
    }
}
