/*
 * An offer details section that can be expanded, exposing its rows and a row count.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer
{
    public interface IExpandableSection
    {
        bool Expanded { get; }

        int RowCount { get; }
        IOfferDetailsRow[] Rows { get; }
    }
}
