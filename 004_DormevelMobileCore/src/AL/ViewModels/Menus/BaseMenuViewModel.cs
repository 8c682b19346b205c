/*
 * Empty abstract base for the menu view models; its protected constructor allows construction only
 * through subclasses.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Menus
{
    public abstract class BaseMenuViewModel
    {
        protected BaseMenuViewModel()
        {
        }
    }
}
