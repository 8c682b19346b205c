/*
 * Warning alert styling: the icon and header text share one color over a white header, and all
 * three are virtual so subclasses can restyle them.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Contracts;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common
{
    public class WarningAlertViewModel : RegularTextAlertViewModel, IColouredHeader, IHeaderIcon
    {
        public virtual string IconColor => "#FA6C7D";
        public virtual string HeaderBackgroundColor => GlobalConstants.Color.White;
        public virtual string HeaderForegroundColor => "#FA6C7D";
    }
}
