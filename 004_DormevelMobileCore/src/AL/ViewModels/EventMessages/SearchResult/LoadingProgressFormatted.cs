/*
 * Event message with no data; subscribers act on its type.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchResult
{
    using BL.EventsHub;

    public class LoadingProgressFormatted : EventMessage
    {
    }
}
