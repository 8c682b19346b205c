/*
 * Layover kinds for a sector: normal, tight connection, overnight, or airport change.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails.Layovers
{
    public enum SectorLayover
    {
        Normal,
        TightConnection,
        Overnight,
        AirportChange
    }
}
