/*
 * Checks asynchronously for an app update; the task returns no value.
 */
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.AL.Device.Contracts
{
    public interface IAppVersionChecker
    {
        Task CheckForUpdate();
    }
}
