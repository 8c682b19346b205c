/*
 * Kinds of offer detail rows, from change-leg, leg and sector rows to expandable and collapsed
 * variants.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer
{
    public enum OfferDetailsRowType
    {
        ChangeLeg,
        Leg,
        Sector,
        ExpandableFlight,
        CollapsedLeg
    }
}
