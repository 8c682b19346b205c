using System;

namespace Dormevel.Mobile.Droid.AL.Calendar.Utils
{
    public static partial class DateConversions
    {
        /// <summary>
        /// Inverse of GetDateAsAndroidMs: 1000 gives 1970-01-01 00:00:01 UTC. The result is UTC.
        /// </summary>
        public static DateTime GetDateFromAndroidMs(long ms)
        {
            return Reference.AddMilliseconds(ms);
        }
    }
}
