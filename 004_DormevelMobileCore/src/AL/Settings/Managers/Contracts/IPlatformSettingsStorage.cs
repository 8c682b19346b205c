/*
 * Reads platform preferences into the given object, since ReadSettings returns nothing, or writes
 * that object out.
 */
using Dormevel.Mobile.Core.AL.Settings.Models;

namespace Dormevel.Mobile.Core.AL.Settings.Managers.Contracts
{
    public interface IPlatformSettingsStorage
    {
        void ReadSettings(IPlatformPrefernces settings);

        void WriteSettings(IPlatformPrefernces settings);
    }
}
