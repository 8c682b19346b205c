// Stand-in for Firebase Remote Config (Firebase.RemoteConfig): serves the defaults the app sets; fetch and activate succeed and change nothing.
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace Firebase.RemoteConfig
{
	public sealed class FirebaseRemoteConfig : Java.Lang.Object
	{
		public const int LastFetchStatusSuccess = -1;
		public const int LastFetchStatusNoFetchYet = 0;

		public static FirebaseRemoteConfig Instance { get; } = new FirebaseRemoteConfig();

		readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public FirebaseRemoteConfigInfo Info { get; } = new FirebaseRemoteConfigInfo();

		public Task FetchAsync() => FetchAsync(0);

		public Task FetchAsync(long minimumFetchIntervalInSeconds)
		{
			Info.LastFetchStatus = LastFetchStatusSuccess;
			return Task.CompletedTask;
		}

		/// <summary>Nothing new was fetched, so nothing is activated (result false).</summary>
		public Android.Gms.Tasks.Task Activate() => new Android.Gms.Tasks.Task(new Java.Lang.Boolean(false));

		public Task SetDefaultsAsync(IDictionary<string, Java.Lang.Object> defaults)
		{
			lock (values)
				foreach (var pair in defaults)
					values[pair.Key] = pair.Value?.ToString();
			return Task.CompletedTask;
		}

		string Get(string key)
		{
			lock (values)
				return values.TryGetValue(key, out var value) ? value : null;
		}

		public string GetString(string key) => Get(key) ?? string.Empty;

		public bool GetBoolean(string key) => bool.TryParse(Get(key), out var value) && value;

		public long GetLong(string key) => long.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : 0L;

		public double GetDouble(string key) => double.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : 0d;
	}

	public sealed class FirebaseRemoteConfigInfo : Java.Lang.Object
	{
		public int LastFetchStatus { get; internal set; } = FirebaseRemoteConfig.LastFetchStatusNoFetchYet;
	}
}
