/*
 * Tracks reachability with one ConnectivityManager network callback per transport (cellular, Wi-Fi
 * and Ethernet) and folds their flags into a single NetworkStatus. StartBroadcastReceiving
 * registers the three NetworkStatusListener callbacks and subscribes to their Changed events. Each
 * change recomputes the status, and SetAndRaiseEvents raises both public events only when the
 * cached status actually changes. RequestCurrentStatus reads all current networks at once, because
 * the cache starts as NotReachable. HasInternetConnection and IsHostReachable read the cached
 * status rather than asking the system.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Net;
using Android.Net.Wifi;
using Android.OS;
using Android.Util;
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using Dormevel.Mobile.Core.AL.InternetReachability.Enums;
using Dormevel.Mobile.Droid.AL.Reachability.Contracts;
using Java.Net;
using HttpClient = System.Net.Http.HttpClient;

namespace Dormevel.Mobile.Droid.AL.Reachability
{
    public class InternetReachabilityDroid : IInternetReachability, IInternetReachabilityDroid
    {
        public event Action<bool> NetworkConnectionChanged;
        public event Action<NetworkStatus> NetworkConnectionStatusChanged;

        private bool _subscribed;
        /// <summary>
        /// The constructor fixes the order, and the three accessors below rely on it: index 0 is
        /// cellular, 1 is Wi-Fi and 2 is Ethernet.
        /// </summary>
        private readonly NetworkStatusListener[] _listeners;

        private NetworkStatusListener CellularListener => _listeners[0];
        private NetworkStatusListener WiFiListener => _listeners[1];
        private NetworkStatusListener EthernetListener => _listeners[2];

        /// <summary>
        /// Holds the status last published. It stays NotReachable until a listener or
        /// RequestCurrentStatus reports otherwise.
        /// </summary>
        private NetworkStatus _networkStatus;

        public InternetReachabilityDroid()
        {
            _networkStatus = NetworkStatus.NotReachable;
            _listeners = new[]
            {
                new NetworkStatusListener(TransportType.Cellular),
                new NetworkStatusListener(TransportType.Wifi),
                new NetworkStatusListener(TransportType.Ethernet),
            };
        }

        public void RequestCurrentStatus()
        {
            var manager = GetConnectivityManager();
            // Select is lazy, so ConnectivityManager is queried again each time one of the Any
            // calls below enumerates it. GetAllNetworks covers every network, not only the default
            // one.
            var networkCapabilitiesEnumerable = manager.GetAllNetworks().Select(n => manager.GetNetworkCapabilities(n));
            if (networkCapabilitiesEnumerable == null) return;

            NetworkStatus newStatus = NetworkStatus.NotReachable;
            // Ethernet is reported as ReachableViaWiFiNetwork, as in ListenerChangedState. For
            // example, a device with both Wi-Fi and cellular up yields ReachableViaWiFiNetwork.
            if (networkCapabilitiesEnumerable.Any(c => c.HasTransport(TransportType.Wifi) || c.HasTransport(TransportType.Ethernet)))
            {
                newStatus = NetworkStatus.ReachableViaWiFiNetwork;
            }
            else if (networkCapabilitiesEnumerable.Any(c => c.HasTransport(TransportType.Cellular)))
            {
                newStatus = NetworkStatus.ReachableViaCarrierDataNetwork;
            }

            SetAndRaiseEvents(newStatus);
        }

        public void StartBroadcastReceiving()
        {
            // The guard keeps the same callbacks from being registered twice and
            // ListenerChangedState from being subscribed twice.
            if (_subscribed) return;

            var manager = GetConnectivityManager();
            foreach (var listenet in _listeners)
            {
                // Each registration first clears that listener's set of known networks.
                listenet.StartBroadcastReceiving(manager);
                listenet.Changed += ListenerChangedState;
            }

            _subscribed = true;
        }

        public void StopBroadcastReceiving()
        {
            // Stopping leaves _networkStatus untouched, so HasInternetConnection keeps reporting
            // the last known status.
            if (!_subscribed) return;

            var manager = GetConnectivityManager();
            foreach (var listenet in _listeners)
            {
                listenet.StopBroadcastReceiving(manager);
                listenet.Changed -= ListenerChangedState;
            }

            _subscribed = false;
        }

        /// <summary>
        /// Reads the cached status, so it stays false until a callback or RequestCurrentStatus
        /// reports a network.
        /// </summary>
        public bool HasInternetConnection => _networkStatus != NetworkStatus.NotReachable;

        /// <summary>
        /// Makes the same HTTP check as InternetReachability.IsHostReachable, but gates it on the
        /// cached status instead of querying the system.
        /// </summary>
        public Task<bool> IsHostReachable(string host, TimeSpan timeout)
        {
            return Task.Run(() =>
            {
                if (HasInternetConnection)
                {
                    try
                    {
                        using (var url = new URL(host))
                        {
                            var connection = (HttpURLConnection)url.OpenConnection();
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

        /// <summary>
        /// Both arguments are ignored. The status is rebuilt from all three listeners, so losing
        /// one transport falls back to another; for example, losing Wi-Fi while cellular is still
        /// up gives ReachableViaCarrierDataNetwork.
        /// </summary>
        private void ListenerChangedState(object sender, bool reachable)
        {
            NetworkStatus? currentStatus = null;

            if (WiFiListener.Reachable || EthernetListener.Reachable)
            {
                currentStatus = NetworkStatus.ReachableViaWiFiNetwork;
            }
            else if (CellularListener.Reachable)
            {
                currentStatus = NetworkStatus.ReachableViaCarrierDataNetwork;
            }

            SetAndRaiseEvents(currentStatus ?? NetworkStatus.NotReachable);
        }

        /// <summary>
        /// Repeated statuses are dropped, so subscribers see each transition once. For example, a
        /// switch from Wi-Fi to Ethernet keeps ReachableViaWiFiNetwork and raises nothing.
        /// </summary>
        private void SetAndRaiseEvents(NetworkStatus newStatus)
        {
            if (newStatus == _networkStatus) return;

            _networkStatus = newStatus;
            NetworkConnectionChanged?.Invoke(HasInternetConnection);
            NetworkConnectionStatusChanged?.Invoke(_networkStatus);
        }

        private static ConnectivityManager GetConnectivityManager()
        {
            // ReSharper disable once PossibleNullReferenceException
            return (ConnectivityManager)Application.Context.GetSystemService("connectivity");
        }
    }

    /// <summary>
    /// An Android network callback limited to one transport type. It tracks which networks of that
    /// type are available and raises Changed when its single reachable flag flips.
    /// </summary>
    internal sealed class NetworkStatusListener : ConnectivityManager.NetworkCallback
    {
        public event EventHandler<bool> Changed;
        public TransportType TransportType { get; }

        private NetworkRequest _networkRequest;

        /// <summary>
        /// Several networks of one transport can be up at once; the flag goes false only when this
        /// set empties.
        /// </summary>
        private readonly HashSet<Network> _availableNetworks = new HashSet<Network>();

        private bool _reachable;

        public bool Reachable
        {
            get => _reachable;
            private set
            {
                // Changed is raised only on a real flip, never for a repeated value.
                if (_reachable == value) return;

                _reachable = value;
                Changed?.Invoke(this, value);
            }
        }

        public NetworkStatusListener(TransportType transportType)
        {
            // The request is built once and reused for every registration with
            // ConnectivityManager.
            _networkRequest = new NetworkRequest.Builder().AddTransportType(transportType).Build();
            TransportType = transportType;
        }

        public void StartBroadcastReceiving(ConnectivityManager manager)
        {
            // Clearing the set stops networks from an earlier registration from keeping the count
            // above zero. Reachable itself is not reset here.
            _availableNetworks.Clear();
            manager.RegisterNetworkCallback(_networkRequest, this);
        }

        public void StopBroadcastReceiving(ConnectivityManager manager)
        {
            manager.UnregisterNetworkCallback(this);
        }

        public override void OnAvailable(Network network)
        {
            base.OnAvailable(network);
            // The HashSet ignores duplicates, so a repeated OnAvailable for the same network
            // leaves the count unchanged.
            _availableNetworks.Add(network);
            Reachable = true;
        }

        public override void OnLost(Network network)
        {
            base.OnLost(network);
            // The flag drops only when no network of this type is still up.
            _availableNetworks.Remove(network);
            Reachable = _availableNetworks.Count > 0;
        }

        public override void OnUnavailable()
        {
            base.OnUnavailable();
            // Marks this transport unreachable regardless of the tracked networks.
            Reachable = false;
        }

    }
}
