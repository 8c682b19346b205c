/*
 * Reads the app settings and stores updates, returning an AppSettings object after the update.
 */
using Dormevel.Mobile.Core.AL.Settings.Models;

namespace Dormevel.Mobile.Core.AL.Settings.Managers.Contracts
{
    public interface IAppSettingsManager
    {
        AppSettings GetSettings();

        AppSettings UpdateSettings(AppSettings appSettings);
    }
}
