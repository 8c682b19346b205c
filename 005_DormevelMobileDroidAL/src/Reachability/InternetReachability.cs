/*
 * Tracks whether the device has a connected network by listening to the legacy connectivity
 * broadcast. StartBroadcastReceiving registers this instance with the application context for that
 * one action. Each broadcast re-reads the active network and raises both events: a plain online
 * flag and a NetworkStatus. HasInternetConnection and GetInternetConnectionStatus query
 * ConnectivityManager on every call and keep no state. IsHostReachable also makes an HTTP request
 * on a background task.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Net;
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using Dormevel.Mobile.Core.AL.InternetReachability.Enums;
using Dormevel.Mobile.Droid.AL.Reachability.Contracts;
using HttpClient = System.Net.Http.HttpClient;

namespace Dormevel.Mobile.Droid.AL.Reachability
{
    /// <summary>
    /// The attribute declares the class as an exported receiver in the manifest, in addition to the
    /// runtime registration in StartBroadcastReceiving.
    /// </summary>
    [BroadcastReceiver(Enabled = true, Exported = true)]
    public class InternetReachability : BroadcastReceiver, IInternetReachability, IInternetReachabilityDroid
    {
        public event Action<bool> NetworkConnectionChanged;
        public event Action<NetworkStatus> NetworkConnectionStatusChanged;

        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action != ConnectivityManager.ConnectivityAction) return;

            // Both events are raised for every connectivity broadcast, even when the online state
            // has not changed since the last one.
            NetworkConnectionChanged?.Invoke(HasInternetConnection);
            NetworkConnectionStatusChanged?.Invoke(GetInternetConnectionStatus());
        }

        public void StartBroadcastReceiving()
        {
            Application.Context.RegisterReceiver(this, new IntentFilter(ConnectivityManager.ConnectivityAction));
        }

        /// <summary>
        /// Call only after StartBroadcastReceiving; Android throws IllegalArgumentException when
        /// asked to unregister a receiver that is not registered.
        /// </summary>
        public void StopBroadcastReceiving()
        {
            Application.Context.UnregisterReceiver(this);
        }

        public bool HasInternetConnection
        {
            get
            {
                var connectivityManager = GetConnectivityManager();
                var activeConnection = connectivityManager.ActiveNetworkInfo;
                // The device counts as online only when an active network exists and reports
                // itself connected; no active network means offline.
                var isOnline = (activeConnection != null) && (activeConnection.IsConnected);

                return isOnline;
            }
        }

        /// <summary>
        /// Returns false without any request when there is no connected active network. The host
        /// must be a full URL with a scheme, or the URL constructor throws and the catch returns
        /// false. Only status 200 counts as reachable, so a 204 or 301 answer also gives false.
        /// </summary>
        public Task<bool> IsHostReachable(string host, TimeSpan timeout)
        {
            return Task.Run(() =>
            {
                var connectivityManager = (ConnectivityManager)Application.Context.GetSystemService("connectivity");
                if (connectivityManager?.ActiveNetworkInfo?.IsConnected ?? false)
                {
                    try
                    {
                        using (var url = new Java.Net.URL(host))
                        {
                            var connection = (Java.Net.HttpURLConnection)url.OpenConnection();
                            // For example, a timeout of 2.5 seconds becomes 2500 ms; the cast
                            // drops any fraction of a millisecond.
                            connection.ConnectTimeout = (int) timeout.TotalMilliseconds;
                            connection.Connect();
                            var result = connection.ResponseCode == 200;
                            connection.Disconnect();
                            return result;
                        }
                    }
                    catch
                    {
                        return false;
                    }
                }

                return false;
            });
        }

        private static ConnectivityManager GetConnectivityManager()
        {
            // ReSharper disable once PossibleNullReferenceException
            return (ConnectivityManager)Application.Context.GetSystemService("connectivity");
        }

        private static NetworkStatus GetInternetConnectionStatus()
        {
            var connectivityManager = GetConnectivityManager();
            var activeConnection = connectivityManager.ActiveNetworkInfo;
            var isOnline = (activeConnection != null) && (activeConnection.IsConnected);

            if (!isOnline) return NetworkStatus.NotReachable;
            
            // Wi-Fi maps to ReachableViaWiFiNetwork and every other connected type to
            // ReachableViaCarrierDataNetwork; InternetReachabilityDroid uses the same Wi-Fi mapping.
            return activeConnection.Type == ConnectivityType.Wifi ? NetworkStatus.ReachableViaWiFiNetwork : NetworkStatus.ReachableViaCarrierDataNetwork;
        }
    }
}
