/*
 * How the network is reached; NotReachable is zero, the default.
 */
namespace Dormevel.Mobile.Core.AL.InternetReachability.Enums
{
    public enum NetworkStatus
    {
        NotReachable = 0,

        ReachableViaCarrierDataNetwork = 1,

        ReachableViaWiFiNetwork = 2
    }
}
