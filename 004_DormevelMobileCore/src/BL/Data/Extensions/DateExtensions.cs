/*
 * Formats dates, times and durations for display. The order of day and month, and the use of a 12-
 * or 24-hour clock, depend on the IsMetricMeasurement setting. Services come from the IoC
 * container the first time they are needed and are then cached in static fields. Settings are read
 * again on every call, so a change to the setting applies at once. All DateTime.ToString calls use
 * the current culture.
 */
using System;
using System.Globalization;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.AL.Settings.Models;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Time;

namespace Dormevel.Mobile.Core.BL.Data.Extensions
{
    public static class DateExtensions
    {
        /// <summary>
        /// Null until first use. The properties below fill these fields.
        /// </summary>
        private static IServerDateTime _serverDateTime;
        private static IAppSettingsManager _settingsManager;

        /// <summary>
        /// Resolved on first access, so the container must be set up before any relative-time call.
        /// </summary>
        private static IServerDateTime ServerDateTime => _serverDateTime ?? (_serverDateTime = App.IoCContainer.Resolve<IServerDateTime>());

        private static IAppSettingsManager SettingsManager => _settingsManager ?? (_settingsManager = App.IoCContainer.Resolve<IAppSettingsManager>());

        /// <summary>
        /// Not cached: each formatting call asks the manager for the settings again.
        /// </summary>
        private static AppSettings CurrentSettings => SettingsManager.GetSettings();

        /// <summary>
        /// For example, a Tuesday, the fifth of March, gives "Tue, Mar 5" when the setting is off
        /// and "Tue, 5 Mar" when it is on, with names from the current culture.
        /// </summary>
        public static string LocalizedDate(this DateTime date)
        {
            if (!CurrentSettings.IsMetricMeasurement)
            {
                return ToAmerican(date);
            }

            return ToEuropean(date);
        }

        public static string LocalizedDateTime(this DateTime date)
        {
            if (!CurrentSettings.IsMetricMeasurement)
            {
                return ToAmericanShort(date);
            }

            return ToEuropeanShort(date);
        }

        /// <summary>
        /// useTimePeriod matters only for the 12-hour branch. Leaving out AM/PM there also switches
        /// to two-digit hours, such as "09:05".
        /// </summary>
        public static string LocalizedTime(this DateTime date, bool useTimePeriod = true)
        {
            if (!CurrentSettings.IsMetricMeasurement)
            {
                if (!useTimePeriod)
                {
                    return ToAmericanTimeWithoutTimePeriod(date);
                }

                return ToAmericanTime(date);
            }

            return ToEuropeanTime(date);
        }

        /// <summary>
        /// Returns the AM/PM designator on its own. In 24-hour mode it returns nothing, so callers
        /// can always show it next to LocalizedTime(date, false).
        /// </summary>
        public static string GetTimePeriodBySettings(this DateTime date)
        {
            if (!CurrentSettings.IsMetricMeasurement)
            {
                return date.ToString("tt");
            }

            return string.Empty;
        }

        /// <summary>
        /// With useDayLiteral the result also includes the abbreviated weekday.
        /// </summary>
        public static string FormattedDate(this DateTime dt, bool useDayLiteral = false)
        {
            if (useDayLiteral)
            {
                return LocalizedDate(dt);
            }

            string pattern = CurrentSettings.IsMetricMeasurement ? "d MMM" : "MMM d";
            return dt.ToString(pattern);
        }

        public static string FormattedDateAllowingYear(this DateTime dt)
        {
            string pattern = CurrentSettings.IsMetricMeasurement ? "d MMM" : "MMM d";
            // The year is added only when it differs from the current UTC year. For example, a
            // date in another year becomes "5 Mar, yyyy" with that year.
            if (SystemTime.UtcNow.Year != dt.Year)
            {
                pattern += ", yyyy";
            }

            return dt.ToString(pattern);
        }

        public static string FormattedDateAllowingShortYear(this DateTime dt)
        {
            string pattern = CurrentSettings.IsMetricMeasurement ? "d MMM" : "MMM d";
            if (SystemTime.UtcNow.Year != dt.Year)
            {
                // The custom "y" specifier writes the year without its century and with no leading
                // zero.
                pattern += ", y";
            }

            return dt.ToString(pattern);
        }

        public static string FormattedDateFull(this DateTime dt)
        {
            string pattern = CurrentSettings.IsMetricMeasurement ? "d MMM yyyy" : "MMM d, yyyy";
            return dt.ToString(pattern);
        }

        /// <summary>
        /// Replaces the lazily resolved manager, so settings can be supplied without the container.
        /// </summary>
        internal static void SetAppSettingsManager(IAppSettingsManager manager)
        {
            _settingsManager = manager;
        }

        private static string ToAmerican(this DateTime date)
        {
            return date.ToString("ddd, MMM d");
        }

        private static string ToEuropean(this DateTime date)
        {
            return date.ToString("ddd, d MMM");
        }

        private static string ToAmericanShort(this DateTime date)
        {
            return date.ToString("MMM d, h:mm tt");
        }

        private static string ToEuropeanShort(this DateTime date)
        {
            return date.ToString("d MMM, HH:mm");
        }

        private static string ToAmericanTimeWithoutTimePeriod(this DateTime date)
        {
            // "hh" pads the 12-hour value to two digits, unlike the "h" used in ToAmericanTime.
            return date.ToString("hh:mm");
        }

        private static string ToAmericanTime(this DateTime date)
        {
            return date.ToString("h:mm tt");
        }

        private static string ToEuropeanTime(this DateTime date)
        {
            return date.ToString("HH:mm");
        }

        /// <summary>
        /// The value is a number of hours. NaN gives an empty string instead of an exception from
        /// TimeSpan.FromHours.
        /// </summary>
        public static string GetTimeSpan(this double duration)
        {
            if (double.IsNaN(duration))
            {
                return string.Empty;
            }

            return GetTimeSpanString(TimeSpan.FromHours(duration));
        }

        /// <summary>
        /// Builds up to three parts, each followed by a space, then trims the last space. For
        /// example, 26.5 hours gives "1d 2h 30m" with localized unit letters. Seconds are never
        /// shown, so a span of only seconds gives an empty string, and so does TimeSpan.Zero.
        /// </summary>
        public static string GetTimeSpanString(this TimeSpan duration)
        {
            string strDuration;
            if (TimeSpan.Zero == duration)
            {
                return string.Empty;
            }

            const string formatStump = "{0}{1}{2}";
            string days = duration.Duration().Days > 0 ? string.Format("{0:0}{1} ", duration.Days, AppStrings.Date_d) : string.Empty;
            string hours = duration.Duration().Hours > 0 ? string.Format("{0:0}{1} ", duration.Hours, AppStrings.Time_h) : string.Empty;
            string minutes = duration.Duration().Minutes > 0 ? string.Format("{0:0}{1} ", duration.Minutes, AppStrings.Time_m) : string.Empty;

            strDuration = string.Format(formatStump, days, hours, minutes);

            if (strDuration.EndsWith(" ", StringComparison.OrdinalIgnoreCase))
            {
                strDuration = strDuration.Substring(0, strDuration.Length - 1);
            }

            return strDuration;
        }

        /// <summary>
        /// Relative time for a UTC timestamp, measured against the server clock rather than the
        /// device clock. Default or future values give an empty string. Under a minute gives "Now",
        /// under an hour gives minutes ago (45 minutes gives "45m ago"), under a day gives whole
        /// hours (90 minutes gives "1h ago"), and anything older falls back to a local short date.
        /// </summary>
        public static string GetFormattedSpan(this DateTime dt)
        {
            if (dt == default(DateTime))
            {
                return string.Empty;
            }

            TimeSpan timeSpan = ServerDateTime.ServerUtcNow - dt;
            if (timeSpan == TimeSpan.Zero || timeSpan.TotalMinutes < 0)
            {
                return string.Empty;
            }

            if (timeSpan < TimeSpan.FromMinutes(1))
            {
                return AppStrings.Now;
            }

            if (timeSpan < TimeSpan.FromHours(1))
            {
                return $"{timeSpan.Minutes}m {AppStrings.Ago}";
            }

            if (timeSpan < TimeSpan.FromDays(1))
            {
                return $"{timeSpan.Hours}h {AppStrings.Ago}";
            }

            // Converted to local time before formatting, so the day shown matches the user's time
            // zone.
            return dt.ToLocalTime().FormattedDate();
        }

        public static string DayOfWeekLocalized(this DateTime date)
        {
            return DateTimeFormatInfo.CurrentInfo.GetAbbreviatedDayName(date.DayOfWeek);
        }

        public static string MonthAndDay(this DateTime date)
        {
            // AbbreviatedMonthNames is zero-based, so January (Month 1) is index 0. This format is
            // always month first, whatever the measurement setting.
            return $"{DateTimeFormatInfo.CurrentInfo.AbbreviatedMonthNames[date.Month - 1]} {date.Day}";
        }

        /// <summary>
        /// Unlike GetTimeSpanString, hours are not split into days. For example, 26.5 gives "26h
        /// 30m". With less than one hour only the minutes part is produced, and it keeps its
        /// leading space.
        /// </summary>
        public static string ToSimpleRelativeNotation(this double totalHours)
        {
            var span = TimeSpan.FromHours(totalHours);
            var formattedHours = span.TotalHours >= 1 ? $"{(long)Math.Floor(span.TotalHours)}{AppStrings.Time_h}" : string.Empty;
            var formattedMinutes = span.Minutes != 0 ? $" {span.ToString("%m")}{AppStrings.Time_m}" : string.Empty;
            return formattedHours + formattedMinutes;
        }
    }
}
