/*
 * Returns time since boot in seconds, including deep sleep, so 1500 ms becomes 1.5.
 */
using Android.OS;
using Dormevel.Mobile.Core.Utils.Time;

namespace Dormevel.Mobile.Droid.AL.Utils
{
    public class MonotonicTimeProvider : IMonotonicTimeProvider
    {
        public double Seconds => SystemClock.ElapsedRealtime() / 1000.0;

    }
}
