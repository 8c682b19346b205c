/*
 * Classifies an alternative dates price as the minimum, the maximum, or in between.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.AlternativeDates
{
    public enum PriceKind
    {
        Min,
        Max,
        Intermediate
    }
}
