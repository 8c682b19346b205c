/*
 * Plain text alert that holds a header, body text and the dialog options that factories fill in.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.Utils.Dialogs;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common
{
    public class RegularTextAlertViewModel : BaseDialogViewModel
    {
        public string HeaderTitle;
        public string BodyDescription;
        public List<DialogOption> Options;
    }
}
