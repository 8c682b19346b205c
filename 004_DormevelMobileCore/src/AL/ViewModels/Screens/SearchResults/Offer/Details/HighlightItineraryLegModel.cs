/*
 * Row range of one itinerary leg in a flattened detail list, as filled by
 * CalculateItemsToHighlight.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Details
{
    public class HighlightItineraryLegModel
    {
        public int StartIndex { get; set; }

        public int Length { get; set; }

        public int LegIndex { get; set; }
    }
}
