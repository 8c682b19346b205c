/*
 * Platform-side remote configuration: fetching with a force flag, reading an instance id token,
 * setting defaults from an object-keyed dictionary, and the same four typed getters that
 * IRemoteConfigManager declares.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IRemoteConfigPlatform
    {
        Task FetchAsync(Boolean force);

        Task<string> GetInstanceIdToken();

        Task SetDefaults(Dictionary<object, object> defaults);

        string GetString(string key);

        bool GetBool(string key);

        long GetLong(string key);

        double GetDouble(string key);
    }
}
