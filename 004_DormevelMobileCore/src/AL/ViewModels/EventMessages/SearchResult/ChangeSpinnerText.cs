/*
 * Event message without payload; only its type carries the meaning.
 */
using Dormevel.Mobile.Core.BL.EventsHub;

namespace Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchResult
{
    public class ChangeSpinnerText : EventMessage
    {
    }
}
