/*
 * Selection state of an alternative dates item. Undefined is the zero default.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.AlternativeDates
{
    public enum SelectionKind
    {
        Undefined,
        Normal,
        SingleSelection,
        Disabled
    }
}
