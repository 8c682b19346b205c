/*
 * Turns a transport type into its localized title from the app's string resources, for aircraft,
 * train and bus.
 */
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public static class OfferDetailsExtentions
    {
        public static string GetTransportTypetitle(this AircraftTransportType transportType)
        {
            switch (transportType)
            {
                case AircraftTransportType.Aircraft:
                    return AppStrings.Transport_type_Airline;
                case AircraftTransportType.Train:
                    return AppStrings.Transport_type_Train;
                case AircraftTransportType.Bus:
                    return AppStrings.Transport_type_Bus;
                // Any value not listed above gets an empty title instead of an exception, so
                // callers should expect a blank string.
                default:
                    return string.Empty;
            }
        }
    }
}
