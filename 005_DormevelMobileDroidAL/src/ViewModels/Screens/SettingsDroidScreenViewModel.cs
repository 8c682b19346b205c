/*
 * An Android subclass of SettingsScreenViewModel that adds no behavior of its own. Its constructor
 * forwards the app settings, currency rates and authentication managers to the base.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;

namespace Dormevel.Mobile.Droid.AL.ViewModels.Screens
{
    public sealed class SettingsDroidScreenViewModel : SettingsScreenViewModel
    {
        public SettingsDroidScreenViewModel(IAppSettingsManager appSettingsManager, ICurrencyRatesManager currencyRatesManager, IAuthenticationManager authManager) : base(appSettingsManager, currencyRatesManager, authManager)
        {
        }
    }
}
