/*
 * Remote configuration access: an awaitable Init with an optional force flag, and typed lookups by
 * string key.
 */
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IRemoteConfigManager
    {
        Task Init(bool force = false);

        string GetString(string key);

        bool GetBool(string key);

        long GetLong(string key);

        double GetDouble(string key);
    }
}
