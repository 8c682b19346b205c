/*
 * Navigation point carrying an existing dialog view model instance. Its ViewModelType is taken
 * from the instance's runtime type, or left null when the instance is null.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints
{
    public class DialogNavigationPoint : BaseNavigationPoint
    {
        private BaseDialogViewModel _viewModelInstance;

        public BaseDialogViewModel ViewModelInstance => _viewModelInstance;

        public DialogNavigationPoint(BaseDialogViewModel viewModelInstance) : base(viewModelInstance?.GetType())
        {
            _viewModelInstance = viewModelInstance;
        }
    }
}
