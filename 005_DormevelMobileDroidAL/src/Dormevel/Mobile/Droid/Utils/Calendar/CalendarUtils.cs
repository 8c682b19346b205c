using Android.Content;
using System;

namespace Dormevel.Mobile.Droid.Utils.Calendar
{
    /// <summary>
    /// Calendar utils methods
    /// </summary>
    public static class CalendarUtils
    {
        /// <summary>
        /// Add amount of time to date (java object date)
        /// </summary>
        /// <param name="date"></param>
        /// <param name="field"></param>
        /// <param name="amount"></param>
        /// <returns></returns>
        public static Java.Util.Date Add(this Java.Util.Date date, Java.Util.CalendarField field, int amount)
        {
            // Calendar.Instance returns a new calendar in the default time zone and locale, so the
            // passed date is never mutated.
            Java.Util.Calendar instance = Java.Util.Calendar.Instance;
            instance.Time = date;
            // Calendar.Add rolls over larger fields, so adding 1 day to 31 January gives 1
            // February.
            instance.Add(field, amount);
            return instance.Time;
        }

        /// <summary>
        /// Add days (java object date)
        /// </summary>
        /// <param name="date"></param>
        /// <param name="amount"></param>
        /// <returns></returns>
        public static Java.Util.Date AddDays(this Java.Util.Date date, int amount)
        {
            // CalendarField.Date is the day of month, so amount is counted in whole days and may
            // be negative.
            return date.Add(Java.Util.CalendarField.Date, amount);
        }

        /// <summary>
        /// Get Java date from datetime object
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static Java.Util.Date GetJavaDate(this DateTime dateTime)
        {
            return dateTime.GetCalendar().Time;
        }

        /// <summary>
        /// Get Java calendar from datetime object
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static Java.Util.Calendar GetCalendar(this DateTime dateTime)
        {
            // Java months are zero-based, so DateTime month 3 (March) becomes 2. Milliseconds are
            // dropped and the fields are read in the device time zone whatever the DateTime Kind
            // is.
            return new Java.Util.GregorianCalendar(dateTime.Year, dateTime.Month - 1, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second);
        }

        /// <summary>
        /// Get dotnet DateTime from java Date object
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static DateTime GetDotNetDate(this Java.Util.Date dateTime)
        {
            // The fields are read in the default time zone, so the returned DateTime has Kind
            // Unspecified and no milliseconds.
            Java.Util.Calendar calendar = Java.Util.Calendar.Instance;
            calendar.Time = dateTime;

            // Java months start at 0, so a Calendar month of 0 becomes January, month 1.
            return new DateTime(calendar.Get(Java.Util.CalendarField.Year), calendar.Get(Java.Util.CalendarField.Month) + 1, calendar.Get(Java.Util.CalendarField.Date),
                calendar.Get(Java.Util.CalendarField.HourOfDay), calendar.Get(Java.Util.CalendarField.Minute), calendar.Get(Java.Util.CalendarField.Second));
        }

        /// <summary>
        /// Get date caption from localized texts
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static string[] GetWeekdayTitleLabels(Context context)
        {
            // The order starts at Sunday so that index 0 matches Calendar.SUNDAY minus one.
            // Callers index this array by that offset.
            return new string[] {
                context.Resources.GetString(Resource.String.Title_Sunday),
                context.Resources.GetString(Resource.String.Title_Monday),
                context.Resources.GetString(Resource.String.Title_Tuesday),
                context.Resources.GetString(Resource.String.Title_Wednesday),
                context.Resources.GetString(Resource.String.Title_Thursday),
                context.Resources.GetString(Resource.String.Title_Friday),
                context.Resources.GetString(Resource.String.Title_Saturday)
            };
        }
    }
}
