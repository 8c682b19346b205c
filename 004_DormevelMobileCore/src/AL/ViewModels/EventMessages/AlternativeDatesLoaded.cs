/*
 * Event message carrying an alternative dates search result, set once in the constructor and
 * read-only afterwards.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.AL.ViewModels.EventMessages
{
    public sealed class AlternativeDatesLoaded : EventMessage
    {
        public AirItinerarySearchResultNativeApiModel Result { get; }

        public AlternativeDatesLoaded(AirItinerarySearchResultNativeApiModel result)
        {
            Result = result;
        }
    }
}
