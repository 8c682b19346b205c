/*
 * Starts and stops broadcast receiving for internet reachability on Android.
 */
using Android.Net;

namespace Dormevel.Mobile.Droid.AL.Reachability.Contracts
{
	public interface IInternetReachabilityDroid
	{		
		void StartBroadcastReceiving();

		void StopBroadcastReceiving();
	}
}
