using System;

namespace Dormevel.Mobile.Droid.AL.Calendar.Utils
{
    public static partial class DateConversions
    {
        /// <summary>
        /// Example: 1970-01-01 00:00:01 UTC gives 1000. Local times are converted to UTC first.
        /// </summary>
        public static long GetDateAsAndroidMs(DateTime date)
        {
            // Android timestamps are in UTC ms
            // Also they are offset from the unix epoch
            return (long)(date.ToUniversalTime() - Reference).TotalMilliseconds;
        }
        private static readonly DateTime Reference = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    }
}
