/*
 * Event hub message carrying AppSettings. AppSettingsManager publishes it with its live settings
 * instance after a reload.
 */
using Dormevel.Mobile.Core.BL.EventsHub;

namespace Dormevel.Mobile.Core.AL.Settings.Models
{
    public class SettingsChangedMessage : EventMessage
    {
        public AppSettings AppSettings { get; }

        public SettingsChangedMessage(AppSettings appSettings)
        {
            AppSettings = appSettings;
        }
    }
}
