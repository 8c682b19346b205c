/*
 * Reports current internet connectivity and probes a host within a timeout. It raises events when
 * connectivity changes, either as a bool or as a NetworkStatus.
 */
using System;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.InternetReachability.Enums;

namespace Dormevel.Mobile.Core.AL.InternetReachability.Contracts
{
    /// <summary>
    /// Methods in interface
    /// </summary>
    public interface IInternetReachability
    {
        bool HasInternetConnection { get; }

        Task<bool> IsHostReachable(string host, TimeSpan timeout);

        event Action<bool> NetworkConnectionChanged;

        event Action<NetworkStatus> NetworkConnectionStatusChanged;
    }
}
