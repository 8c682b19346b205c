/*
 * Event message with no data; subscribers react to its type alone.
 */
using Dormevel.Mobile.Core.BL.EventsHub;

namespace Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchFlights
{
    public class SuggestionsObtainedEventMessage : EventMessage
    {
    }
}
