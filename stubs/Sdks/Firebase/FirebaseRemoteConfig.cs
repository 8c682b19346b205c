// Stand-in for Firebase Remote Config (Firebase.RemoteConfig): serves the defaults the app sets, overridden by the values
// published in the project's console once a fetch brought them and Activate made them active. The console is the file
// remote-config.json in the device's data folder (an object of key: string value), which the device's `config` command writes.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Firebase.RemoteConfig
{
	public sealed class FirebaseRemoteConfig : Java.Lang.Object
	{
		public const int LastFetchStatusSuccess = -1;
		public const int LastFetchStatusNoFetchYet = 0;

		/// <summary>The console's file of published values, in the device's data folder.</summary>
		public const string ConsoleFile = "remote-config.json";

		public static FirebaseRemoteConfig Instance { get; } = new FirebaseRemoteConfig();

		readonly Dictionary<string, string> values = new Dictionary<string, string>();
		Dictionary<string, string> fetched = new Dictionary<string, string>(), active = new Dictionary<string, string>();

		public FirebaseRemoteConfigInfo Info { get; } = new FirebaseRemoteConfigInfo();

		public Task FetchAsync() => FetchAsync(0);

		/// <summary>Brings the values published in the console (none when nothing was published).</summary>
		public Task FetchAsync(long minimumFetchIntervalInSeconds)
		{
			var file = Path.Combine(Android.App.Application.DataDirectory, ConsoleFile);
			var published = File.Exists(file) ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
			lock (values) fetched = published;
			Info.LastFetchStatus = LastFetchStatusSuccess;
			return Task.CompletedTask;
		}

		/// <summary>Makes the fetched values the active ones; the result says whether they differ from those active before.</summary>
		public Android.Gms.Tasks.Task Activate()
		{
			bool changed;
			lock (values)
			{
				changed = fetched.Count != active.Count || fetched.Any(p => !active.TryGetValue(p.Key, out var v) || v != p.Value);
				active = fetched;
			}
			return new Android.Gms.Tasks.Task(new Java.Lang.Boolean(changed));
		}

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
				return active.TryGetValue(key, out var value) || values.TryGetValue(key, out value) ? value : null;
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
