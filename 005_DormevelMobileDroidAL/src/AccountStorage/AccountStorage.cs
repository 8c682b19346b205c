using Android.Content;
using Dormevel.Mobile.Core.AL.AccountStorage.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Droid.AL.AccountStorage
{
    /// <summary>
    /// Keeps the signed-in account and the subscriber as JSON in the app's private preferences
    /// file, one entry per key. An entry that is missing or empty counts as not stored.
    /// </summary>
    public class AccountStorage : IAccountStorage
    {
        private const string PreferencesName = "DormevelAccountStorage";

        private ISharedPreferences Preferences =>
            Android.App.Application.Context.GetSharedPreferences(PreferencesName, FileCreationMode.Private);

        public void Save(Account account, string key)
        {
            Save<Account>(account, key);
        }

        public void Save<T>(T account, string key) where T : class
        {
            var editor = Preferences.Edit();
            editor.PutString(key, JsonConvert.SerializeObject(account));
            // Commit writes synchronously, so a read right after the save sees the new value.
            editor.Commit();
        }

        public void Delete(Account account, string key)
        {
            var editor = Preferences.Edit();
            editor.Remove(key);
            editor.Commit();
        }

        public void Delete(string key)
        {
            var editor = Preferences.Edit();
            editor.PutString(key, string.Empty);
            editor.Commit();
        }

        public bool IsAccountStored(string key)
        {
            return !string.IsNullOrEmpty(Preferences.GetString(key, null));
        }

        /// <summary>
        /// Null when nothing is stored under the key.
        /// </summary>
        public T Get<T>(string key) where T : class
        {
            var json = Preferences.GetString(key, null);
            return string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<T>(json);
        }
    }
}
