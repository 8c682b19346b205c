/*
 * Dialog base built on the screen view model; its opening and OK-selection hooks do nothing unless
 * a subclass overrides them.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common
{
    public class BaseDialogViewModel : BaseScreenViewModel
    {
        public virtual void OnDialogOpened()
        {
        }

        public virtual void OnOkButtonSelected()
        {
        }
    }
}
