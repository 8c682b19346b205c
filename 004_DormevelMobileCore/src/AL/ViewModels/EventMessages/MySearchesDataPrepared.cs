/*
 * Event message with no data; subscribers act on its type.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.EventMessages
{
    using Core.BL.EventsHub;


    public class MySearchesDataPrepared : EventMessage
    {
    }
}
