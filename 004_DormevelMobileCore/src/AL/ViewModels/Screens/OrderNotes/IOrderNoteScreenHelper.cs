/*
 * Starts a save-as dialog for a single note attachment view model.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes
{
    public interface IOrderNoteScreenHelper
    {
        void StartSaveAsDialog(NoteAttachmentViewModel model);
    }
}
