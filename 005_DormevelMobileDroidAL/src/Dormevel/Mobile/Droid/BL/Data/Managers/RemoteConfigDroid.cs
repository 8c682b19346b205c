/*
 * Wraps the Firebase Remote Config singleton for shared code and also fetches the Firebase
 * Messaging token. FetchAsync pulls values and activates them only when the fetch succeeds. Until
 * then the typed getters keep returning the previously active values or the defaults pushed
 * through SetDefaults. SetDefaults converts the shared dictionary into the Java objects Firebase
 * accepts.
 */
using Android.Gms.Extensions;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Firebase.Messaging;
using Firebase.RemoteConfig;
using Java.Lang;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Droid.BL.Data.Managers
{
    public class RemoteConfigDroid : Java.Lang.Object, IRemoteConfigPlatform
    {
        public RemoteConfigDroid()
        {
        }
        /// <summary>
        /// With force set, the 10 passed to Firebase is the minimum fetch interval in seconds, so
        /// cached values older than 10 seconds are fetched again. Otherwise the interval configured
        /// on the Firebase instance applies.
        /// </summary>
        public async Task FetchAsync(bool force)
        {
            if (force)
            {
                await FirebaseRemoteConfig.Instance.FetchAsync(10);
            }
            else
            {
                await FirebaseRemoteConfig.Instance.FetchAsync();
            }

            // Values are activated only after a successful fetch; a failed fetch leaves the active
            // values as they were.
            if (FirebaseRemoteConfig.Instance.Info.LastFetchStatus == FirebaseRemoteConfig.LastFetchStatusSuccess)
            {
                await FirebaseRemoteConfig.Instance.Activate();
            }
        }

        /// <summary>
        /// Gets the instance token.
        /// </summary>
        /// <returns>The instance token.</returns>
        public async Task<string> GetInstanceIdToken()
        {
            Java.Lang.String result = await FirebaseMessaging.Instance.GetToken().AsAsync<Java.Lang.String>();
            return result?.ToString();
        }

        public bool GetBool(string key)
        {
            return FirebaseRemoteConfig.Instance.GetBoolean(key);
        }

        public double GetDouble(string key)
        {
            return FirebaseRemoteConfig.Instance.GetDouble(key);
        }

        public long GetLong(string key)
        {
            return FirebaseRemoteConfig.Instance.GetLong(key);
        }

        public string GetString(string key)
        {
            return FirebaseRemoteConfig.Instance.GetString(key);
        }

        /// <summary>
        /// Null or empty input returns before Firebase is touched. Keys go through ToString, and
        /// values must be exactly string, long, double or bool. A boxed int such as 5 is dropped
        /// while 5L is stored, and null values are dropped too.
        /// </summary>
        public async Task SetDefaults(Dictionary<object, object> defaults)
        {
            if (defaults == null || defaults.Count == 0) return;

            var d = new Dictionary<string, Java.Lang.Object>();
            foreach (var item in defaults)
            {
                var v = item.Value;
                if (v is string sv)
                {
                    d.Add(item.Key.ToString(), new Java.Lang.String(sv));
                    continue;
                }

                v = item.Value;
                if (v is long lv)
                {
                    d.Add(item.Key.ToString(), new Java.Lang.Long(lv));
                    continue;
                }

                v = item.Value;
                if (v is double dv)
                {
                    d.Add(item.Key.ToString(), new Java.Lang.Double(dv));
                    continue;
                }

                v = item.Value;
                if (v is bool bv)
                {
                    d.Add(item.Key.ToString(), new Java.Lang.Boolean(bv));
                    continue;
                }
            }

            await FirebaseRemoteConfig.Instance.SetDefaultsAsync(d);
        }
    }
}
