/*
 * Declares the main menu view model and its sign-in-less variant. Attributes on MainMenuViewModel
 * name the view model types for full-profile email subscribers, email subscribers and sign-in-less
 * users.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Menus.SubscriberWithEmail;
using Dormevel.Mobile.Core.AL.ViewModels.Menus.SubscriberWithFullProfileEmail;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Resolvers;

namespace Dormevel.Mobile.Core.AL.ViewModels.Menus
{
    [SubscriberWithFullProfileEmailViewModelType(typeof(MainMenuSubscriberWithFullProfileEmailViewModel))]
    [SubscriberWithEmailViewModelType(typeof(MainMenuSubscriberWithEmailViewModel))]
    [SignInLessViewModelType(typeof(MainMenuSignInLessViewModel))]
    public class MainMenuViewModel : BaseMenuViewModel
    {
        public MainMenuViewModel(){}
    }

    public class MainMenuSignInLessViewModel : BaseMenuViewModel
    {
        public MainMenuSignInLessViewModel(){}
     }
}
