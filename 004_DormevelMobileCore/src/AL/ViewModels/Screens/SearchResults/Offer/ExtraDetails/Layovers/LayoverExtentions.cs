/*
 * Maps a layover kind to the value sent in analytics. A normal layover gives the common None
 * value; tight connection, overnight and airport change give the name of the matching
 * negative-factor enum member; any other value gives an empty string.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails.Layovers
{
    public static class LayoverExtentions
    {
        public static string GetAnalyiticsCode(this SectorLayover layoverType)
        {
            switch (layoverType)
            {
                case SectorLayover.Normal:
                    return GlobalConstants.AnalyticsCommonValues.None;
                case SectorLayover.TightConnection:
                    return GlobalConstants.AnalyticsEvents.OfferDetails.LayoversNegativeFactors.tightconnection.ToString();
                case SectorLayover.Overnight:
                    return GlobalConstants.AnalyticsEvents.OfferDetails.LayoversNegativeFactors.overnight.ToString();
                case SectorLayover.AirportChange:
                    return GlobalConstants.AnalyticsEvents.OfferDetails.LayoversNegativeFactors.airportchange.ToString();
                default:
                    return string.Empty;
            }
        }
    }
}
