/*
 * Empty menu view model, named on MainMenuViewModel through
 * SubscriberWithFullProfileEmailViewModelType.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Menus.SubscriberWithFullProfileEmail
{
    public class MainMenuSubscriberWithFullProfileEmailViewModel : BaseMenuViewModel
    {
        public MainMenuSubscriberWithFullProfileEmailViewModel(){}
     }
}
