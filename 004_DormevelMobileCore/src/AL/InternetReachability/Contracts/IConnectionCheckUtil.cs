/*
 * Checks device connectivity synchronously and API reachability asynchronously. Variants add an
 * alarm, a loader that defaults to none, or an exception carrying the given message.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.Utils.Dialogs;

namespace Dormevel.Mobile.Core.AL.InternetReachability.Contracts
{
    public interface IConnectionCheckUtil
    {
        bool CheckIsDeviceConnectedWithAlarm();

        bool CheckIsDeviceConnected();

        Task<bool> CheckIsApiReachable(LoaderOption loaderOption = LoaderOption.WithoutLoader);

        Task<bool> CheckIsApiReachableWithAlarm(LoaderOption loaderOption = LoaderOption.WithoutLoader);

        Task CheckIsApiReachableWithException(string exceptionMessage);
    }
}
