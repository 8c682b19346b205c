/*
 * Goes back to the root and then opens the settings screen. Exceptions from either step are logged
 * under the class name and not passed on.
 */
using System;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns.Login
{
    public class SettingsNavigation : BasePattern
    {
        public override async void ExecutePattern()
        {
            try
            {
                await NavService.BackToRoot();
                await NavService.NavigateTo(new SingleScreen(typeof(SettingsScreenViewModel)));
            }
            catch (Exception ex)
            {
                Logger.Error(nameof(SettingsNavigation), ex.Message, ex);
            }
        }
    }
}
