/*
 * Carries the itinerary signature, search signature and itinerary type handed to the favorite
 * itinerary details screen when navigating to it.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FavoriteItineraryDetails
{
    public class FavoriteItineraryDetailsNavigationParameter
    {
        public string ItinerarySignature { get; set; }

        public string SearchSignature { get; set; }

        public AirItineraryTypeNativeApiResponse ItineraryType { get; set; }
    }
}
