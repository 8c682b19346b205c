/*
 * Wraps the app's default shared preferences in typed getters and setters plus a string indexer.
 * The constructor creates one editor that every setter reuses. Each write is committed at once, so
 * the value is persisted before the setter returns.
 */
using Android.App;
using Android.Content;
using AndroidX.Preference;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.Utils.Contracts;

namespace Dormevel.Mobile.Droid.AL.Utils
{
    public sealed class PreferenceUtils : IPreferenceUtils
    {
        private readonly ISharedPreferences _preferences;
        private readonly ISharedPreferencesEditor _preferencesEditor;

        public string this[string key]
        {
            // A missing key reads as an empty string here, whereas GetString returns null unless a
            // default is given.
            get => _preferences.GetString(key, string.Empty);
            set
            {
                _preferencesEditor.PutString(key, value);
                // Commit writes synchronously on the calling thread and returns a success flag,
                // which is ignored here.
                _preferencesEditor.Commit();
            }
        }

        public PreferenceUtils()
        {
            // Reads and writes go to the default preferences file of the application context, so
            // every instance shares the same data.
            _preferences = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            _preferencesEditor = _preferences.Edit();
        }

        public bool Contains(string key)
        {
            return _preferences.Contains(key);
        }

        public string GetString(string key, string defaultValue = null)
        {
            return _preferences.GetString(key, defaultValue);
        }

        public bool GetBool(string key, bool defaultValue = false)
        {
            return _preferences.GetBoolean(key, defaultValue);
        }

        public int GetInt(string key, int defaultValue = 0)
        {
            return _preferences.GetInt(key, defaultValue);
        }

        public float GetFloat(string key, float defaultValue = 0)
        {
            return _preferences.GetFloat(key, defaultValue);
        }

        public long GetLong(string key, long defaultValue = 0)
        {
            return _preferences.GetLong(key, defaultValue);
        }

        public void SetString(string key, string value)
        {
            _preferencesEditor.PutString(key, value);
            _preferencesEditor.Commit();
        }

        public void SetBool(string key, bool value)
        {
            _preferencesEditor.PutBoolean(key, value);
            _preferencesEditor.Commit();
        }

        public void SetInt(string key, int value)
        {
            _preferencesEditor.PutInt(key, value);
            _preferencesEditor.Commit();
        }

        public void SetFloat(string key, float value)
        {
            _preferencesEditor.PutFloat(key, value);
            _preferencesEditor.Commit();
        }

        public void SetLong(string key, long value)
        {
            _preferencesEditor.PutLong(key, value);
            _preferencesEditor.Commit();
        }

        public void Clear()
        {
            // Removes every key in the default preferences file, not only the keys written through
            // this class.
            _preferencesEditor.Clear().Commit();
        }
    }
}
