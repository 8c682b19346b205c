/*
 * A range given by start index and length; the subclass adds the index of the leg it belongs to.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Details
{
    public class HighlightedLegModel
    {
        public int StartIndex;
        public int Length;
    }

    public sealed class HighlightItineraryLegModel : HighlightedLegModel
    {
        public int LegIndex;
    }
}
