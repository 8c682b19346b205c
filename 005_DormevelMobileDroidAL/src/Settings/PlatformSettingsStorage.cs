/*
 * Reads and writes four boolean user settings in the app's default shared preferences. When a key
 * has never been written, push notifications and review default to true, and calendar flight sync
 * and package search results default to false. A null settings object is ignored by both methods.
 */
using AndroidX.Preference;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.AL.Settings.Models;
using static Dormevel.Mobile.Core.GlobalConstants;

namespace Dormevel.Mobile.Droid.AL.Settings
{
    public class PlatformSettingsStorage : IPlatformSettingsStorage
    {
        public void ReadSettings(IPlatformPrefernces settings)
        {
            if (settings == null)
                return;

            settings.IsPushNotification = Preferences.GetBoolean(Application.IsPushNotificationKey, true);
            settings.IsReview = Preferences.GetBoolean(Application.IsReviewKey, true);
            settings.IsCalendarSyncFlight = Preferences.GetBoolean(Application.IsCalendarSyncFlightKey, false);
            settings.IsPackageSearchResults = Preferences.GetBoolean(Application.IsPackageSearchResultsKey, false);
        }

        public void WriteSettings(IPlatformPrefernces settings)
        {
            if (settings == null)
                return;

            // All four values go through one editor, so they are written together when Commit
            // runs.
            var editor = Preferences.Edit();

            editor.PutBoolean(Application.IsPushNotificationKey, settings.IsPushNotification);
            editor.PutBoolean(Application.IsReviewKey, settings.IsReview);
            editor.PutBoolean(Application.IsCalendarSyncFlightKey, settings.IsCalendarSyncFlight);
            editor.PutBoolean(Application.IsPackageSearchResultsKey, settings.IsPackageSearchResults);

            // Commit writes synchronously and returns whether it succeeded; that result is not
            // checked.
            editor.Commit();
        }

        /// <summary>
        /// The preferences are fetched from the application context when the instance is
        /// constructed, and the same object is reused for every read and write.
        /// </summary>
        Android.Content.ISharedPreferences Preferences = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
    }
}
