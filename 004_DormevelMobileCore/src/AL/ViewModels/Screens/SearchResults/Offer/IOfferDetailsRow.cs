/*
 * Tags each offer details row with an OfferDetailsRowType, so consumers can branch on the kind of
 * row.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer
{
    public interface IOfferDetailsRow
    {
        OfferDetailsRowType RowType { get; }
    }
}
