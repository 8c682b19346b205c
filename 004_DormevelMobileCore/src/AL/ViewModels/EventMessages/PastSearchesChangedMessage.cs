/*
 * Event message with no data; receiving it is the signal.
 */
using Dormevel.Mobile.Core.BL.EventsHub;

namespace Dormevel.Mobile.Core.AL.ViewModels.EventMessages
{
    public class PastSearchesChangedMessage : EventMessage
    {
    }
}
