/*
 * Clears the stack to the root and then opens the restore-password email screen. Any exception
 * from either step is logged instead of escaping the async void method.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Auth;
using System;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns.Login
{
   public class ResetPasswordNavigation : BasePattern
    {
        public override async void ExecutePattern()
        {
            try
            {
                await NavService.BackToRoot();
                await NavService.NavigateTo(new SingleScreen(typeof(RestorePasswordEmailScreenViewModel)));
            }
            catch (Exception ex)
            {
                Logger.Error(nameof(ResetPasswordNavigation), ex.Message, ex);
            }
        }
    }
}
