/*
 * Drives a connectivity indicator from network change events. Start takes the current state,
 * subscribes to changes and shows the unreachable indicator at once if the device is offline. Stop
 * unsubscribes and hides the indicator. Start is ignored while already started, so the handler is
 * subscribed at most once per Start/Stop pair.
 */
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Controls;

namespace Dormevel.Mobile.Core.AL.InternetReachability
{
    public sealed class ConnectivityTracker
    {
        bool _currentReachable;
        bool _started;

        readonly IConnectivityIndicator _indicator;
        readonly IInternetReachability _reachability;

        public ConnectivityTracker(IConnectivityIndicator indicator, IInternetReachability reachability)
        {
            _indicator = indicator;
            _reachability = reachability;
        }

        public void Start()
        {
            if (_started)
            {
                return;
            }
            
            _currentReachable = _reachability.HasInternetConnection;
            _reachability.NetworkConnectionChanged += ReachabilityNetworkConnectionChanged;
            
            if (!_currentReachable)
            {
                // Shows the unreachable indicator straight away, since no change event may arrive
                // while the device stays offline.
                ReachabilityNetworkConnectionChanged(false);
            }

            _started = true;
        }

        public void Stop()
        {
            _reachability.NetworkConnectionChanged -= ReachabilityNetworkConnectionChanged;
            _indicator.Hide();
            _started = false;
        }

        void ReachabilityNetworkConnectionChanged(bool reachable)
        {
            // Only repeated reachable events are dropped; each unreachable event re-shows the
            // indicator, and a change from unreachable to reachable shows the reachable state.
            if (_currentReachable == reachable && reachable)
            {
                return;
            }

            _currentReachable = reachable;
            ConnectivityIndicatorViewModel vm = reachable ? ConnectivityIndicatorViewModel.Reachable() : ConnectivityIndicatorViewModel.Unreachable();
            _indicator.Show(vm);
        }
    }
}
