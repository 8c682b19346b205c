/*
 * Exposes whether a leg should be highlighted and which one. SetLegHighlighted is how the caller
 * marks that highlight.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Details;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults
{
    public interface ILegHighlighter
    {
        bool ShouldHighlightLeg { get; }
        HighlightItineraryLegModel LegToHighlight { get; }

        void SetLegHighlighted();
    }
}
