/*
 * Event message with no data; subscribers react to its type alone.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.EventMessages
{
    using BL.EventsHub;

    public class FavoriteItineraryDetailsObtained : EventMessage
    {
    }
}
