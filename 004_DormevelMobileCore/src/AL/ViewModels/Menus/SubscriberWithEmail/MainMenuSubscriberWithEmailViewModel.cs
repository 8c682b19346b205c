/*
 * Empty menu view model, named on MainMenuViewModel through SubscriberWithEmailViewModelType.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Menus.SubscriberWithEmail
{
    public class MainMenuSubscriberWithEmailViewModel : BaseMenuViewModel
    {
        public MainMenuSubscriberWithEmailViewModel(){}
     }
}
