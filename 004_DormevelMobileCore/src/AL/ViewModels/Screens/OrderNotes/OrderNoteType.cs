/*
 * Undefined is 0, so a default-initialized value reads as Undefined.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes
{
    public enum OrderNoteType
    {
        Undefined = 0,
        Agent = 1,
        User = 2,
        Draft = 3
    }
}
