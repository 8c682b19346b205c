/*
 * Event message without fields; receiving it is the signal.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.EventMessages
{
    using BL.EventsHub;

    public class SearchTabDataPrepared : EventMessage
    {
    }
}
