/*
 * Data-less event message. Its internal constructor keeps creation inside the assembly, although
 * the type is public.
 */
using Dormevel.Mobile.Core.BL.EventsHub;

namespace Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchFlights
{
    public sealed class RestartSearchMessage : EventMessage
    {
        internal RestartSearchMessage()
        {
        }
    }
}
