/*
 * Highlighting input: a nullable leg index to highlight and the list of selected leg ids.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults
{
    public interface ILegHighlighterParams
    {
        int? LegToHighlight { get; }
        List<string> SelectedLegIds { get; }
    }
}
